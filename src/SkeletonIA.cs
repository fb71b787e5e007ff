/*
 * Tracks nearby enemies through triggers and turns their positions into steering points for
 * Skeleton.Update. Cohesion, Separation and Aligment return a point, or this object's own position
 * when there is nothing to steer by. AdjustVel and AdjustAttackAligment tune chase speed and aim.
 * members[0] is the owning skeleton, and calculations that compare against members[0] rely on that
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flock helper for one skeleton. members holds the enemies met by trigger, with the owning
/// skeleton always put in first.
/// </summary>
public class SkeletonIA : MonoBehaviour
{

    private List<Transform> members = new List<Transform>();
    public GameObject skeleton;
    private Vector2 aligFinale = Vector2.zero;
    void Start() {
        members.Add(skeleton.transform);
    }

    /// <summary>
    /// Linear scan so a transform entering more than once is stored once.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("Enemy")) {
            bool check = true;
            for(int i = 0; i < members.Count; i++) {
                if(collision.transform == members[i]) {
                    check = false;
                    break;
                }
            };

            if(check) {
                members.Add(collision.transform);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if(collision.CompareTag("Obstaculo") || collision.CompareTag("Enemy")) {
            // Removes the first match only, and does nothing if the transform is not listed.
            members.Remove(collision.GetComponent<Transform>());
        }
    }

    /// <summary>
    /// Returns this object's own position when within 10 of the player. Otherwise it returns the
    /// mean position of all members, self included: members at (0,0), (4,0) and (2,6) give (2,2).
    /// If that mean lies within 2 of the player, the player's position is returned instead.
    /// </summary>
    public Vector3 Cohesion() {
        if(Vector2.Distance(transform.position, GameObject.Find("Player").transform.position) <= 10f) {
            return transform.position;
        }
        if(members.Count > 1) {
            int divisor = 0;
            Vector3 sum = Vector3.zero;
            for(int i = 0; i < members.Count; i++) {
                sum += members[i].transform.position;
                divisor++;
            }
            sum /= divisor;

            if(Vector2.Distance(GameObject.Find("Player").transform.position, sum) <= 2) {
                return GameObject.Find("Player").transform.position;
            } else {
                return sum;
            }
        } else {
            return transform.position;
        }
    }

    /// <summary>
    /// Both extremes start at the skeleton and only strictly nearer or farther members replace
    /// them, so ties keep the skeleton. Example: with self at distance 4 and others at 6 and 8, it
    /// returns 5. The closest test is checked first, so a lone skeleton also gets 5.
    /// </summary>
    public float AdjustVel() {
        if(members.Count > 0) {
            Vector3 playerTransform = GameObject.Find("Player").transform.position;
            Vector3 closest = skeleton.transform.position;
            Vector3 farthest = closest;
            for(int i = 0; i < members.Count; i++) {
                if(Vector2.Distance(members[i].position, playerTransform) < Vector2.Distance(closest, playerTransform)) {
                    closest = members[i].position;
                }

                if(Vector2.Distance(members[i].position, playerTransform) > Vector2.Distance(farthest, playerTransform)) {
                    farthest = members[i].position;
                }
            }

            if(closest == skeleton.transform.position) { return 5;} else if(farthest == skeleton.transform.position) { return 3; }
        }
        return 4;
    }

    /// <summary>
    /// For each other member within 1 unit on x, pushes 5 units away from it on x; otherwise,
    /// within 1 on y, pushes on y. Self at x=2 and a neighbour at x=1.5 give +5 on x, and pushes
    /// add up per neighbour. An exactly equal coordinate gives no push.
    /// </summary>
    public Vector3 AdjustAttackAligment() {
        if(members.Count >= 1) {
            Vector3 finalAligment = Vector3.zero;
            for(int i = 1; i < members.Count; i++) {
                if(Vector3.Distance(new Vector3(members[0].position.x, 0, 0), new Vector3(members[i].position.x, 0, 0)) <= 1) {
                    if(members[0].position.x > members[i].position.x) {
                        finalAligment.x += 5;
                    } else if(members[0].position.x < members[i].position.x) {
                        finalAligment.x -= 5;
                    }
                } else if(Vector3.Distance(new Vector3(0, members[0].position.y, 0), new Vector3(0, members[i].position.y, 0)) <= 1) {
                    if(members[0].position.y > members[i].position.y) {
                        finalAligment.y += 5;
                    } else if(members[0].position.y < members[i].position.y) {
                        finalAligment.y -= 5;
                    }
                }
            }
            return finalAligment;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Every member must carry Skeleton and Move. As a side effect, each call overwrites the
    /// owner's lastDirection with the mean of all members' directions.
    /// </summary>
    public Vector3 Aligment() {
        if(members.Count >= 2) {
            Vector2 aligMent = Vector2.zero;
            Vector2 direction = Vector2.zero;
            for(int i = 0; i < members.Count; i++) {
                aligMent += members[i].GetComponent<Skeleton>().GetPsychoTarget();
                direction += members[i].GetComponent<Move>().lastDirection;
            }
            members[0].GetComponent<Move>().lastDirection = direction / members.Count;
            // The mean search point. Example: two members with targets (2,0) and (4,0) give (3,0).
            return aligMent / members.Count;
        }
        return transform.position;
    }

    public Vector3 Separation() {
        float distanceSeparation = 3f;
        int weight = 0;
        Vector2 sum = Vector2.zero;
        for(int i = 0; i < members.Count; i++) {
            // Only members within 3 units add to sum and to weight.
            if(Vector2.Distance(transform.position, members[i].transform.position) < distanceSeparation) {
                sum.x += members[i].transform.position.x;
                sum.y += members[i].transform.position.y;
                weight++;
            }
        }

        if(weight >= 1) {
            sum /= weight;
            // Reflects the nearby mean through this position (2·pos − mean): at (0,0) with a mean
            // of (1,1), it returns (-1,-1), pointing away from the crowd.
            return new Vector2(transform.position.x - sum.x + transform.position.x, transform.position.y - sum.y + transform.position.y);
        }
        return transform.position;
    }
}
