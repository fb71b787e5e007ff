/*
 * Moves a ship every frame: it turns by the stored helm angle, advances along its local up axis at
 * velocidade, and adds the global wind as an extra offset. It also switches a light on when the
 * CameraSystem brightness drops below 60, so that shared instance must exist.
 */
using UnityEngine;

public class MovimentosBasicos : MonoBehaviour
{
   public GameObject luz;
   private Quaternion quat;
   private float velocidade = 4;
   public float velocidadeMax = 4;
   public float velocideangulo = 10;
   private float angulo;
   public const float PESO_CANHAO = 0.002f;
   public const int MOVIMENTO_ESQUERDA = -1;
   public const int MOVIMENTO_CENTRO = 0;
   public const int MOVIMENTO_DIREITA = 1;

   void Start()
   {
       velocidade = velocidadeMax;
       MudarAngulo();
   }

   void Update()
   {
      MoverAoVento();
      LigarDesligarLuz(); 
   }

   public void GirarTimao(float angulo)
   {
       // The angle persists until changed, so the ship keeps turning until 0 is passed.
       this.angulo = angulo;
   }

    private void MudarAngulo()
   {
        quat = transform.rotation;
        float z = quat.eulerAngles.z;
        // Example: angulo 1, velocideangulo 10 and a 0.02 s frame lower z by 0.2 degrees.
        z-=angulo*velocideangulo*Time.deltaTime;
        quat = Quaternion.Euler(0,0,z);
        transform.rotation = quat; 
   }

   private void MoverAoVento()
   {
       MudarAngulo();
       Vector3 pos= transform.position;
       Vector3 vel = new Vector3(0,velocidade*Time.deltaTime,0);
       // The wind term is not multiplied by deltaTime, so it is added in full on each frame.
       pos += quat * vel  + Tempo.vento;
       transform.position = pos;
   }

   public void AlterarVelocidadeMax(bool aumentarDiminuir = false, float peso = PESO_CANHAO)
   {
       if(aumentarDiminuir)
       {
       velocidadeMax+=peso;
       }else
       {
       velocidadeMax-=peso;   
       }
       // velocidade follows the new maximum at once; each call shifts the maximum by 0.002 by
       // default.
       velocidade = velocidadeMax;
   }

   public void ColocarVelocidadeMax(int code)
   {
       // Only the maximum changes; velocidade keeps its old value until AlterarVelocidadeMax or
       // Start copies it across.
       velocidadeMax = code;
   }

   private void LigarDesligarLuz()
   {
       if(luz!=null) 
       {
       if(CameraSystem.instancia.claridade < 60)
       {
        luz.SetActive(true);
       }else
       {
           luz.SetActive(false);
       }
       }
   }

}
