/*
 * Reads input each frame and runs the hero: movement through Move, a melee attack or one of two
 * firearms chosen by weaponSet, reserve ammo fed into the current Weapon on reload, and hp shown
 * on the HUD. Timed actions run as coroutines that hold currentState at attack and then return it
 * to walk, the only state in which movement runs. At zero hp the death sequence starts once and
 * input is no longer read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Hero input, weapon switching, ammo and HUD, read every frame in Update.
/// </summary>
public class Player : MonoBehaviour
{   
    private Animator anim;
    private GameObject player;
    public float speed = 10f;
    private Move move;
    private Vector2 change;
    /// <summary>
    /// Indexed by weaponSet. Slot 0 is melee and is never assigned, and slot 2 is the Weapon
    /// component on this object.
    /// </summary>
    private Weapon[] weapon;
    private PlayerHud hud;

    private int weaponSet;

    /// <summary>
    /// Reserve ammo shared by both firearms.
    /// </summary>
    private int qntBullet;

    public int hp;

    public GameObject bulletPrefab;

    public GameObject bulletPosition;

    public GameObject loadedStateImage;

    public GameObject municaoHUD;

    public PlayerState currentState;
    public Text qntBulletText;
    public Text hpText;

    public Image weaponHUD;
    
    void Start()
    {
        hp = 100;
        qntBullet = 15;
        player = GameObject.Find("Player");
        anim = GetComponent<Animator>();

        weapon = new Weapon[3];
        weapon[1] = new Weapon();
        weapon[2] = GetComponent<Weapon>();
        
        qntBulletText.text = System.Convert.ToString(qntBullet);
        

        hud = player.GetComponent<PlayerHud>();
        weaponHUD.sprite = hud.RetornarIcone(weaponSet);

        move = GetComponent<Move>();
        change = Vector3.down;
        // The first downward Move call records lastDirection as down, and the animator is set to
        // face down to match.
        move.Moving(player, speed, change.x, change.y);
        anim.SetFloat("moveX", 0);
        anim.SetFloat("moveY", -1);
    }

    
    void Update()
    {   
        // The hp text is rewritten every frame, so changes made by Damage show at once.
        AddTextoHUD(hpText, "Hp: ", hp.ToString());
        change = Vector3.zero;
        change.x = Input.GetAxisRaw("Horizontal");
        change.y = Input.GetAxisRaw("Vertical");

        // Only one action runs per frame, with weapon swap checked first, then fire, then reload.
        if(hp > 0)
        {
            if(Input.GetButtonDown("Fire2"))
            {
                ChangeWeaponSet();
                // The loaded indicator is refreshed after each action, because switching, firing
                // or reloading can change which weapon is shown or whether it is loaded.
                ShootBlocked();
            }
            else if(Input.GetButtonDown("Fire1") && currentState != PlayerState.attack)
            {
                switch(weaponSet)
                {
                    case 0:
                    StartCoroutine(AnimAttack());
                    break;

                    case 1:
                    StartCoroutine(AnimShoot());
                    break;

                    case 2:
                    StartCoroutine(AnimShoot1());
                    break;
                    
                    default:
                    break;

                }
                ShootBlocked();
            }
            else if(Input.GetButtonDown("Reload") && currentState != PlayerState.load && weaponSet != 0)
            {
                // Weapon.Reload returns the leftover reserve. With weaponSet 2 (five-round loads)
                // and 15 in reserve, it leaves 10. If the weapon is already loaded, the reserve
                // comes back unchanged.
                qntBullet = weapon[weaponSet].Reload(qntBullet);
                AddTextoHUD(qntBulletText,"", qntBullet.ToString());
                ShootBlocked();
            }
            else if(currentState == PlayerState.walk)
            {
                AnimMove(move.lastDirection);
            }
        }
        else
        {   if(currentState != PlayerState.dead)
            {
                StartCoroutine(DeathAnim());
            }
        }
    }

    void AnimMove(Vector2 vector2in)
    {
        // vector2in was read before this Moving call updates lastDirection, so the facing uses the
        // previously recorded heading.
        if (change != Vector2.zero)
        {
            move.Moving(player, speed, change.x, change.y);
            Vector2 normalVector = NormalizeDirec(vector2in);
            anim.SetBool("moving", true);
            anim.SetFloat("moveX", normalVector.x);
            anim.SetFloat("moveY", normalVector.y);
        }
        else
        {
            if(hp >= 0)
            {
                anim.SetBool("moving", false);
            }   
        }
    }

    IEnumerator AnimAttack()
    {
        // Each attack coroutine raises its animator flag for one frame and keeps currentState at
        // attack during the wait: 0.3 s for melee, 0.5 s and 0.7 s for the firearms. This blocks
        // movement and new attacks for that time.
        anim.SetBool("attacking", true);
        currentState = PlayerState.attack;
        yield return null;
        anim.SetBool("attacking", false);
        yield return new WaitForSeconds(.3f);
        currentState = PlayerState.walk;
    }

    IEnumerator AnimShoot()
    {
        anim.SetBool("shooting", true);
        currentState = PlayerState.attack;
        yield return null;
        anim.SetBool("shooting", false);
        yield return new WaitForSeconds(.5f);
        currentState = PlayerState.walk;
    }
    IEnumerator AnimShoot1()
    {
        anim.SetBool("shooting1", true);
        currentState = PlayerState.attack;
        yield return null;
        anim.SetBool("shooting1", false);
        yield return new WaitForSeconds(.7f);
        currentState = PlayerState.walk;
    }
    IEnumerator DeathAnim()
    {
        anim.SetBool("moving", false);
        anim.SetBool("attacking", false);
        anim.SetBool("shooting",false);
        anim.SetBool("shooting1",false);
        
        anim.SetBool("dying", true);
        // Dead stops DeathAnim from restarting every frame; the collider goes off so hits stop.
        currentState = PlayerState.dead;
        yield return null;
        anim.SetBool("dying", false);
        GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// Fires the current weapon from bulletPosition along the facing, reduced to one axis. It
    /// passes the player's tag, so the bullet passes through the player.
    /// </summary>
    void PushTrigger()
    {
        Vector2 shootDirection= NormalizeDirec(move.lastDirection);
        weapon[weaponSet].Shoot(shootDirection, bulletPrefab, bulletPosition.transform, gameObject.tag);
    }

    /// <summary>
    /// x wins over y, so a diagonal heading (1, 1) gives right. A zero heading falls back to this
    /// frame's input.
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
        return change;
    }

    private void ChangeWeaponSet()
    {
        // Cycles 0 → 1 → 2 → 0 and configures the chosen Weapon for its type each time. Leaving a
        // firearm does not unload it.
        if(weaponSet == 0)
        {
            weaponSet = 1;
            weapon[weaponSet].WhatType(weaponSet);
        }
        else if(weaponSet == 1)
        {
            weaponSet = 2;
            weapon[weaponSet].WhatType(weaponSet);
        }
        
        else
        {
            weaponSet = 0;
        }

        weaponHUD.sprite = hud.RetornarIcone(weaponSet);
    }

    public void ShootBlocked()
    {   
        // loadedStateImage shows while the current firearm is unloaded. The ammo HUD shows for
        // either firearm, and both hide for melee.
        if(weaponSet != 0)
        {
            if(weapon[weaponSet].loaded)
            {
                loadedStateImage.SetActive(false);
                municaoHUD.SetActive(true);
            }
            else
            {
                loadedStateImage.SetActive(true);
                municaoHUD.SetActive(true);
            }
        }
        else
        {
                loadedStateImage.SetActive(false);
                municaoHUD.SetActive(false);
        }
    }

    public void AddTextoHUD(Text text,string basetext, string add)
    {
        // Produces basetext followed by add; for example, 'Hp: ' and '100' give 'Hp: 100'.
        text.text = basetext;
        text.text += add;
    }
}
