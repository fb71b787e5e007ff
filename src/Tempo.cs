/*
 * Holds the world weather in static fields read by the movement, HUD and zone scripts: a wind
 * vector whose components change every 30 seconds, rain and fog flags, and the rain particle rate.
 * ControlarChuva ramps rain emission by one in half-second steps toward a target and may start
 * thunder along the way. PararChuva and AtivarTempestade set the rate directly. The shared
 * instance is set in Start, and other scripts reach the particle systems through it.
 */
using UnityEngine;

public class Tempo : MonoBehaviour
{
    public static Tempo instancia;
    public ParticleSystem chuva;
    public ParticleSystem nevoa;
    public ParticleSystem trovao;
    /// <summary>
    /// Keeps one rain ramp at a time; a call made while a ramp runs returns at once without
    /// changing anything.
    /// </summary>
    private bool estaMudando;

    /// <summary>
    /// Added directly to ship positions each frame by MovimentosBasicos.
    /// </summary>
    public static Vector3 vento = new Vector3(0,0,0);
    public static float intensidade = VENTO_FRACO;
    public static bool estaChovendo = false ;
    public static bool estaNevoando = false;
    public static bool estaTrovejando = false;
    public const int CHUVA_AUMENTAR = 1;
    public const int CHUVA_ABAIXAR = -1;
    public const int CHUVA_PARAR = 0;
    /// <summary>
    /// Rain rates in particles per second, used for emission.rateOverTime.
    /// </summary>
    public const int CHUVA_FORTE = 5000;
    public const int CHUVA_MEDIA = 1000;
    public const int CHUVA_FRACA = 500;
    public const float VENTO_FRACO = 0.001f;
    public const float VENTO_FORTE = 0.01f;
    public static int controle = 0;
    // Start is called before the first frame update


    void Start()
    {
        if(instancia == null)
        {
            instancia = this;
        }
        StartCoroutine(testarVentos());
        // Clamps intensity to the range -0.05 to 0.05.
        if(Tempo.intensidade > 0.05 || Tempo.intensidade < -0.05)
        {
            Tempo.intensidade = 0.05f;
        }
    }

    System.Collections.IEnumerator testarVentos()
    {
        while(true)
        {
            // Rolls 1 to 6, and each roll changes only one component, so diagonal winds build up
            // over several rolls; a 5 or 6 calms one axis.
            switch(Random.Range(1,7))
            {
                case 1:
                {
                    Tempo.vento.x = Tempo.intensidade;
                break;
                }
                case 2:
                {
                    Tempo.vento.x = -Tempo.intensidade;
                break;
                }
                case 3:
                {
                    Tempo.vento.y = Tempo.intensidade;
                break;
                }
                case 4:
                {
                    Tempo.vento.y = -Tempo.intensidade;
                break;
                }
                case 5:
                {
                    Tempo.vento.x = 0;
                break;
                }
                case 6:
                {
                    Tempo.vento.y = 0;
                break;
                }
            }
            // The new intensity applies from the next roll, so an axis set before rain started
            // keeps its weak value until that axis is rolled again.
            if(Tempo.estaChovendo)
            {
                Tempo.intensidade = Tempo.VENTO_FORTE;
            }else
            {
                Tempo.intensidade = Tempo.VENTO_FRACO;
            }
            yield return new WaitForSeconds(30);
        }
    }

     public System.Collections.IEnumerator ControlarChuva(int quantidade)
     {
         if(!estaMudando && estaChovendo)
         {
         chuva.Play();
         estaMudando =true;
        ParticleSystem.EmissionModule em =  chuva.emission;
        // Exact float compare; works because the rate only moves in whole steps from a whole
        // value. A rate other than the last step was set elsewhere (PararChuva) and ends the ramp.
        float repito = em.rateOverTime.constant;
        // Example: a ramp from 1000 to 5000 takes 4000 half-second steps, about 2000 seconds.
        while(em.rateOverTime.constant!=quantidade && em.rateOverTime.constant==repito)
        {
        int calculo;
         
         if(em.rateOverTime.constant>quantidade)
         {
            calculo =  CHUVA_ABAIXAR;
         }else
         {
            calculo = CHUVA_AUMENTAR;
         }
         repito = em.rateOverTime.constant + calculo; 
         em.rateOverTime = repito;
         // Each step makes one thunder attempt.
         StartCoroutine(Trovejar());
        yield return new WaitForSeconds(0.5f);
        }
        estaMudando = false;
         }
     }

        System.Collections.IEnumerator Trovejar()
        {
            // Range(1,30) gives 1 to 29, so each attempt has a 1 in 29 chance, and there is no
            // attempt while thunder is already playing.
            if(!trovao.isPlaying &&  Random.Range(1,30)==1)
            {
            trovao.Play();
            yield return new WaitForSeconds(0.5f);
            trovao.Stop();
            }
        }

     public void PararChuva()
     {
         // Drops emission to zero, which ends a running ramp; estaChovendo stays set.
         if(estaChovendo)
         {
         
          ParticleSystem.EmissionModule em =  chuva.emission;
          em.rateOverTime = CHUVA_PARAR;
         }
     }
     void Update()
     {
         // Fog follows estaNevoando each frame; Play runs only when the fog is not already
         // playing.
         if(estaNevoando)
         {
             if(!nevoa.isPlaying)
             {
                nevoa.Play();
                Debug.Log(" comeca nevoa ");
                Debug.Log(estaNevoando);
             }
         }else
         {
            nevoa.Stop();
         }
     }

     public void AtivarTempestade()
     {
         Tempo.estaChovendo = true;
         ParticleSystem.EmissionModule em =  chuva.emission;
         // The ramp starts from medium rather than the current rate. The thunder started here is
         // not stopped by Trovejar, which skips while thunder plays.
         em.rateOverTime = CHUVA_MEDIA;
         StartCoroutine(ControlarChuva(CHUVA_FORTE));
         trovao.Play();
         
     }
}
