/*
 * Projectile variant that turns a rightward shot downward and any other shot upward, and is
 * destroyed on touching a collider tagged Mastro.
 */
using UnityEngine;

public class BalaEncadeada : Balas
{
    public new const int BALA_CODIGO = 1;

    void Start()
    {
        direcao = direcao == Vector3.right ? Vector3.down : Vector3.up;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Mastro")
        {
            Destroy(this.gameObject);
        }
    }
}
