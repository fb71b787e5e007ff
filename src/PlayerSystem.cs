/*
 * Turns player input into actions on the inherited Barco behaviour each frame: firing, side
 * switching, reloading, ammo choice, repair, and steering from the horizontal axis. It also reads
 * the shared CameraSystem brightness to play night music and start a dusk dialogue, and asks the
 * shared CameraController to animate shots and collisions. quadranteAtual is written by zone
 * triggers to record the zone the player is in.
 */
using UnityEngine;

public class PlayerSystem : Barco
{
    public const string TAG_PLAYER = "Player";
    public AudioClip audioTiro;
    public AudioClip audioMusicaNoite;
    public static int quadranteAtual;
    bool noite;
    // Update is called once per frame
    void Update()
    {
        Atacar();
        Vida();
        Direcao();
        Musica();

        Dialogos();
    }

   void Vida()
   {
       if(Input.GetButtonDown("Jump"))
       {
        Consertar();
       }
   }

   void Atacar()
   {
       // Firing needs at least one atiravel item and loaded cannons on the aimed side; the sound
       // and the shake come before Atirar.
       if(Input.GetButtonDown("Fire1") && inventario.Quantidade(ItemTipo.atiravel) > 0)
       {
          if(ataque.EstaoCarregados(mirando))
          {
            GetComponent<AudioSource>().PlayOneShot(audioTiro, 2);
            CameraController.instancia.Balancar();
            Atirar();
          }
       }
       if(Input.GetButtonDown("Fire2"))
       {
           MudarLado();
       }
       if(Input.GetButtonDown("Fire3"))
       {
        Recarregar();   
       }
       if(Input.GetKeyDown(KeyCode.Y))
       {
       MudarBala();
       }
   }

   

   void Direcao()
   {
       float timao = Input.GetAxis("Horizontal");
       ManejarTimao(timao);
   }

   void OnCollisionEnter2D(Collision2D collision)
   {
       CameraController.instancia.Colidir();
   }

   void Dialogos()
   {
    // Triggers on the way into night, while brightness is 80 and still falling; the climb back
    // through 80 does not trigger it.
    if(CameraSystem.instancia.claridade==80 && CameraSystem.instancia.diminuindo)
    {
        // Lines and speakers pair by index: the first four lines use concepts[1] and the last four
        // use concepts[0], so a new line needs a speaker at the same position.
        System.Collections.Generic.List<string> falas = new System.Collections.Generic.List<string>();
        falas.Add("capitão alerta-lo devo eu, ezran");
        falas.Add("a escuridão da noite se aproxima");
        falas.Add("cuidado eu te peço");
        falas.Add("nossos tapa olhos só nos atrapalharão agora");
        falas.Add("ARGHHH NÃO TEMAM  A  ESCURIDÃO");
        falas.Add("NOSSA VELAS IRÃO  NOS  GUIAR");
        falas.Add("ATÉ A ESCURIDÃO DO  MAIS  PROFUNDO  ABISMO  hahaha");
        falas.Add("EM FRENTE MARUJOS, VELAS MESTRAS A PINO");
        
        System.Collections.Generic.List<Sprite> falantes = new System.Collections.Generic.List<Sprite>();
        falantes.Add(GameBoard.instancia.concepts[1]);
        falantes.Add(GameBoard.instancia.concepts[1]);
        falantes.Add(GameBoard.instancia.concepts[1]);
        falantes.Add(GameBoard.instancia.concepts[1]);

        falantes.Add(GameBoard.instancia.concepts[0]);
        falantes.Add(GameBoard.instancia.concepts[0]);
        falantes.Add(GameBoard.instancia.concepts[0]);
        falantes.Add(GameBoard.instancia.concepts[0]);

        StartCoroutine(TextController.instancia.Escrever(falantes, falas));
    }
   }

   void Musica()
   {
       // Starts the one-shot once each time claridade falls to 40 or below.
       if(CameraSystem.instancia.claridade <=40 && !noite)
       {
        GetComponent<AudioSource>().PlayOneShot(audioMusicaNoite, 2);
       }
       // Updated after the check, so the next frame compares against this frame's state.
       noite = CameraSystem.instancia.claridade <=40;
   }
}
