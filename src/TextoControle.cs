/*
 * Logs one debug message on Awake; Start and Update do nothing.
 */
using UnityEngine;

public class TextoControle : MonoBehaviour {

	private void Awake ()
    {
        Debug.Log("Me mata");
	}
	
	void Start () {
        
	}

    private void Update()
    {
    }
}
