/*
 * Makes each trigger area a weather zone. Entering it resets the weather, then rolls once for rain
 * and fog, or forces a thunderstorm when infinityThunderStorm is set; leaving it resets the
 * weather again. All weather lives in Tempo's static fields and shared instance, so zones
 * overwrite each other's results. While the player stays inside, the zone writes its number into
 * PlayerSystem.quadranteAtual.
 */
using UnityEngine;

public class QuadranteSystem : MonoBehaviour
{
    /// <summary>
    /// Shared across all zones, counting the zones started since the scene loaded.
    /// </summary>
    static int quantideQuadrantes;
    int codigoQuadrante;
    private bool quadranteAtivo;
    public int probabilidadeChuva = 8;
    public int probabilidadeNevoa = 19;
    public const int PROBABILIDADE_MAXIMO = 20;
    private bool estaChovendo;
    public bool infinityThunderStorm;
    
    void Awake()
    {
        // Unity runs Awake on every object in a loaded scene before any Start, so the count is
        // zero when the first Start runs, and Start then numbers the zones 1, 2, 3 in start order.
        quantideQuadrantes = 0;
    }

    void Start()
    {
        quantideQuadrantes++;
        codigoQuadrante = quantideQuadrantes;
        MostrarNotas();
    }

    void OnTriggerEnter2D(Collider2D collision)
        {
            if(collision.tag == PlayerSystem.TAG_PLAYER)
            {
                ZerarQuadrante();
                // Set after ZerarQuadrante, because that call clears it.
                quadranteAtivo = true;
                StartCoroutine(InicioTarefas());
                if(infinityThunderStorm)
                {
                Tempo.instancia.AtivarTempestade();
                }
            }
        }

        void OnTriggerStay2D(Collider2D collision) 
        {
            if(collision.tag == PlayerSystem.TAG_PLAYER)
            PlayerSystem.quadranteAtual = this.codigoQuadrante;    
        }

        void OnTriggerExit2D(Collider2D collision)
        {
            if(collision.tag == PlayerSystem.TAG_PLAYER)
            ZerarQuadrante();
        }
        
        void MostrarNotas()
        {

        }

        void ZerarQuadrante()
        {
        // Clears fog, rain emission and thunder, but leaves Tempo.estaChovendo as it was.
        quadranteAtivo = false;
        Tempo.estaNevoando = false;
        Tempo.instancia.PararChuva();
        Tempo.instancia.trovao.Stop();
        }


        System.Collections.IEnumerator InicioTarefas()
        {
            // Rolls once per entry; the 30-second wait is the last step, so nothing follows it.
            if(quadranteAtivo && !infinityThunderStorm)
            {
               TestarChuva();
               TestarNevoa();
               yield return new WaitForSeconds(30);
            }else
            {
            ZerarQuadrante();
            }

        }

        void TestarChuva()
        {
            // Random.Range with ints excludes the upper bound, so dado is 1 to 19; with
            // probabilidadeChuva 8, rain comes on a roll of 1 to 7, a 7 in 19 chance.
            int dado = Random.Range(1, PROBABILIDADE_MAXIMO);
            Tempo.estaChovendo = probabilidadeChuva > dado;
            // Rolls 1 to 5; a roll of 5 matches no case and keeps the previous controle.
            switch(Random.Range(1,6))
            {
                case 1:
                {
                    Tempo.controle = Tempo.CHUVA_FRACA; break;
                }
                case 2:
                {
                    Tempo.controle = Tempo.CHUVA_MEDIA; break;
                }
                case 3:
                {
                    Tempo.controle = Tempo.CHUVA_FORTE; break;
                }
                case 4:
                {
                    Tempo.controle = Tempo.CHUVA_PARAR; break;
                }
            }
            // ControlarChuva acts only when estaChovendo is true, so a dry roll leaves the rain
            // rate untouched.
            StartCoroutine(Tempo.instancia.ControlarChuva(Tempo.controle));
        }

        void TestarNevoa()
        {
            int dado =  Random.Range(1, PROBABILIDADE_MAXIMO);
            // With the default 19, every roll from 1 to 19 passes, so fog always starts.
            Tempo.estaNevoando = probabilidadeNevoa > dado;
        }
        
}
