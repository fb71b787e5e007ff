/*
 * Moves a spawned projectile every physics step along the direction and speed that Weapon gives it
 * through Settings. It removes itself on touching anything except its shooter's tag or the 'Cool'
 * and 'Obstaculo' tags. Its damage is the rounded speed, passed on to the Damage component in
 * Start.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Move move;

    private Damage damageToSet;
    private Vector3 directionBullet; 
    private float speedBullet;
    public int damage;
    private string tagS;
    private SpriteRenderer sprite;

    void Start()
    {
        damageToSet = GetComponent<Damage>();
        move = GetComponent<Move>();
        sprite = GetComponent<SpriteRenderer>();
        // Settings runs right after Instantiate, and Start runs later, so damage already holds the
        // value from Settings here.
        damageToSet.SetDamage(damage);
    }

    void FixedUpdate()
    {
        Debug.Log("lastmove"+move.lastDirection);
        MoveBullet();
    }
    public void Settings(Vector3 directionWeapon, float speedWeapon, string shooterTag)
    {
        speedBullet = speedWeapon;
        directionBullet = directionWeapon;
        // A type 1 weapon (speed 50) gives damage 50, and a type 2 weapon (speed 25) gives 25.
        damage = Mathf.RoundToInt(speedWeapon);
        tagS = shooterTag;
    }
    public string GetTag()
    {
        return tagS;
    }
    void MoveBullet()
    {
        move.Moving(gameObject, speedBullet, directionBullet.x, directionBullet.y);
        if (move.lastDirection == Vector2.down)
            sprite.sortingLayerName = "Up";
        else
            sprite.sortingLayerName = "Back";
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag != "Cool" && other.tag != "Obstaculo" && other.tag != tagS)
        {
            Destroy(gameObject);
        }
    }
}
