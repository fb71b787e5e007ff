/*
 * Maps a weapon index to its HUD icon: 0 to 3 pick icone0 to icone3, and any other value falls
 * back to icone1.
 */
using UnityEngine;

public class PlayerHud : MonoBehaviour
{
    public Sprite icone0;
    public Sprite icone1;
    public Sprite icone2;
    public Sprite icone3;

    public Sprite RetornarIcone(int escolhido)
    {
        switch(escolhido)
        {
            case 0:
            return icone0;

            case 1:
            return icone1;

            case 2:
            return icone2;

            case 3:
            return icone3;

            default:
            return icone1;
        }
    }
}
