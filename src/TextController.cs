using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// escreve descricoes na tela, deve ser colocado em um canvas
public class TextController : MonoBehaviour {

    /// <summary>
    /// Only the first instance to wake up registers itself here; any later TextController leaves
    /// this pointing at the first one.
    /// </summary>
    public static TextController instancia = null;

    public GameObject letreiro;                         // animação de aparecer/sumir letreiro
    public Text texto;                                  // texto do dialogo
    public Image imagem;                                // imagem exibida no dialogo
    private bool possoEscrever = true;                  // Impede do objeto tentar ler duas coisas ao mesmo tempo

    private void Awake ()
    {
        if (instancia == null)
        {
            instancia = this;
        }
        // The sign starts hidden and is shown only while Escrever is typing.
        letreiro.SetActive(false);
	}
	
	private void Update ()
    {
        if (Input.GetButtonDown("Jump"))
        {
            StartCoroutine(Escrever(null,"vai se fuder"));
        }
	}

    public void verificar ()
    {
        if (instancia == null)
        {
            instancia = this;
        }
        // Turns off this component's Update, so the Jump key no longer starts a test message.
        enabled = false;

    }

    // descreve uma imagem pra cima de uma frase
    public IEnumerator Escrever(Sprite img, string frase)
    {
        // checa se está quieto
        if (possoEscrever)
        {
            letreiro.SetActive(true);                                   // reaproveitamento da animação de aparecer/sumir
            // Hide any picture left from the last message, so a null img shows text only.
            imagem.gameObject.SetActive(false);
            possoEscrever = false;

            if (img!=null)
            {
                imagem.sprite = img;                                   // adiciona e imagem
                imagem.gameObject.SetActive(true);
            }

            texto.text = "";                                       // limpar o campo de texto

            foreach (char c in frase.ToCharArray())                  // escrever a frase com efeito
            {
                texto.text += c;                                     // adiciona uma letra por vez
                // One letter every 0.1 seconds: a 20-letter sentence takes 2 seconds, plus the 1
                // second pause below.
                yield return new WaitForSeconds(0.1f);               // espera um pouco entre as letras
            }
            yield return new WaitForSeconds(1f);                        // tempo sem falar nada (delay final)

            letreiro.SetActive(false);                                  // termina animação
            imagem.gameObject.SetActive(false);
            possoEscrever = true;                                       // avisa que agora que terminou
        }
    }

    // escrever mais de uma frase
    public IEnumerator Escrever(List<Sprite> img, List<string> frase)
    {
        if (possoEscrever)
        {
            texto.text = "";
            letreiro.SetActive(true);
            possoEscrever = false;

            for (int i = 0; i < frase.Count; i++)
            {
                if (img[i]!=null)
                {
                    // The other version hides the picture's GameObject, so show it again too.
                    imagem.enabled = true;
                    imagem.gameObject.SetActive(true);
                    imagem.sprite = img[i];
                }
                foreach (char c in frase[i].ToCharArray())
                {
                    texto.text += c;
                    yield return new WaitForSeconds(0.1f);
                }
                yield return new WaitForSeconds(1f);
                texto.text = "";
                // Clear the text and picture between sentences so the next one starts fresh.
                imagem.enabled = false;
            }

            yield return new WaitForSeconds(1f);
            letreiro.SetActive(false);
            imagem.enabled = false;
            possoEscrever = true;
        }
    }

}
