/*
 * Moves the camera into a new area when the player enters this trigger. It replaces the camera's
 * clamp bounds with this area's bounds and nudges the player 2 units along the axis they were last
 * moving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Transferer : MonoBehaviour
{   
    public Vector2 maxPosition;
    public Vector2 minPosition;

    public Vector3 playerChange;

    private Camera cam;

    // Start is called before the first frame update
    void Start()
    {
        // Camera here is the project's own script, which holds the clamp bounds, found on the
        // object named Main Camera.
        cam = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        playerChange = Vector2.zero;
        if(collision.CompareTag("Player"))
        {   
            cam.minPosition = minPosition ;
            cam.maxPosition = maxPosition;
            // x is checked first, so a diagonal heading of (1, 1) pushes the player only along +x,
            // by 2.
            if(collision.GetComponent<Move>().lastDirection.x > 0)
            {
                playerChange.x += 2;
            }
            else if(collision.GetComponent<Move>().lastDirection.x < 0)
            {
                playerChange.x -= 2;
            }
            else if(collision.GetComponent<Move>().lastDirection.y > 0)
            {
                playerChange.y += 2;
            }
            else if(collision.GetComponent<Move>().lastDirection.y < 0)
            {
                playerChange.y -= 2;
            }

            if(playerChange.x > 0 && playerChange.y > 0)
            {
                playerChange /=2;
            }
            if(playerChange.x < 0 && playerChange.y < 0)
            {
                playerChange /=2;
            }

            collision.transform.position += playerChange; 
        }
    }
}
