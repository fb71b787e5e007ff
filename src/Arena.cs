/*
 * Reacts to 2D trigger contacts. On entry it records whether the entering collider carries a
 * PlayerSystem and starts a scripted dialogue. While a collider stays inside, it calls the
 * activate or deactivate hook according to that flag. The dialogue pairs eight lines of text with
 * portrait sprites from GameBoard.instancia.concepts and hands both lists to TextController's
 * Escrever coroutine.
 */
using System.Collections.Generic;
using UnityEngine;

public class Arena : MonoBehaviour
{
    bool estaAtivo;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerSystem player = collision.GetComponent<PlayerSystem>();
        // Every collider that enters overwrites the flag, so a non-player entering after the
        // player clears it.
        estaAtivo = player != null;
        // The dialogue starts for any entering collider, player or not.
        dialogo();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (estaAtivo)
        {
            ativarArena();
        }
        else
        {
            desativarArena();
        }
    }

    void ativarArena()
    {

    }
    void desativarArena()
    {
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        PlayerSystem player = collision.GetComponent<PlayerSystem>();
        estaAtivo = player == null;
    }

    void dialogo()
    {
        List<string> textos = new List<string>();
        textos.Add("Ola capitão, sou eu o pirata que fica na casa do caralho");
        textos.Add("trago a ti o que eu avistei");
        textos.Add("se continuarmos nesta direção entraremos na thunder zone");
        textos.Add("uma area de tempestades infinitas, onde as mais ferozes batalhas ocorrem");
        textos.Add("existe receio entre os tripulantes, devemos continuar?");
        textos.Add("hahaha É TARDE DE MAIS PARA ALTERARMOS O CURSO MARUJOS");
        textos.Add("MAIS RAPIDO, PEGUEM O VENTO E NÃO SE IMPORTEM!!");
        textos.Add("ARGHHH  A MORTE É UM DIA QUE VALE A PENA VIVER!!");

        // Faces line up with textos by position: the first five lines get concepts[1] and the last
        // three get concepts[0].
        List<Sprite> faces = new List<Sprite>();
        faces.Add(GameBoard.instancia.concepts[1]);
        faces.Add(GameBoard.instancia.concepts[1]);
        faces.Add(GameBoard.instancia.concepts[1]);
        faces.Add(GameBoard.instancia.concepts[1]);
        faces.Add(GameBoard.instancia.concepts[1]);

        faces.Add(GameBoard.instancia.concepts[0]);
        faces.Add(GameBoard.instancia.concepts[0]);
        faces.Add(GameBoard.instancia.concepts[0]);

        // The coroutine runs on this component, so it stops if this GameObject is deactivated or
        // destroyed.
        StartCoroutine(TextController.instancia.Escrever(faces, textos));
    }
}
