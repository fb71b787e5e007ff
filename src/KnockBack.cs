/*
 * Pushes a hit object by setting its Rigidbody2D velocity for a short time from a coroutine, then
 * resetting it. The first SettingKnock, used by Damage, turns a direction into a push of half the
 * attack on each moving axis and zeroes the velocity after 0.1 s. The second overload scales the
 * target's own heading and restores that heading as velocity after the given time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KnockBack: MonoBehaviour
{
    public void SettingKnock(GameObject gameO, Vector2 knockBacker, int attack)
    {   
        // attack/2 is integer division done before the float conversion, so an attack of 25 gives
        // 12, and an attack of 1 gives 0 and no push.
        float attackDividedBy2 = attack/2;
        
        
        if(knockBacker.x != 0)
        {
            // Any non-zero component below 0.01, including tiny positive ones, counts as negative.
            // For example, direction (1, 0) with attack 50 gives velocity (25, 0).
            if(knockBacker.x< 0.01f)
            {
                knockBacker.x = -attackDividedBy2;
            }
            else
            {
                knockBacker.x = attackDividedBy2;
            }
        }
        if(knockBacker.y != 0)
        {
            if(knockBacker.y < 0.01f)
            {
                knockBacker.y = -attackDividedBy2;
            }
            else 
            {
                knockBacker.y = attackDividedBy2; 
            }
        }
        Rigidbody2D rb = gameO.GetComponent<Rigidbody2D>();

        StartCoroutine(ApplyTimeOnKnock(rb, knockBacker));

    }

    IEnumerator ApplyTimeOnKnock(Rigidbody2D rb, Vector2 vec2)
    {
        
        rb.velocity = vec2;
        yield return new WaitForSeconds(0.1f);
        rb.velocity = new Vector2(0, 0);
    }
    public void SettingKnock(GameObject gameO, Vector2 knockBacker, Vector2 vector2, int attack, float time)
    {
        Vector2 vec2SaveVelocity = gameO.GetComponent<Move>().lastDirection;

        // The base vector is always the target's lastDirection, whatever value is passed in.
        vector2 = vec2SaveVelocity;

        float attackDividedBy2 = attack/2;
        
        if(knockBacker.x > 0.01f &&vector2.x < 0.01f || knockBacker.x < 0.01f && vector2.x > 0.01f)
        {
            vector2.x *= -attackDividedBy2;
        }
        else
        {
            vector2.x *= attackDividedBy2;
        }

        if(knockBacker.y > 0.01f &&vector2.y < 0.01f || knockBacker.y < 0.01f && vector2.y > 0.01f)
        {
                vector2.y *= -attackDividedBy2;
        }
        else
        {
            vector2.y *= attackDividedBy2;
        }
        
        Rigidbody2D rb = gameO.GetComponent<Rigidbody2D>();

        StartCoroutine(ApplyTimeOnKnock(rb, vector2, vec2SaveVelocity, time));

    }

    IEnumerator ApplyTimeOnKnock(Rigidbody2D rb, Vector2 vec2, Vector2 save, float time)
    {
        
        rb.velocity = vec2;
        yield return new WaitForSeconds(time);
        rb.velocity = save;
    }

    
}
