/*
 * Copies its fixed damage of 50 into the Damage component at Start, and Damage then applies it on
 * contact.
 */
using UnityEngine;

public class Sword : MonoBehaviour
{
    public int damage = 50;
    private Damage damageToSet;

    void Start()
    {
        damageToSet = GetComponent<Damage>();
        damageToSet.SetDamage(damage);
    }

    void FixedUpdate()
    {
    }

    
}
