/*
 * Ship facade that gathers its subsystem components and forwards each action to the matching one:
 * firing, reloading, switching the aimed side, steering, repairing and cycling ammunition. mirando
 * picks the side for both Atirar and Recarregar; true is the side whose cannons shoot along +x.
 * Awake runs Verificar, so every subsystem field is filled before other code uses it.
 */
using UnityEngine;

public class Barco : MonoBehaviour
{
    public const string TAG_BARCO = "Barco";

    public AtaqueSystem ataque;
    public SystemVida vida;
    public InventarioBasico inventario;
    public TripulacaoSystem tripulacao;
    public MovimentosBasicos movimento;
    public ModuloAtaque moduloAtaque;

    public bool mirando = true;

    private void Awake()
    {
        Verificar();
    }


    public void Atirar()
    {
        ataque.AtirarCanhoes(mirando);
    }

    public void MudarLado()
    {
        mirando = !mirando;
    }

    public void Recarregar()
    {
        // The reload coroutine runs on this Barco, so its lifetime follows this component.
        StartCoroutine(ataque.CarregarCanhoes(this.mirando));
    }

    public void ManejarTimao(float direcao)
    {
        movimento.GirarTimao(direcao);
    }

    public void Consertar()
    {
        vida.IniciarConserto();
    }

    public void MudarBala()

    {
        moduloAtaque.Mudar();
    }

    public void Verificar()
    {
        GetComponentes();
        // Missing components are added first, then the lookup is repeated so the fields point at
        // the newly added ones.
        if (VerificarComponentes() == false)
        {
            GetComponentes();
        }
    }

    void GetComponentes()
    {

        ataque = GetComponent<AtaqueSystem>();
        vida = GetComponent<SystemVida>();
        inventario = GetComponent<InventarioBasico>();
        tripulacao = GetComponent<TripulacaoSystem>();
        movimento = GetComponent<MovimentosBasicos>();
        moduloAtaque = GetComponent<ModuloAtaque>();
    }

    bool VerificarComponentes()
    {
        // Returns false if any component had to be added, which triggers the second lookup.
        bool val = true;
        if (ataque == null)
        {
            this.gameObject.AddComponent<AtaqueSystem>();
            val = false;
        }
        if (vida == null)
        {
            this.gameObject.AddComponent<SystemVida>();
            val = false;
        }
        if (inventario == null)
        {
            this.gameObject.AddComponent<InventarioBasico>();
            val = false;
        }
        if (tripulacao == null)
        {
            this.gameObject.AddComponent<TripulacaoSystem>();
            val = false;
        }
        if (movimento == null)
        {
            this.gameObject.AddComponent<MovimentosBasicos>();
            val = false;
        }
        if (moduloAtaque == null)
        {
            this.gameObject.AddComponent<ModuloAtaque>();
            val = false;
        }
        return val;
    }
}
