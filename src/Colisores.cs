/*
 * Trigger sensor that counts overlapping colliders other than QuadranteSystem areas. It exposes
 * colidiu and the most recently entered object while at least one of them remains.
 */
using UnityEngine;

public class Colisores : MonoBehaviour
{
    public bool colidiu;
    GameObject objeto;
    int obstaculos;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<QuadranteSystem>() == null)
        {
            colidiu = true;
            // objeto is the latest entrant and stays set after that object leaves, until the count
            // reaches zero.
            objeto = collision.gameObject;
            obstaculos++;
        }        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // The flag clears once the last obstacle has left.
        if (collision.GetComponent<QuadranteSystem>() == null && --obstaculos == 0)
        {
            colidiu = false;
            objeto = null;
        }
    }

    public GameObject pegarObstaculo()
    {
        return objeto;
    }
}
