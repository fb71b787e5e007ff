/*
 * Moves an object by translating its transform and records the requested direction in
 * lastDirection. The player, enemies, bullets, knockback and room transfer all read lastDirection
 * as the current heading.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public Vector2 lastDirection;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Pure axis inputs of magnitude 1 or more move at full speed along one axis, whatever the
    /// magnitude. Anything else, such as diagonals or bullet spread, moves by x and y scaled by
    /// speed/1.65. For example, speed 10 with (1, 1) moves about 6.06 units per second on each
    /// axis.
    /// </summary>
    public void Moving(GameObject enteredObject, float speed, float x, float y)
    {   
        switch(Direction(x, y))
        {
            case 1:
            enteredObject.transform.Translate(Vector3.right * Time.deltaTime  * speed);
            break;

            case 2:
            enteredObject.transform.Translate(Vector3.left * Time.deltaTime * speed);
            break;

            case 3:
            enteredObject.transform.Translate(Vector3.up * Time.deltaTime * speed);
            break;

            case 4:
            enteredObject.transform.Translate(Vector3.down * Time.deltaTime * speed);
            break;

            default:
            enteredObject.transform.Translate(x * Time.deltaTime * (speed/(1.65f)), y * Time.deltaTime * (speed/1.65f), 0);
            break;
        }     
    }

    private int Direction(float x, float y)
    {
        // This is set on every call, even for (0, 0), before any movement.
        lastDirection = new Vector2(x,y);
        if  (x>=1 && y==0)
        {
            return 1;
        }
        else if (x <=-1 && y ==0)
        {
            return 2;
        }
        else if (y>=1 && x==0)
        {
            return 3;
        }
        else if (y<=-1 && x==0)
        {
            return 4;
        }
        else 
        {
            return 0;
        }
    }

    /// <summary>
    /// Maps a vector's angle to one of four axis vectors, with boundaries going to the lower-angle
    /// sector. So (1, 1) at 45° gives right, and (-1, -1) at 225° gives left.
    /// </summary>
    public Vector2 NormalizeEightDirection(Vector2 vecin)
    {
        float angle = Mathf.Atan2(vecin.y, vecin.x) * Mathf.Rad2Deg;
        if (angle < 0)
            angle += 360f;
        if (angle <= 135f && angle > 45f)
        {
            return Vector2.up;
        }
        else if (angle > 135f && angle <= 225f)
        {
            return Vector2.left;
        }
        else if (angle > 225f && angle <= 315f)
        {
            return Vector2.down;
        }
        else
        {
            return Vector2.right;
        }
    }
}
