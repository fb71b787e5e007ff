/*
 * Manages a ship's broadside cannons, a list of Canhao split into two sides by a bool; side true
 * spawns shots at lados[0] and side false at lados[1]. CarregarCanhoes books crew from
 * TripulacaoSystem and waits longer the fewer crew it gets. Carregar then loads each unloaded
 * cannon on the chosen side by spending one inventory item of the selected ammunition code.
 * AtirarCanhoes spawns one projectile per loaded cannon on that side and lets Canhao set its
 * direction. Adding or removing a cannon also adjusts top speed through MovimentosBasicos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AtaqueSystem : MonoBehaviour
{
    public List<Canhao> canhoes = new List<Canhao>();
    public List<Transform> lados = new List<Transform>();

    public GameObject tiroSelecionado;

    public ParticleSystem particulasDireita;
    public ParticleSystem particulasEsquerda;

    public int limiteCanhao = 20;

    /// <summary>
    /// Side given to the next added cannon; it flips after each add, so the ten cannons from Start
    /// split five and five.
    /// </summary>
    bool controlador = true;
    int desvio = 3;
    bool estaCarregando;

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AtirarCanhoes(bool direcao)
    {
        // Nothing fires and no particles play unless at least one cannon on that side is loaded.
        if (EstaoCarregados(direcao))
        {
            Debug.Log("Atirei");
            for (int i = 0; i < canhoes.Count; i++)
            {
                if (canhoes[i].lado == direcao && canhoes[i].estouCarregado == true)
                {
                    // Each loaded cannon gets its own projectile, and the side's particle system
                    // is played once per cannon.
                    canhoes[i].Atirar(Instanciar(direcao));
                    if (direcao)
                        particulasDireita.Play();
                    else
                        particulasEsquerda.Play();
                }
            }
        }
        
    }

    public IEnumerator CarregarCanhoes(bool direcao)
    {

        // Only one reload runs at a time; the flag is cleared when it finishes, loaded or not.
        if (!estaCarregando)
        {
            estaCarregando = true;

            TripulacaoSystem tripulacao = GetComponent<TripulacaoSystem>();
            // Tries one crew member per unloaded cannon for the 4 s wait, then half that for 6 s,
            // then two for 10 s. With 10 unloaded cannons that is 10, then 5, then 2. If no
            // allocation succeeds, nothing loads.
            if (tripulacao.AlocarTripulantes(TripulacaoSystem.TRABALHO_CANHAO, QuantidadeDescarregado()))
            {
                yield return new WaitForSeconds(Canhao.TEMPO_MENOR);
                Carregar(direcao);
            }
            else if (tripulacao.AlocarTripulantes(TripulacaoSystem.TRABALHO_CANHAO, QuantidadeDescarregado() / 2))
            {
                yield return new WaitForSeconds(Canhao.TEMPO_MAIOR);
                Carregar(direcao);
            }
            else if (tripulacao.AlocarTripulantes(TripulacaoSystem.TRABALHO_CANHAO, 2))
            {
                yield return new WaitForSeconds(Canhao.TEMPO_GIGANTE);
                Carregar(direcao);
            }

            // Crew are released whether or not a load took place.
            tripulacao.DesalocarTripulantes(TripulacaoSystem.TRABALHO_CANHAO);
            estaCarregando = false;
        }

    }
    void Carregar(bool lado)
    {
        InventarioBasico invetario = GetComponent<InventarioBasico>();
        int codigo = GetComponent<ModuloAtaque>().codigoSelecionado;

        int carregados = 0;

        for (int i = 0; i < canhoes.Count; i++)
        {
            // Because of short-circuit order, DeletarItem runs and ammunition is spent only for an
            // unloaded cannon on the requested side. A cannon whose DeletarItem call fails stays
            // unloaded.
            if (canhoes[i].lado == lado
            && canhoes[i].estouCarregado == false
            && invetario.DeletarItem(codigo))
            {
                carregados++;
                canhoes[i].estouCarregado = true;
            }
        }
        estaCarregando = false;
    }

    public bool EstaoCarregados(bool lado)
    {
        for (int i = 0; i < canhoes.Count; i++)
        {
            if (canhoes[i].lado == lado && canhoes[i].estouCarregado == true)
            {
                return true;
            }
        }
        return false;
    }

    public int QuantidadeDescarregado()
    {
        int val = 0;
        for (int i = 0; i < canhoes.Count; i++)
        {
            // Counts unloaded cannons on both sides, not just the side being reloaded.
            val += canhoes[i].estouCarregado == true ? 0 : 1;
        }
        return val;
    }

    public void RemoverCanhao()
    {
        if (canhoes.Count > 0)
        {
            // Removes the first cannon in the list, whichever side it is on.
            canhoes.Remove(canhoes[0]);
            GetComponent<MovimentosBasicos>().AlterarVelocidadeMax(true);
        }
    }

    public void AdicionarCanhao(Canhao novoCanhao)
    {
        // Count + 1 must stay below the limit, so with limiteCanhao 20 at most 19 cannons fit. A
        // rejected cannon leaves controlador unchanged.
        if (canhoes.Count + 1 < limiteCanhao)
        {
            novoCanhao.lado = controlador;
            canhoes.Add(novoCanhao);
            controlador = !controlador;
            GetComponent<MovimentosBasicos>().AlterarVelocidadeMax();
        }
    }


    public GameObject Instanciar(bool lado)
    {
        Transform origem = lado ? lados[0] : lados[1];
        // Spawns at the side's point shifted vertically by PegarDesvio, keeping this ship's
        // rotation. The shooter is recorded on the Balas so a hit can be traced back to it.
        GameObject bala = Instantiate(tiroSelecionado,
            new Vector3(origem.position.x, origem.position.y + this.PegarDesvio()), this.transform.rotation);
        bala.GetComponent<Balas>().atirador = this.gameObject;
        return bala;

    }

    float PegarDesvio()
    {
        float positiv = 0.01f;
        // Integer Random.Range(1, 6) returns 1 to 5, giving an upward offset of 0.51, 1.01 or 1.51
        // or a downward one of -1.99 or -2.49.
        switch (Random.Range(1, 6))
        {
            case 1:
                return positiv + 0.5f;
            case 2:
                return positiv + 1;
            case 3:
                return positiv + 1.5f;
            case 4:
                return positiv - 2;
            case 5:
                return positiv - 2.5f;
            case 6:
                return positiv - 3;
        }
        return 1;
    }

    void Start()
    {
        // Every ship starts with ten cannons on alternating sides.
        for (int i = 1; i <= 10; i++)
        {
            AdicionarCanhao(new Canhao());
        }
    }
    void Awake()
    {
        // Awake ensures a ModuloAtaque exists before any Start runs, since Carregar reads its
        // codigoSelecionado.
        if (GetComponent<ModuloAtaque>() == null)
        {
            this.gameObject.AddComponent<ModuloAtaque>();
        }
    }
}
