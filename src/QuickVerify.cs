/*
 * A probe that Move pushes in a fixed direction each physics step. A Settings overload picks one
 * of two modes. In the first mode it measures how far it gets from its start before a trigger or
 * 50 units stops it, stores that in distance and calls the master's
 * SkeletonCollider.Recalculating. In the second mode it runs until it is within 0.5 of a point,
 * then snaps back to its start and raises superCanGo, which Skeleton reads.
 */
using UnityEngine;

public class QuickVerify : MonoBehaviour {

    public GameObject master;
    public Move move;
    private Vector2 firstPosition;
    private Vector2 local;
    public bool startSim = false;
    public bool superQuick = false;
    public bool superCanGo = false;
    public float distance = 0;
    private float speed;
    private Vector2 direction;

    void Start() {
        move = GetComponent<Move>();
    }

    void FixedUpdate() {
        // In the first mode the cap is strict: from (0,0) the probe still moves at 49.9, but at 50
        // it stops and reports 50.
        if(startSim && Vector2.Distance(firstPosition, transform.position) < 50 && !superQuick) {
            Move();
        } else if(startSim && !superQuick) {
            distance = Vector2.Distance(firstPosition, transform.position);
            startSim = false;
            Debug.Log("bateu msm" + distance);
            master.GetComponent<SkeletonCollider>().Recalculating();
        }
        if(startSim && superQuick && Vector2.Distance(transform.position,local) > 0.5) {
            Move();
        } else if(superQuick && Vector2.Distance(transform.position,local) <= 0.5) {
            transform.position = firstPosition;
            local = Vector2.zero;
            superCanGo = true;
            superQuick = false;
            startSim = false;
        }
    }

    /// <summary>
    /// Captures the current position as the start, so the probe must be placed first.
    /// SkeletonCollider.Recalculating moves it onto the skeleton before calling. The master given
    /// here must carry a SkeletonCollider.
    /// </summary>
    public void Settings(float speedin, Vector2 directionin, GameObject gameObjectEntered) {
        Debug.Log("setado");
        distance = 0;
        master = gameObjectEntered;
        firstPosition = transform.position;
        speed = speedin;
        direction = directionin;
        startSim = true;
        superQuick = false;
    }
    /// <summary>
    /// Leaves master as it was. Arrival resets the probe and sets superCanGo so the caller knows
    /// the point was reached.
    /// </summary>
    public void Settings(float speedin, Vector2 directionin, Vector2 localin) {
        Debug.Log("sssssetado");
        distance = 0;
        firstPosition = transform.position;
        speed = speedin;
        direction = directionin;
        startSim = true;
        superQuick = true;
        local = localin;
    }

    void Move() {
        move.Moving(this.gameObject, speed, direction.x, direction.y);
    }

    /// <summary>
    /// Any collider not tagged Player or Cool ends the run and reports the distance travelled. A
    /// Player or Cool hit only matters in the second mode, where it resets the probe with
    /// superCanGo false.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if(other.tag != "Player" && other.tag != "Cool") {
            distance = Vector2.Distance(firstPosition, transform.position);
            startSim = false;
            Debug.Log("bateu msm" + distance);
            master.GetComponent<SkeletonCollider>().Recalculating();
        } else if(superQuick) {
            transform.position = firstPosition;
            local = Vector2.zero;
            superCanGo = false;
            superQuick = false;
            startSim = false;
        }
    }
}
