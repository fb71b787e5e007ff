/*
 * Holds one firearm's state. WhatType sets the bullet speed and rounds per load, Reload moves
 * rounds from a reserve into the chamber, and Shoot spawns Bullet objects once loaded. Type 1
 * fires a single bullet that lives 2 s. Type 2 fires all loaded rounds in a burst with random
 * spread, one every 0.01 s, each living 0.3 s, and firing blocks new shots until the burst ends.
 * Each shot clears loaded, so every shot needs a Reload first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon : MonoBehaviour{
 
    private int type; 
    private int bulletInto;
    private float speed; 
    private bool firing;

    public bool loaded;
    public int bulletMax;

    void Start()
    {
        loaded = false;
    }
    public void WhatType(int tp)
    {   
        switch(tp)
        {
            case 1:
            speed = 50f;
            bulletMax = 1;
            break;
            
            case 2:
            speed = 25f;
            bulletMax = 5;
            break;

            default:
            break;
        }
        
        // Any other value is stored too, but it leaves speed and bulletMax unchanged and makes
        // Shoot do nothing.
        type = tp;
    }

    public int Reload(int bulletPut)
    {   
        // A full load happens when the reserve covers bulletMax, a partial load of whatever is
        // left happens otherwise, and nothing happens when already loaded or the reserve is empty.
        // With bulletMax 5, a reserve of 15 loads 5 and returns 10, 3 loads 3 and returns 0, and 0
        // returns 0.
        int reload = bulletPut - bulletMax;
            
            if (reload >= 0 && !loaded)
            {   
                bulletInto = bulletMax;
                loaded = true;
                return bulletPut - bulletMax;
            }

            else if(reload < 0 && reload !=  - bulletMax && !loaded)
            {
                bulletInto =  bulletPut;
                loaded = true;
                return 0;
            }
            else
            {
                return  bulletPut;
            }
    }

    /// <summary>
    /// Does nothing unless loaded, or while a burst is still firing; Reload must succeed first.
    /// </summary>
    public void Shoot(Vector3 aimDirection, GameObject prefab, Transform transform, string tag)
    {
        if(loaded && !firing)
        switch(type)  
        {
            case 1:
            GameObject bullet = Instantiate(prefab, transform.position,
            transform.rotation);
            bullet.GetComponent<Bullet>().Settings(aimDirection, speed, tag);
            Destroy(bullet, 2f);
            bulletInto -= bulletMax;
            loaded = false;
            break;

            case 2:
            firing = true;
            StartCoroutine(Bacamarte(aimDirection, prefab, transform, tag));

            break;

            default:
            break;
        }
    }

    
    IEnumerator Bacamarte(Vector3 aimDirection, GameObject prefab, Transform transform, string tag)
    {   
        // The burst starts on the next frame.
        yield return null;
        int i = 0;
        while(i < bulletInto)
        {
            GameObject bullet = Instantiate(prefab, transform.position,
            transform.rotation);
            bullet.GetComponent<Bullet>().Settings(ChangeBulletDirection(aimDirection), speed, tag);
            Destroy(bullet, 0.3f);
            yield return new WaitForSeconds(0.01f);
            i++;
        }
        bulletInto -= bulletMax;
        loaded = false;
        firing = false;
    }
    private Vector3 ChangeBulletDirection(Vector3 direction)
    {
        // Aim along x keeps x and picks a random y between -0.5 and 0.5, and aim along y does the
        // reverse. Move.Moving then treats the result as a non-axis input and scales it by
        // speed/1.65.
        if(direction.y == 0)
        return new Vector3(direction.x, Random.Range(-0.5f, 0.5f), 0f);
            
        else if(direction.x == 0)
        return new Vector3(Random.Range(-0.5f, 0.5f), direction.y, 0f);

        else 
        return Vector3.zero;
    }
}
