using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IlhaSystem : MonoBehaviour {

    public string nome;                                         // nome da ilha
    /// <summary>
    /// Set on the first entry and cleared 20 seconds later, so the welcome repeats at most once per
    /// 20 seconds.
    /// </summary>
    private bool jaCollidi = false;                             // só mostra o letreiro a primeira vez

    public const string ILHA_TAG = "Ilha";
	
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!jaCollidi && collision.tag == PlayerSystem.TAG_PLAYER)
        {
            // If the text box is already typing, Escrever returns and this welcome is lost, even
            // though jaCollidi is still set.
            StartCoroutine(TextController.instancia.Escrever(null, "Bem vindo a "+nome)); //avisa qual a ilha
            jaCollidi = true;
            StartCoroutine(VoltarColisao());
        }
    }

    private IEnumerator VoltarColisao()
    {
        yield return new WaitForSeconds(20f);               // espera 20 segundos pra colidir de novo
        jaCollidi = false;
    }

}
