/*
 * Shared base for enemies. It holds hit points, speed and chase radius, and gives subclasses
 * helpers for their per-frame logic. CheckDistance decides whether the target is in reach and
 * writes the result into the Skeleton or Cactus component's currentState, picked by the name
 * string. CalculatingDirection, AttackBasic and SetAnimFloat then step the enemy through Move and
 * feed the Animator's moveX and moveY floats.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
    public int          hp;
    public int          basicAttack;
    public float        movemantSpeed;
    public GameObject   prefab;
    public float        chaseRadius;

    void Start() {

    }

    void Update() {
        
    }

    /// <summary>
    /// Returns true when the target is within chaseRadius (the edge counts: distance 20 with radius
    /// 20 passes) and the target's Player is not dead. On success a Skeleton goes to attack, and a
    /// Cactus goes to moving unless it is already attacking. On failure only a Skeleton is reset to
    /// idle with its moving animation off; a Cactus keeps its state.
    /// </summary>
    protected bool CheckDistance(string name, Transform target, float chaseRadius, Animator anim, GameObject enemy) {
        if(Vector3.Distance(target.position, transform.position) <= chaseRadius && target.GetComponent<Player>().currentState != PlayerState.dead) {
            if(name == "Skeleton") {
                enemy.GetComponent<Skeleton>().currentState = EnemyState.attack;
            } else if(name == "Cactus" && enemy.GetComponent<Cactus>().currentState != EnemyState.attack) {
                enemy.GetComponent<Cactus>().currentState = EnemyState.moving;
            }
            return true;
        }
        if(name == "Skeleton") {
            enemy.GetComponent<Skeleton>().currentState = EnemyState.idle;
            anim.SetBool("moving", false);
        }
        return false;
    }

    /// <summary>
    /// The player check comes first and wins over psychoTarget. If only psychoTarget is within
    /// chaseRadius, the Skeleton component is set to search and the method returns true. If neither
    /// is in reach, the named enemy goes idle and the moving animation is cleared.
    /// </summary>
    protected bool CheckDistance(string name, Transform target, Vector2 psychoTarget,float chaseRadius, Animator anim, GameObject enemy) {
        if(Vector3.Distance(target.position, transform.position) <= chaseRadius && target.GetComponent<Player>().currentState != PlayerState.dead) {
            if(name == "Skeleton") {
                enemy.GetComponent<Skeleton>().currentState = EnemyState.attack;
            } else if(name == "Cactus") {
                enemy.GetComponent<Cactus>().currentState = EnemyState.moving;
            }
            return true;
        }
        if(Vector3.Distance(psychoTarget, transform.position) <= chaseRadius) {
            enemy.GetComponent<Skeleton>().currentState = EnemyState.search;
            return true;
        }

        if(name == "Skeleton") {
            enemy.GetComponent<Skeleton>().currentState = EnemyState.idle;
        } else if(name == "Cactus") {
            enemy.GetComponent<Cactus>().currentState = EnemyState.idle;
        }
        anim.SetBool("moving", false);
        return false;
    }

    public void Damage(int damage) {
        // Nothing clamps hp here, so it can go below zero; Skeleton reacts to hp <= 0.
        hp -= damage;
    }

    protected void AttackBasic(GameObject that, float movemantSpeed, Vector3 targetin,Animator animIn, Move move) {
        animIn.SetBool("moving", true);
        Vector2 direction = CalculatingDirection(targetin);
        move.Moving(that, movemantSpeed, direction.x, direction.y);
        Vector2 offset = targetin - that.transform.position;
        SetAnimFloat(move.NormalizeEightDirection(offset), animIn);
       
    }

    protected void SetAnimFloat(Vector2 setfloat, Animator anim) {
        anim.SetFloat("moveX", setfloat.x);
        anim.SetFloat("moveY", setfloat.y);
    }

    /// <summary>
    /// Gives only the sign of each axis, never zero, so every step is diagonal. Ties count as +1:
    /// from (0,0), a target at (3,-2) gives (1,-1) and a target at (0,5) gives (1,1).
    /// </summary>
    protected Vector2 CalculatingDirection(Vector2 targetin) {
        Vector2 finalDirection = Vector2.zero;
        if(targetin.x >= transform.position.x) {
            finalDirection.x = 1f;
        } else {
            finalDirection.x = -1f; 
        }
        if(targetin.y >= transform.position.y) {
            finalDirection.y = 1f;
        } else {
            finalDirection.y = -1f; 
        }
        return finalDirection;

    }
}
