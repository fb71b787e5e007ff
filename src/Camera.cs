/*
 * Follows the player each frame after movement, easing toward its position by the fraction
 * smothie. It keeps the camera inside the minPosition/maxPosition box that Transferer sets on room
 * changes.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{
    private Transform target;
    public float smothie;

    public Vector2 maxPosition;
    public Vector2 minPosition;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Player").transform;
    }

    void LateUpdate()
    {
        if(transform.position != target.position)
        {
            Vector3 targetPos = new Vector3(target.position.x, target.position.y, transform.position.z);
            
            targetPos.x = Mathf.Clamp(targetPos.x, minPosition.x, maxPosition.x);
            targetPos.y = Mathf.Clamp(targetPos.y, minPosition.y, maxPosition.y);

            // smothie is a per-frame fraction: 0.1 covers a tenth of the remaining gap each frame,
            // and 1 snaps to the target.
            transform.position = Vector3.Lerp(transform.position, targetPos, smothie);

        }
    }

    private void ChangeTarget(Transform target)
    {
        this.target = target;
    }


}
