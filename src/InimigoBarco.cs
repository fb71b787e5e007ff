/*
 * Enemy ship state machine run each frame. It repairs holes, re-evaluates attacking through the
 * fuzzy controller while in the attack state, aims at primaryTarget, then acts by state: attack,
 * flee until 55 units away, or navigate. A projectile hit or contact with an armed ship makes it
 * decide, through DevoAtacar, to attack or flee that source. MudarEstado with a null target falls
 * back to navigating toward convergTarget, or toward a fresh object at the origin.
 */
using UnityEngine;

public class InimigoBarco : InimigoBasico
{   
    public state estado;

    public Transform primaryTarget;
    public Transform convergTarget;

    FuzzyTeste fuzzyLogic;
    
    private void Awake()
    {
        Verificar();
        fuzzyLogic = GetComponent<FuzzyTeste>();
    }
    
    void Start()
    {        
        MudarBala();
    }
    
    void Update()
    {
        // A destroyed or missing target sends the ship back toward convergTarget. If that is
        // missing too, MudarEstado creates a target at the origin, so primaryTarget is non-null
        // from here on.
        if(primaryTarget == null)
        {
            MudarEstado(3, state.navegando, convergTarget);
        }

        RotinaVital();
        // In the attack state SeguirAtacar replaces this target with the point from
        // PosicionarAtaque.
        setTarget(primaryTarget.transform.position);

        switch (estado) 
        {
            case state.perseguindo:
                break;
            case state.atacando:
                SeguirAtacar(primaryTarget.transform.position);
                break;
            case state.fugindo:
                Navegar(true);
                // Fleeing ends at 55 units; the null position makes MudarEstado head for
                // convergTarget.
                if (Vector2.Distance(transform.position, primaryTarget.position) >= 55)
                {
                    MudarEstado(4, state.navegando, null);
                }
                break;
            case state.navegando:
                Navegar();
                break;
        }
    }


    void RotinaVital()
    {
        DevoConsertar();
        if(estado == state.atacando)
            DevoAtacar(primaryTarget);
    }

    void DevoConsertar()
    {
        if(vida.furos != 0)
            Consertar();
    }

    bool DevoAtacar(Transform posicaoAtacar)
    {
        // A score below 0.5 means attack. The score reaches 0.5 only when every firing rule is
        // flee, and a NaN score also compares false, so the ship flees in both cases.
        if (fuzzyLogic.whatShouldIDoNext(vida.quantidadeAgua, inventario.Quantidade(ItemTipo.atiravel)) < 0.5f)
        {
            MudarEstado(2, state.atacando, posicaoAtacar);
            return true;
        }
        else
        {
            MudarEstado(1, state.fugindo, posicaoAtacar);
            return false;
        }
    }

    public void MudarEstado(int index, state estado, Transform posicao)
    {
        // Only a null position forces navegando; any non-null position sets the given state and
        // target.
        if (posicao == null)
        {
            this.estado = state.navegando;
            if (convergTarget == null)
            {
                // With no convergence point a new object at the origin becomes the target.
                primaryTarget = new GameObject().transform;
                primaryTarget.position = new Vector2(0, 0);
            } 
            else
            {
                primaryTarget = convergTarget;
            }

            return;
        }
        this.estado = estado;
        this.primaryTarget = posicao;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Balas bala = collision.GetComponent<Balas>();
        AtaqueSystem atirador = collision.GetComponent<AtaqueSystem>();
        if (bala != null)
        {
            // A projectile hit targets the ship that fired it, through the atirador set when the
            // shot was spawned.
            DevoAtacar(bala.atirador.transform);
        }
        if(atirador != null)
        {
            DevoAtacar(collision.transform);
        }
    }

    public void SeguirAtacar(Vector2 target)
    {
        // Reloads the aimed side, switches and reloads the other. The second call does nothing if
        // the first left a reload running. mirando flips on every frame this runs.
        Recarregar();
        MudarLado();
        Recarregar();

        Vector2 auxTarget = PosicionarAtaque(target);
        setTarget(auxTarget);

        // Within 23 units it fires if Atacar approves, on the side mirando now holds; farther out
        // it navigates and re-runs the vital routine.
        if (Vector2.Distance(target, transform.position) <= 23)
        {
            if (Atacar(target))
            {
                Atirar();
            }
        }
        else
        {
            Navegar();
            RotinaVital();
        }
    }

    void Navegar(bool estaFugindo = false)
    {
        // The directional sensor looks ahead; while it touches something the ship steers around
        // it.
        if (!sensoresColisao[COLISAO_DIRECIONAL].GetComponent<Colisores>().colidiu)
        {
            if (!estaFugindo)
            {                
                Seguir();
            }
            else
            {
                Fugir();
            }
        }
        else
        {
            Desviar();
        }
    }
}
