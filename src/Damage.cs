/*
 * Applies damage and knockback on trigger contact. Objects tagged 'Projetil' hurt only the side
 * opposite their shooter, using the tag stored in Bullet. Any other object hurts both enemies and
 * the player. The knockback direction is this object's own Move heading.
 */
using UnityEngine;

public class Damage : MonoBehaviour
{
    public int damage;

    public void SetDamage(int dmg)
    {
        damage = dmg;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(gameObject.tag == "Projetil")
        {
            // A projectile whose shooter tag is neither Enemy nor Player deals no damage here.
            if(GetComponent<Bullet>().GetTag()=="Enemy")
            {
                if(other.CompareTag("Player"))
                {
                    GameObject enteredObj = GameObject.Find("Player");
                    // Player hp is reduced directly, and Player.Update starts the death sequence
                    // once hp is at or below zero.
                    other.GetComponent<Player>().hp -= damage;
                    other.GetComponent<KnockBack>().SettingKnock(enteredObj, GetComponent<Move>().lastDirection, damage);
                }
            }   
            if(GetComponent<Bullet>().GetTag() =="Player")
            {   
                if(other.CompareTag("Enemy"))
                {
                    other.GetComponent<Enemy>().Damage(damage);
                    // Enemies are knocked back through their prefab object, not the collider's own
                    // object.
                    other.GetComponent<KnockBack>().SettingKnock(other.GetComponent<Enemy>().prefab, gameObject.GetComponent<Move>().lastDirection, damage);
                }
            }
        }
        else
        {
            if(other.CompareTag("Enemy"))
            {
                other.GetComponent<Enemy>().Damage(damage);
                other.GetComponent<KnockBack>().SettingKnock(other.GetComponent<Enemy>().prefab, gameObject.GetComponent<Move>().lastDirection, damage);
            }
            if(other.CompareTag("Player"))
            {
                GameObject enteredObj = GameObject.Find("Player");
                other.GetComponent<Player>().hp -= damage;
                other.GetComponent<KnockBack>().SettingKnock(enteredObj, GetComponent<Move>().lastDirection, damage);
            }
        }
        
    }
}
