/*
 * Follows the player at the offset measured in Start and lets the player pan while Reload is held.
 * It also runs a day-night clock whose brightness, claridade, sets the ambient light and is read
 * through the shared instance by other scripts. The clock coroutine steps claridade by one each
 * second between 0 and 255, pausing ten seconds at each end, so one half-cycle lasts about 264
 * seconds.
 */
using UnityEngine;

public class CameraSystem : MonoBehaviour
{
    public static CameraSystem instancia;
    public GameObject player; 
    Vector3 offset;
    public int claridade=CICLO_DIA;
    /// <summary>
    /// True while brightness is falling; it is set only in the stepping branch, so it keeps its
    /// last value during the ten-second pauses.
    /// </summary>
    public bool diminuindo = true;
    public const int CICLO_DIA = 255;
    public const int CICLO_NOITE = 0;

    void Awake()
    {
        if(instancia == null)
        {
            instancia = this;
        }
    }
    void Start()
    {
        offset = transform.position - player.transform.position;
        StartCoroutine(DayNightSystem());
    }

    // Update is called once per frame
    void LateUpdate()
    {
        RenderSettings.ambientLight = new Color32((byte)claridade, (byte)claridade, (byte)claridade, 0);

        // Panning works only within 40 units of the player, at up to 20 units per second; beyond
        // that distance, or once the button is released, the else branch snaps the camera back to
        // the offset.
        if(Input.GetButton("Reload") && (Vector3.Distance(this.transform.position ,player.transform.position) <= 40) )
        {
        GetComponent<Transform>().position += new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"),0)*Time.deltaTime*20;
        }else
        {
        transform.position = player.transform.position + offset;
        }
    }

    System.Collections.IEnumerator DayNightSystem()
    {
        // Remembers the direction chosen at the last end: true heads towards night, false towards
        // day.
        bool ciclo = true;
        while(true)
        {
           switch (claridade)
           {
               case CICLO_NOITE:
               {   
                   yield return new WaitForSeconds(10);
                   ciclo =false;
                   claridade++;
                   break;
               }
               // Example from day: at 255 wait ten seconds and step to 254, then 253 and so on
               // each second until 0, where the night pause starts.
               case CICLO_DIA:
               {
                   yield return new WaitForSeconds(10);
                   ciclo =true;
                   claridade--;
                   break;
               }
               default:
               {
                    if(ciclo)
                    {
                        claridade--;
                        diminuindo = true;
                    }else
                    {
                        claridade++;
                        diminuindo = false;
                    }
                yield return new WaitForSeconds(1);
                break;
               }

           }
        }
    }
}
