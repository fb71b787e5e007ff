using System.Collections.Generic;
using UnityEngine;

//guarda várias informaçãoes do jogo e é usada como instancia de varias outro scripts
public class GameBoard : MonoBehaviour {

    /// <summary>
    /// Set by the first GameBoard to wake up; other scripts reach the shared lists through it.
    /// </summary>
    public static GameBoard instancia = null;

    //tooltips que dizem "Este é o conceito da ciência tal" ou "bli bli bli"
    public List<Sprite> concepts = new List<Sprite>();  
    //3 principais balas de canhão que eu ta colocando, pra podermos adicionar mais facilmente
    public List<GameObject> balas = new List<GameObject>();

	// Use this for initialization
	void Awake () {
        if (instancia == null)
        {
            instancia = this;
        }
	}
}
