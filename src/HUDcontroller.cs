/*
 * Refreshes the player HUD every frame from components on the object tagged Player: cannon reload
 * state, selected ammo sprite and count, hull holes and water, wind direction and strength, and a
 * steering-wheel image. Cancel toggles the inventory panel. The player is looked up once in Start,
 * so the tagged object must exist then, and each refresh fetches its components again.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDcontroller : MonoBehaviour
{
    public static HUDcontroller instancia;
    GameObject player;
    public GameObject recarregaCanhao;
    public GameObject painelInventario;
    public GameObject imagemTimao;
    public Text textoVento;
    public Text textoFuros;
    public Text textoQuantidadeBalas;
    public Slider sliderVida;
    public Image balaSelecionada;
    Quaternion quat;
    bool inventarioAtivo;

    void Start()
    {
        if(instancia == null)
        {
            instancia = this;
        }
        player = GameObject.FindGameObjectWithTag("Player");
    }
 void Update()
 {
     if(Input.GetButtonDown("Cancel"))
     {
         // The panel takes the flag's value before the flag flips, and the flag starts false, so
         // the first press hides the panel and the second shows it.
         painelInventario.SetActive(inventarioAtivo);
         inventarioAtivo = !inventarioAtivo;
     }
     SetHudAttack();
     SetHudTimao();
     SetWeatherHud();
     SetHudLife();
 }
   

   void SetHudAttack()
   {
       // The reload icon shows while the cannons on the side given by the Barco's mirando are not
       // loaded.
       this.recarregaCanhao.SetActive(!player.GetComponent<AtaqueSystem>().
       EstaoCarregados(player.GetComponent<Barco>().mirando));
       this.balaSelecionada.sprite = player.GetComponent<AtaqueSystem>().tiroSelecionado.GetComponent<SpriteRenderer>().sprite;
       // Counts inventory items whose code matches the attack module's selected code, not items of
       // the atiravel type.
       this.textoQuantidadeBalas.text = player.GetComponent<InventarioBasico>().Quantidade(
           player.GetComponent<ModuloAtaque>().codigoSelecionado).ToString();
       
 }

   void SetHudLife()
   {
       SystemVida vida = player.GetComponent<SystemVida>();
       textoFuros.text = vida.getFuros().ToString(); 
       // The slider tracks water taken on, scaled to quantidadeMaxima.
       this.sliderVida.maxValue = vida.quantidadeMaxima;
       this.sliderVida.value = vida.quantidadeAgua;
   }

   void SetHudTimao()
   {
       if(Input.GetAxis("Horizontal") != 0)
       {
         imagemTimao.GetComponent<Rigidbody2D>().rotation += -Input.GetAxis("Horizontal");
       }else
       {
           // With no input the wheel drifts one degree per frame toward zero and then rocks around
           // it; for example, 0 goes to -1 and then back to 0.
           if(imagemTimao.GetComponent<Rigidbody2D>().rotation >= 0)
           {
               imagemTimao.GetComponent<Rigidbody2D>().rotation-=1;
           }else
           {
               imagemTimao.GetComponent<Rigidbody2D>().rotation +=1;
           }
       }
   }

   void SetWeatherHud()
   {
       string cardinal = "";
       // Letters are appended north/south first, then east/west, so a wind of (0.001, 0.001) reads
       // "NE" and a still wind leaves the text empty.
       if(Tempo.vento.y>0)
            {
                cardinal += "N";
            } if(Tempo.vento.y<0)
            {
                cardinal += "S";
            } if(Tempo.vento.x>0)
            {
                cardinal += "E";
            } if(Tempo.vento.x<0)
            {
                cardinal += "W";
            } 
        textoVento.text = cardinal;
        // Exact float compare with VENTO_FRACO; any other intensity shows red.
        textoVento.color = Tempo.intensidade == Tempo.VENTO_FRACO? Color.yellow : Color.red;
   }

}
