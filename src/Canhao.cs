/*
 * Plain data for one cannon: its side, its loaded flag and the three reload waits in seconds.
 * Firing clears the flag and points the projectile right for side true, left otherwise.
 */
using UnityEngine;

public class Canhao
{
    public static float TEMPO_MENOR = 4f;
    public static float TEMPO_MAIOR = 6f;
    public static float TEMPO_GIGANTE = 10f;

    public bool lado;

    public bool estouCarregado;

    public void Atirar( GameObject bala)
    {
        estouCarregado = false;
        bala.GetComponent<Balas>().direcao = lado ? Vector3.right : Vector3.left;
    }

}
