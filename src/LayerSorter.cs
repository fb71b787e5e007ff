/*
 * Sets objectChange's sprite layer by depth while this trigger overlaps scenery or an enemy. The
 * layer is 'Back' when the other object is at or below this one's y, and 'Up' otherwise.
 */
using UnityEngine;

public class LayerSorter : MonoBehaviour
{
    public GameObject objectChange;
    void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.CompareTag("Cool") || collision.CompareTag("Obstaculo") || collision.CompareTag("Enemy"))
        {
            if(collision.transform.position.y <= transform.position.y)
            {
                objectChange.transform.GetComponent<SpriteRenderer>().sortingLayerName = "Back";
            }
            else
            {
                objectChange.transform.GetComponent<SpriteRenderer>().sortingLayerName = "Up";
            }
            
        }
    }

}
