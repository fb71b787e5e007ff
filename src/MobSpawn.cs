using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MobSpawn : MonoBehaviour {

    public GameObject baleia;                    // inimigo baleia assassina / orca branca
    public GameObject tubarao;                   // inimigo tubarão
    public GameObject cam;                       // camera que vou usar como referência, no começo do jogo
    public float tempoSpawn = 15f;               // tempo entre spawns
    public int profundidade;                     // se tiver raso, nunca passa pra profundo e vice versa

    /// <summary>
    /// Shared by every spawner and changed only by AdicionarMob, so it does not count what Spawnar
    /// creates.
    /// </summary>
    public static int quantidadeMobs;            // quantidade de inimigos no mapa

    // niveis de profundidade
    public const int PROFUNDIDADE_RASO = 0;
    public const int PROFUNDIDADE_MEDIO = 1;
    public const int PROFUNDIDADE_FUNDO = 2;

    void Start () {
        StartCoroutine(Spawnar());
    }

    private void Update()
    {
    }


    //quando a camera esta entre 30 e 40 de distancia, cria tubaroes e baleias neste lugar
    IEnumerator Spawnar()
    {
        while (true)
        {
            // Spawns only when the camera is more than 30 and less than 40 units away.
            if (Vector3.Distance(cam.GetComponent<Transform>().position, GetComponent<Transform>().position) < 40 && Vector3.Distance(cam.GetComponent<Transform>().position, GetComponent<Transform>().position) > 30)
            {
                SpawnarTubarao();
                SpawnarBaleia();

                // After a spawn, waits tempoSpawn plus the 1 second below before checking again.
                yield return new WaitForSeconds(tempoSpawn); //Contador
            }
            yield return new WaitForSeconds(1f);
        }
    }

    void SpawnarBaleia() {


        // numero is 1 to 9, so at medium depth a whale appears when it is 8 or 9, a 2 in 9 chance.
        int numero = Random.Range(1, 10);

        switch (profundidade)
        {
            case PROFUNDIDADE_RASO:
                break;
            case PROFUNDIDADE_MEDIO:
                if (numero < 8) break;
                Instantiate(baleia, GetComponent<Transform>().position, GetComponent<Transform>().rotation);
                break;
            case PROFUNDIDADE_FUNDO:
                
                // auxiliar is 1 or 2, and the loop runs auxiliar + 1 times, so 2 or 3 whales.
                int auxiliar = Random.Range(1, 3);
                for (int i = 0; i <= auxiliar; ++i)
                {
                    Instantiate(baleia, GetComponent<Transform>().position, GetComponent<Transform>().rotation);
                }
                break;
            default: break;
        }
    }

    void SpawnarTubarao() {
        if (profundidade == PROFUNDIDADE_RASO || profundidade == PROFUNDIDADE_MEDIO)
        {
            // auxiliar is 0 or 1, giving 1 or 2 sharks at shallow or medium depth; deep water gets
            // none.
            int auxiliar = Random.Range(0, 2);
            for (int i = 0; i <= auxiliar; ++i)
            {
                Instantiate(tubarao, GetComponent<Transform>().position, GetComponent<Transform>().rotation);
            }
        }
    }

    //adiciona numero de inimigos no mapa (feito pras orcas rosa)
    private void AdicionarMob()
    {
        quantidadeMobs++;
    }

}
