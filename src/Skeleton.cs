/*
 * A skeleton enemy that decides each frame between chasing the player, wandering to a random point
 * (psychoTarget) and following flock steering from SkeletonIA. Every move goes through Attack.
 * Attack hands the goal to SkeletonCollider, which simulates a route, and walks only once that
 * simulation reports the goal found. A QuickVerify probe is launched toward new wander points.
 * Death runs a one-shot coroutine that disables the colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skeleton : Enemy {
    private SpriteRenderer      sprite;
    private Animator            anim;
    private Move                move;
    private float               waitoWalk = 2;
    private Transform           target;
    private SkeletonCollider    skeletonCollider;
    private SkeletonIA          flock; 
    private Vector3             psychoTarget;
    private Vector3             savePsycho;
    
    public GameObject   quick;
    private QuickVerify quickV;
    public LayerSorter  skeletonLayerSorter;
    public GameObject   collision;
    public GameObject   routeSimulator;
    public EnemyState   currentState;

    /// <summary>
    /// chaseRadius is forced to 20 whatever the inspector holds, and the player is found by the
    /// object name Player. skeletonLayerSorter, routeSimulator and quick must carry SkeletonIA,
    /// SkeletonCollider and QuickVerify.
    /// </summary>
    void Start() {
        flock = skeletonLayerSorter.GetComponent<SkeletonIA>();
        currentState = EnemyState.idle;
        psychoTarget = Vector2.zero;
        move = GetComponent<Move>();
        chaseRadius = 20;
        target = GameObject.Find("Player").transform;
        skeletonCollider = routeSimulator.GetComponent<SkeletonCollider>();
        sprite = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        quickV = quick.GetComponent<QuickVerify>();
    }

    void Update() {
        
        // Keeps the collision child's Move facing the same way as the body every frame.
        collision.GetComponent<Move>().lastDirection = move.lastDirection;
        if(hp <= 0) {
            Debug.Log("minha pimba");
            // DeathAnim sets dying at once, so it starts only once.
            if(currentState != EnemyState.dying) {
                StartCoroutine(DeathAnim());
            }
        } else {
            // CheckDistance rewrites currentState on every call, so each state test reads the
            // value the call just set. A true result means attack or search, and a false result
            // means idle.
            if(CheckDistance("Skeleton", target, psychoTarget, chaseRadius, anim, gameObject) && currentState == EnemyState.attack) {
                // Chase speed comes from the flock: 5 when this skeleton is nearest the player, 3
                // when it is farthest, otherwise 4. The aim is shifted by AdjustAttackAligment so
                // allies standing in line spread apart.
                movemantSpeed = flock.AdjustVel();
                Attack(target.transform.position + flock.AdjustAttackAligment());
            } else if(CheckDistance("Skeleton", target, psychoTarget, chaseRadius, anim, gameObject) && currentState == EnemyState.idle) {
                if(Vector3.Distance(psychoTarget, transform.position) <= 1) {
                    waitoWalk = Random.Range(0, 10);
                    SearchingEnemy();
                } else if(flock.Aligment() != transform.position) {
                    Attack(flock.Aligment() + flock.AdjustAttackAligment());
                } else {
                    Attack(psychoTarget);
                }

            } else {
                // Reached with search state when no player is near; the sum of the three flock
                // points is used only when none of them equals this position. When idle, the code
                // waits instead.
                if(flock.Separation() != transform.position && flock.Cohesion() != transform.position && currentState != EnemyState.attack && currentState != EnemyState.idle && flock.Aligment() != transform.position) {
                    Attack(flock.Separation() + flock.Cohesion() + flock.Aligment());
                    Debug.Log("sep");
                } else if(currentState == EnemyState.idle) {
                    anim.SetBool("moving", false);
                    // waitoWalk counts real seconds. From 2 it reaches zero after about 120 frames
                    // at 60 fps, and then a new wander point is picked.
                    waitoWalk -= Time.deltaTime;
                    if(waitoWalk <= 0) {
                        SearchingEnemy();
                        anim.SetBool("moving", true);
                    }
                }
            }
        }
    }

    public Vector2 GetPsychoTarget() {
        return psychoTarget;
    }

    /// <summary>
    /// Does not move while the simulated route is unresolved, so the walk animation stays off until
    /// objectiveFound. possibleRoute is the collider's own list, not a copy, so adding the target
    /// and the Clear below change the collider's state.
    /// </summary>
    public void Attack(Vector3 targetin) {
        skeletonCollider.SetObjective(targetin);
        anim.SetBool("moving", false);
        if(skeletonCollider.SimulatingRoute() && skeletonCollider.exception != "error route not found") {
            if(skeletonCollider.subObjectiveToFind.Count > 1) {
                List<Vector2> possibleRoute = skeletonCollider.subObjectiveToFind;
                possibleRoute.Add(targetin);
                anim.SetBool("moving", true);
                // Steps toward the last three entries in one frame. With two waypoints plus the
                // target, Count is 3 and i runs over 0, 1 and 2.
                for(int i = possibleRoute.Count - 3; i <= possibleRoute.Count - 1; i++) {
                    Vector2 direction = CalculatingDirection(possibleRoute[i]);
                    move.Moving(gameObject, movemantSpeed, direction.x, direction.y);
                    Vector2 posi = new Vector2(transform.position.x, transform.position.y);
                    Vector2 offset = possibleRoute [i] - posi;
                    SetAnimFloat(move.NormalizeEightDirection(offset), anim);
                }
                skeletonCollider.subObjectiveToFind.Clear();
                
            } else {
                anim.SetBool("moving", true);
                Vector2 direction = CalculatingDirection(targetin);
                move.Moving(this.gameObject, movemantSpeed, direction.x, direction.y);
                Vector2 offset = targetin - transform.position;
                SetAnimFloat(move.NormalizeEightDirection(offset), anim);
            }
        } else if(skeletonCollider.exception == "error route not found") {
            skeletonCollider.exception = "";
            psychoTarget = Vector2.zero;
            waitoWalk = 2;
            currentState = EnemyState.idle;
        }
    }

    /// <summary>
    /// Picks a point in a square of side 2·chaseRadius around the skeleton, rounded to whole units.
    /// From (10,5) with radius 20, x falls in [-10,30] and y in [-15,25]. The probe is only
    /// launched, at speed 20, when it is neither running nor holding a result. The state then
    /// toggles between idle and search.
    /// </summary>
    private void SearchingEnemy() {
        float left  =  transform.position.x - chaseRadius;
        float right = transform.position.x + chaseRadius;
        float down  = transform.position.y - chaseRadius;
        float up    = transform.position.y + chaseRadius;
        psychoTarget = new Vector2(Mathf.Round(Random.Range(left, right)), Mathf.Round(Random.Range(down, up)));

        if(!quickV.superQuick && !quickV.superCanGo) {
            psychoTarget = new Vector2(Mathf.Round(Random.Range(left, right)), Mathf.Round(Random.Range(down, up)));
            quickV.Settings(20, CalculatingDirection(psychoTarget), psychoTarget);
        }

        savePsycho = psychoTarget;
        if(currentState == EnemyState.idle) {
            currentState = EnemyState.search;
        } else {
            currentState = EnemyState.idle;
        }
    }

    /// <summary>
    /// Sets dying before yielding so Update will not start it again. After one frame it disables
    /// the three colliders and clears the animator flag.
    /// </summary>
    IEnumerator DeathAnim() {
        anim.SetBool("dying", true);
        currentState = EnemyState.dying;
        yield return null;
        collision.GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<CapsuleCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        anim.SetBool("dying", false);
    } 
}
