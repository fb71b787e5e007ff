/*
 * Tracks a hull's holes and the water they let in. A coroutine adds water in proportion to the
 * holes, and the object is destroyed once water reaches 100. IniciarConserto either patches holes
 * with crew from TripulacaoSystem or bails water, and hits from bullets and islands add holes.
 * estaFurado and temAgua are refreshed in Update, so they lag a frame behind furos and
 * quantidadeAgua.
 */
using UnityEngine;

public class SystemVida : MonoBehaviour
{
    public float quantidadeMaxima = 100;
    public float quantidadeAgua;
    public int furos;
    public bool estaFurado;
    public bool temAgua;
    bool estarConsetando;
    void Start()
    {
        StartCoroutine(EntrarAgua());
    }

    // Update is called once per frame
    void Update()
    {
        estaFurado = furos > 0;
        temAgua = quantidadeAgua > 0;
        // Compares with the literal 100, not quantidadeMaxima.
        if(quantidadeAgua>=100)
        {
            afundar();
        }
    }

    public void afundar()
    {
    Destroy(this.gameObject);
    }

    public void IniciarConserto()
    {
        // Holes are handled before water; bailing starts only once furos is zero.
        if(estaFurado)
        {
            StartCoroutine(Consertar());
        }else
        {
            IniciarRetiroDeAgua();
        }
    }

    private void IniciarRetiroDeAgua()
    {
        if(temAgua)
        StartCoroutine(RetirarAgua());
    }

    System.Collections.IEnumerator RetirarAgua()
    {
        yield return new WaitForSeconds(6);
        // Each bail removes 15 after 6 seconds, down to zero; nothing stops repeated calls
        // overlapping.
        this.quantidadeAgua = Mathf.Max(0, this.quantidadeAgua - 15);
    }
   
    System.Collections.IEnumerator Consertar()
    {
        TripulacaoSystem tripulacao = GetComponent<TripulacaoSystem>();
        // Guard keeps one repair running at a time; a second call does nothing.
        if(!estarConsetando)
        {
        estarConsetando = true;
        // Tries to staff every hole, then half, then two, with fewer holes fixed and a longer wait
        // at each step. Example: with 6 holes and 4 free crew, 6 fails and 3 succeeds, so 2 holes
        // are fixed after 6 seconds. With 1 hole and nobody free, furos/2 is 0, which
        // AlocarTripulantes accepts.
        if(tripulacao.AlocarTripulantes(TripulacaoSystem.TRABALHO_CONSERTO, furos))
        {
            yield return new WaitForSeconds(3);
            Conserto(4);
            Debug.Log("Condicao 1");
        }else
        if(tripulacao.AlocarTripulantes(TripulacaoSystem.TRABALHO_CONSERTO, furos/2))
        {
            yield return new WaitForSeconds(6);
            Conserto(2);
            Debug.Log("Condica0 2");
        }else
        if(tripulacao.AlocarTripulantes(TripulacaoSystem.TRABALHO_CONSERTO, 2))
        {
            yield return new WaitForSeconds(10);
            Conserto(1);
        }
        // Frees every crew member on repair work, not just those placed here, and runs even when
        // no staffing level succeeded.
        tripulacao.DesalocarTripulantes(TripulacaoSystem.TRABALHO_CONSERTO);
        estarConsetando = false;
        }
    }

    void Conserto(int quantidade)
    {
        for(int x = 1;x<=quantidade; x++)
        {
            if(furos>0)
            {
            furos--;
            Debug.Log("Tirei");
            }
        }
    }

    public int getFuros()
    {
        return furos;
    }

    System.Collections.IEnumerator EntrarAgua()
    {
        while(true)
        {
            if(estaFurado)
            {
                // Example: 4 holes add 0.4 every half second plus a frame, roughly 0.8 per second,
                // so an empty hull sinks in about 125 seconds.
                quantidadeAgua+= this.furos*0.1f;
                yield return new WaitForSeconds(0.5f);
            }
         yield return null;
        }
    }

    
        private void OnTriggerEnter2D(Collider2D collision) 
        {
            switch (collision.gameObject.tag)
            {
                case Balas.BALA_TAG:
                {
                    // A bullet makes two holes, an island collision one.
                    this.furos+=2;
                    break;
                }
                case IlhaSystem.ILHA_TAG:
                {
                    this.furos++;
                    break;
                }
            }
        }
    
}
