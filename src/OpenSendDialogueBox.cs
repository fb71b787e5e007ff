/*
 * Toggles a dialogue box when the player presses Interact while standing in this trigger, and
 * writes textToSend into the text field on each press. inside is set on every physics step the
 * player overlaps and cleared when the player leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenSendDialogueBox : MonoBehaviour
{
    private bool inside;
    public Text text;
    public GameObject dialogueBox;
    public string textToSend;

    void Start()
    {
        inside = false;
    }

    void Update()
    {
       if(Input.GetButtonDown("Interact") && inside)
       {
            FlipBoolDialogue();
            // The text is written both when the box opens and when it closes.
            text.text = textToSend;
       }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            inside = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            inside = false;
        }
    }

    void FlipBoolDialogue()
    {
        if(dialogueBox.activeSelf == false)
        {
            Debug.Log("true");
            dialogueBox.SetActive(true);
        }
        else
        {
            Debug.Log("false");
            dialogueBox.SetActive(false);
        }
    }
}
