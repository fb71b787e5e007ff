using UnityEngine;

public class Colisores : MonoBehaviour
{
    public bool colidiu;
    GameObject objeto;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Quadrant colliders never count as obstacles.
        if (collision.GetComponent<QuadranteSystem>() == null)
        {
            colidiu = true;
            objeto = collision.gameObject;
        }        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Any collider leaving clears the flag, even while another obstacle is still overlapping.
        colidiu = false;
        objeto = null;
    }

    public GameObject pegarObstaculo()
    {
        return objeto;
    }
}
