/*
 * Base projectile. Each frame it moves along direcao at velocidade, scaled by frame time and a
 * random factor. It destroys itself on touching anything that is not another projectile, a
 * Colisores sensor, a QuadranteSystem area or an Arena.
 */
using UnityEngine;

public class Balas : MonoBehaviour
{
    public const string BALA_TAG = "Projetil";
    public const int BALA_CODIGO = 0;

    public float velocidade = 15.0f;

    public Vector3 direcao;

    public GameObject atirador;

    public int dano;


    // Update is called once per frame
    void Update()
    {
        Movimentar();
    }

    public void Movimentar()
    {
        // Integer Random.Range(1, 10) gives 1 to 9, so the step varies up to ninefold between
        // frames; Translate moves in local space.
        transform.Translate(direcao * velocidade * Time.deltaTime * Random.Range(1, 10));
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Balas bala = other.GetComponent<Balas>();
        Colisores aux = other.GetComponent<Colisores>();
        QuadranteSystem quadrante = other.GetComponent<QuadranteSystem>();
        Arena arena = other.GetComponent<Arena>();

        if (bala == null && aux == null && quadrante == null && arena == null)
        {
            Destroy(this.gameObject);
        }
    }
}
