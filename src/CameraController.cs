/*
 * Plays the camera's "balancar" shake and "colidir" collision animations on request, through a
 * static instance kept by the first object to wake.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController instancia;
    Animator animador;

    void Awake()
    {
        if(instancia == null)
        {
            instancia = this;
        }
    }

    void Start()
    {
        this.animador = GetComponent<Animator>();
    }

    public void Balancar()
    {
        this.animador.Play("balancar");
    }

    public void Colidir()
    {
        animador.Play("colidir");
    }
}
