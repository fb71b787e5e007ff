using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Movimento : MonoBehaviour {
    
    public float velocideangulo = 10;                     // velocidade da rotação
    public float velocidade = 5;                          // velocidade do movimento

    private Quaternion quat;                              // quaternion que capta a rotaçao atual do rigidbody pra calcuilos
    private float angulo;                                 // angulo de movimento (angulo relativo ao sprite)

    void Start()
    {
        StartCoroutine(Mudar());
        MudarAngulo();

        // The integer overload of Random.Range excludes the top value, so speed is a whole number
        // from 1 to 4.
        velocidade = Random.Range(1, 5);
        angulo = Random.Range(1, 360);
    }

    void Update()
    {
        MoverNaAgua();

    }

    public void MudarDirecao(float angulo)
    {
        this.angulo = angulo;
    }

    IEnumerator Mudar()
    {
        while (true)
        {
            // A turn rate from -8 to 7 that lasts 1 to 9 seconds, but MoverNaAgua clears it after
            // one frame, so each pick turns the body only once.
            angulo = Random.Range(-8, 8);
            yield return new WaitForSeconds(Random.Range(1, 10));
        }
    }

    private void MudarAngulo()
    {

        quat = GetComponent<Transform>().rotation;     //pega a rotação relativa atual do rigidbody, com euler

        float z = quat.eulerAngles.z;                           //pega a rotação do quaternion
        // A positive angle turns clockwise. With angulo 5, velocideangulo 10 and a 0.02 s frame, z
        // drops by 1 degree.
        z -= (angulo * velocideangulo * Time.deltaTime);     //independente de framerate, ajusta o angulo apropriado pra virar
        quat = Quaternion.Euler(0, 0, z);                  //volta os 0s que eu tirei pra poder trabalhar sem restrições no angulo
        GetComponent<Transform>().rotation = quat;          //ajusta o angulo da rotação do corpo, sem alterar o triângulo do movimento da velocidade, por enquanto.

    }

    private void MoverNaAgua()
    {
        MudarAngulo();

        Vector3 position = GetComponent<Transform>().position;

        Vector3 delta = new Vector3(velocidade * Time.deltaTime, 0, 0);

        // Moves along the sprite's local x axis after the turn, so the body swims the way it
        // faces.
        position += quat * delta;

        GetComponent<Transform>().position = position;

        // A turn lasts one frame and is not kept across frames.
        angulo = 0;
    }

    //COLISÃO AVIÃO
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Removes only this movement script; the GameObject stays where it is.
        Destroy(this);
    }
}
