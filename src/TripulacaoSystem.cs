/*
 * Keeps a crew list in which each member holds one job code, and hands members out and releases
 * them by job. AlocarTripulantes is all or nothing: it checks the free count first, then marks the
 * first free members in list order. Start creates twenty members.
 */
using UnityEngine;

public class TripulacaoSystem : MonoBehaviour
{
    System.Collections.Generic.List<Tripulante> tripulacao = new System.Collections.Generic.List<Tripulante>();
    int limite = 30;

    public const int TRABALHO_NENHUM = 0;
    public const int TRABALHO_CANHAO = 1;
    public const int TRABALHO_CONSERTO = 2;
    // Start is called before the first frame update
    void Start()
    {
        for(int x=1; x<=20;x++)
        {
            AdicionarTripulante();
        }
    }

    public bool AlocarTripulantes(int funcao, int quantidade)
    {
        // A request for 0 always succeeds and marks nobody.
        if(quantidade<=QuantidadeLivre())
        {
            int alocados = 0;
            for(int x = 0; x<tripulacao.Count && alocados<quantidade; x++)
            {
                if(tripulacao[x].ocupacao == TRABALHO_NENHUM)
                {
                    tripulacao[x].ocupacao = funcao;
                    alocados++;
                }
            }
            return true;
        }
       return false; 
    }

    /// <summary>
    /// Releases every member with that job, whoever allocated them.
    /// </summary>
    public void DesalocarTripulantes(int funcao)
    {
        for(int x =0; x<tripulacao.Count; x++)
        {
            if(tripulacao[x].ocupacao == funcao)
            {
                tripulacao[x].ocupacao = TRABALHO_NENHUM;
            }
        }
    }

    public int QuantidadeLivre()
    {
        int quantidade = 0;
        for(int x =0; x< tripulacao.Count; x++)
        {
            if(tripulacao[x].ocupacao == TRABALHO_NENHUM)
            {
                quantidade++;
            }
        }
        return quantidade;
    }

    public void AdicionarTripulante()
    {
        Tripulante novo = new Tripulante();
        tripulacao.Add(novo);
    }

    public void RemoverTripulante()
    {
        if(tripulacao.Count > 0)
        {
        // Removes the first member even if busy.
        tripulacao.Remove(tripulacao[0]);
        }
    }
       
}
