/*
 * Enemy AI that runs a small state machine on currentState each physics step. While moving it
 * chases the player, keeps a middle distance and lines up on one axis before attacking. Attacking
 * holds the attack state for one second, and reaching zero hp starts a one-time death sequence.
 * Moving chooses among three distance bands, Attack faces the player and starts AnimShoot, and
 * ShootSpike fires one spike through the Weapon set to type 1 in Start. Other code can change the
 * state through SetCurrentState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Cactus : Enemy 
{   
    private Animator anim;
    private Move move;
    private Transform target;
    private WalkingAndDetouring search;
    public GameObject collision;
    public GameObject sorter;

    private Weapon weapon;
    public GameObject spikePrefab;
    public GameObject spike;

    public Vector2 increment;

    public EnemyState currentState;
    // Start is called before the first frame update
    void Start()
    {
        weapon = GetComponent<Weapon>();
        movemantSpeed = 5f;
        chaseRadius = 30;
        currentState = EnemyState.idle;
        move = GetComponent<Move>();
        anim = GetComponent<Animator>();
        target = GameObject.Find("Player").GetComponent<Transform>();
        search = sorter.GetComponent<WalkingAndDetouring>();
        increment = Vector2.zero;
        // Type 1 gives one-round loads at speed 50, which ShootSpike relies on.
        weapon.WhatType(1);
    }

    void FixedUpdate()
    {   
        // Keeps the collision object's Move heading equal to the cactus's, so anything that reads
        // its lastDirection sees where the cactus faces.
        collision.GetComponent<Move>().lastDirection = move.lastDirection;
        // DeathAnim sets the dying state before its first yield, so this check starts it only
        // once.
        if (hp <= 0 && currentState != EnemyState.dying)
            {   
                Debug.Log("morrendo");
                StartCoroutine (DeathAnim());
            }
        if(currentState != EnemyState.dying)
        {
            // CheckDistance is the left operand, so it runs every step while the cactus is alive,
            // whatever the state. Moving runs only when it returns true and the state is moving.
            if(CheckDistance("Cactus",target, chaseRadius, anim, gameObject) && currentState == EnemyState.moving)
            {
             Moving();
            }
            else if(currentState == EnemyState.search)
            {
                anim.SetBool("moving", true);
            }
            else if(currentState == EnemyState.idle)
            {   
                
                Debug.Log(anim.GetFloat("moveX"));
                // When idle, the cactus keeps facing its last heading, reduced to one axis.
                Vector2 normalVector = NormalizeDirec(move.lastDirection);
                SetAnimFloat(normalVector, anim);
                anim.SetBool("moving", false);
            }
        }
    }

    public void SetCurrentState(EnemyState state)
    {
        currentState = state;
    }

    private void AddingIncrement()
    {   increment = Vector2.zero;
        if(target.GetComponent<Move>().lastDirection.x > 0)
            {
                increment.x +=0;
            }
            else if(target.GetComponent<Move>().lastDirection.x < 0)
            {
                increment.x -=0;
            }
            else if(target.GetComponent<Move>().lastDirection.y > 0)
            {
                increment.y +=0;
            }
            else if(target.GetComponent<Move>().lastDirection.y < 0)
            {
                increment.y -=0;
            }
    }

    private void Attack()
    {       
        // The x comparisons come first, so any horizontal offset wins over a vertical one. A
        // player exactly on the cactus sets no facing.
        anim.SetBool("moving", false);
        if (target.position.x > transform.position.x)
        {
            SetAnimFloat(Vector2.right, anim);
        }
        else if (target.position.x < transform.position.x)
        {
            SetAnimFloat(Vector2.left, anim);
        }
        else if (target.position.y > transform.position.y)
        {
            SetAnimFloat(Vector2.up, anim);
        }
        else if (target.position.y < transform.position.y)
        {
            SetAnimFloat(Vector2.down, anim);
        }

        StartCoroutine(AnimShoot());
    }
    private void Moving()
    {   
        anim.SetBool("moving", true);

        if (transform.position != target.position)
        {
            Vector2 normalVector; 

            
            
            // There are three distance bands: 10 or more closes in through AttackBasic, 5 or less
            // backs away, and anything between lines up and attacks. For example, at distance 7
            // with gaps of 3 on x and 6 on y, it steps along x until the x gap is within 0.5, then
            // attacks.
            if(Vector2.Distance(transform.position, target.position) >= 10)
            {
                // The aim point is the player's position shifted by increment.
                AttackBasic(gameObject, movemantSpeed, new Vector3(target.position.x + increment.x,target.position.y + increment.y, 0), anim, move);
            }
            else if(Vector2.Distance(transform.position, target.position) <= 5)
            {
                // Each axis steps away from the player. A player up and to the right gives (-1,
                // -1), which Move.Moving treats as diagonal at reduced speed.
                float distanceFormatedx = 0;
                float distanceFormatedy = 0;

                if (target.position.x > transform.position.x)
                {
                    distanceFormatedx = -1;
                    
                }
                else if (target.position.x < transform.position.x)
                {
                    distanceFormatedx = 1; 
                    
                }
                if (target.position.y > transform.position.y)
                {
                    distanceFormatedy = -1;
                    
                }
                else if (target.position.y < transform.position.y)
                {
                    distanceFormatedy = 1;
                    
                }

                move.Moving(gameObject, movemantSpeed, distanceFormatedx, distanceFormatedy);
            }
            else
            {
                    float x = Vector2.Distance(new Vector2(target.position.x, 0), new Vector2(transform.position.x, 0));
                    float y = Vector2.Distance(new Vector2(0, target.position.y), new Vector2(0,transform.position.y));
                    // Being within 0.5 on either axis counts as lined up with the player, so the
                    // cactus attacks instead of moving.
                    if (x <= 0.5f)
                    {
                        Attack();
                    }
                    else if (y <= 0.5f)
                    {    
                        Attack();
                    }
                    else
                    {
                        // Closing the smaller gap lines the cactus up with the player soonest.
                        // Equal gaps stop the walk animation without moving.
                        if (x < y)
                        {   
                            
                                int i;
                                if (target.position.x < transform.position.x)
                                {
                                    i = -1;
                                    
                                }
                                else if (target.position.x > transform.position.x)
                                {
                                    i = 1;
                                    
                                }
                                else
                                    {
                                        anim.SetBool("moving", false);
                                        i = 0;
                                    }
                                move.Moving(gameObject, movemantSpeed, i, 0f);
                            
                        }
                        else if (x > y)
                        {
                                int i;
                                if (target.position.y < transform.position.y)
                                {
                                    i = -1;
                                    
                                }
                                else if (target.position.y > transform.position.y)
                                {
                                    i = 1;
                                    
                                }
                                else
                                    {
                                        anim.SetBool("moving",false);
                                        i = 0;
                                    }
                                Debug.Log("b" + i);
                                move.Moving(gameObject, movemantSpeed, 0f, i);
                        }
                        else
                        {
                            anim.SetBool("moving",false);
                        }
                    }
            }
            
                // This runs after every band, including the attack case, and sets the facing from
                // the last heading that Move recorded.
                normalVector = NormalizeDirec(move.lastDirection);
                SetAnimFloat(normalVector, anim);
            
        }
    }

    /// <summary>
    /// The attack state blocks chasing for 1 s; the state then returns to moving, unless it died.
    /// </summary>
    IEnumerator AnimShoot()
    {   
        currentState = EnemyState.attack;
        anim.SetBool("attacking", true);
        yield return new WaitForSeconds (1.0f);
        if(currentState != EnemyState.dying)
        {
            currentState = EnemyState.moving;
        }
        anim.SetBool("attacking", false);
    }

    public void ShootSpike()
    {
        Debug.Log("oloko");
        Vector2 shootDirection = NormalizeDirec(move.lastDirection);
        // With type 1, bulletMax is 1, so Reload(1) arms one round when unloaded and Shoot then
        // spends it.
        weapon.Reload(1);
        // Passing the cactus's own tag makes the spike pass through objects with that tag, by
        // Bullet's trigger check.
        weapon.Shoot( shootDirection, spikePrefab, transform, gameObject.tag);
        anim.SetBool("attacking", false);
    }
    /// <summary>
    /// x wins over y, so (0.3, -1) gives right. A zero vector returns the current lastDirection
    /// unchanged.
    /// </summary>
    private Vector2 NormalizeDirec(Vector2 enteredVec)
    {
        if(enteredVec.x > 0)
        return Vector2.right;
        else if(enteredVec.x < 0)
        return Vector2.left;
        else if(enteredVec.y > 0)
        return Vector2.up;
        else if(enteredVec.y < 0)
        return Vector2.down;
        else
        return move.lastDirection;
    }

    /// <summary>
    /// Stops the search behaviour and the sorter object so they no longer act on the cactus.
    /// </summary>
    IEnumerator DeathAnim()
    {
        anim.SetBool("dying", true);
        search.enabled = false;
        sorter.SetActive(false);
        currentState = EnemyState.dying;
        // The dying flag is held for one frame so the animator can read it, then cleared. The
        // collider goes off on that following frame.
        yield return null;
        GetComponent<CircleCollider2D>().enabled = false;
        anim.SetBool("dying", false);
        
        yield return new WaitForSeconds(2f);
    }
}
