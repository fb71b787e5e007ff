using UnityEngine;
using UnityEngine.SceneManagement;

//da um play na música
public class MenuSystem : MonoBehaviour {

    public AudioClip music;

	// Use this for initialization
	void Start () {
        // Plays the clip once at volume scale 2, so it does not loop.
        GetComponent<AudioSource>().PlayOneShot(music, 2f);
	}

    //muda a cena, para caso de play, quit e tutorial no menu
    public void SetScene(string nome)
    {
        // nome must match a scene name in the build settings.
        Application.LoadLevel(nome);
    }
}
