using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flock helper for one skeleton. age holds the members met by trigger, with the owning skeleton
/// always put in first.
/// </summary>
public class SkeletonIA : MonoBehaviour
{

    private List<Transform> age = new List<Transform>();
    public GameObject skeleton;
    private Vector2 aligFinale = Vector2.zero;
    void Start() {
        age.Add(skeleton.transform);
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        // Duplicate check by Transform, so re-entering the trigger never adds a member twice.
        if(collision.CompareTag("Enemy")) {
            bool check = true;
            for(int i = 0; i < age.Count; i++) {
                if(collision.transform == age[i]) {
                    check = false;
                    break;
                }
            };

            if(check) {
                age.Add(collision.transform);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if(collision.CompareTag("Obstaculo") || collision.CompareTag("Enemy")) {
            // Exit also removes by "Obstaculo" tag, though only "Enemy" objects are ever added.
            age.Remove(collision.GetComponent<Transform>());
        }
    }

    /// <summary>
    /// Centroid of all members, snapped to the player when within 2 units of them. Inside 10 units
    /// of the player it returns our own position, which Skeleton reads as no cohesion.
    /// </summary>
    public Vector3 Cohesion() {
        if(Vector2.Distance(transform.position, GameObject.Find("Player").transform.position) <= 10f) {
            return transform.position;
        }
        if(age.Count > 1) {
            int divisor = 0;
            Vector3 sum = Vector3.zero;
            for(int i = 0; i < age.Count; i++) {
                sum += age[i].transform.position;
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
    /// Speed by rank: 5 when the owner is closest to the player, 3 when it was marked as farther, 4
    /// otherwise or with an empty flock.
    /// </summary>
    public float AdjustVel() {
        if(age.Count > 0) {
            Vector3 playerTransform = GameObject.Find("Player").transform.position;
            Vector3 longerHouse = skeleton.transform.position;
            Vector3 shiteRuleAl = longerHouse;
            for(int i = 0; i < age.Count; i++) {
                if(Vector2.Distance(age[i].position, playerTransform) < Vector2.Distance(longerHouse, playerTransform)) {
                    longerHouse = age[i].position;
                }

                if(Vector2.Distance(age[i].position, playerTransform) > Vector2.Distance(shiteRuleAl, playerTransform)) {
                    shiteRuleAl = age[i].position;
                }
            }

            // Compares exact positions, so two members on the same point take the owner's rank.
            if(longerHouse == skeleton.transform.position) { return 5;} else if(shiteRuleAl == skeleton.transform.position) { return 3; }
        }
        return 4;
    }

    /// <summary>
    /// Pushes the owner 5 units away per member within 1 unit on x, or failing that on y. Example:
    /// members at x 0 and 0.5 give x -5. Offsets add up over members.
    /// </summary>
    public Vector3 AdjustAttackAligment() {
        if(age.Count >= 1) {
            Vector3 finalAligment = Vector3.zero;
            for(int i = 1; i < age.Count; i++) {
                if(Vector3.Distance(new Vector3(age[0].position.x, 0, 0), new Vector3(age[i].position.x, 0, 0)) <= 1) {
                    if(age[0].position.x > age[i].position.x) {
                        finalAligment.x += 5;
                    } else if(age[0].position.x < age[i].position.x) {
                        finalAligment.x -= 5;
                    }
                } else if(Vector3.Distance(new Vector3(0, age[0].position.y, 0), new Vector3(0, age[i].position.y, 0)) <= 1) {
                    if(age[0].position.y > age[i].position.y) {
                        finalAligment.y += 5;
                    } else if(age[0].position.y < age[i].position.y) {
                        finalAligment.y -= 5;
                    }
                }
            }
            return finalAligment;
        }
        return Vector3.zero;
    }

    public Vector3 Aligment() {
        if(age.Count >= 2) {
            Vector2 aligMent = Vector2.zero;
            Vector2 Direction = Vector2.zero;
            for(int i = 0; i < age.Count; i++) {
                // Sums every member's search point, including the owner's.
                aligMent += age[i].GetComponent<Skeleton>().GetPsychoTarget();
                Direction += age[i].GetComponent<Move>().lastDirection;
            }
            // Writes the averaged facing into the first member's Move as a side effect.
            age[0].GetComponent<Move>().lastDirection = Direction / age.Count;
            // The mean search point. Example: two members with targets (2,0) and (4,0) give (3,0).
            return aligMent / age.Count;
        }
        return transform.position;
    }

    public Vector3 Separation() {
        float distanceSeparation = 3f;
        int weight = 0;
        Vector2 sum = Vector2.zero;
        for(int i = 0; i < age.Count; i++) {
            // Only members within 3 units add to sum and to weight.
            if(Vector2.Distance(transform.position, age[i].transform.position) < distanceSeparation) {
                sum.x += age[i].transform.position.x;
                sum.y += age[i].transform.position.y;
                weight++;
            }
        }

        if(weight >= 1) {
            sum /= weight;
            // Mirrors the weighted mean through our position: 2*pos - mean.
            return new Vector2(transform.position.x - sum.x + transform.position.x, transform.position.y - sum.y + transform.position.y);
        }
        return transform.position;
    }
}
