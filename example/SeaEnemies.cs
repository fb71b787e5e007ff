// The sea scene's enemy ships and sea creatures (jobs N13-N15), built into the sea scene by SeaScene.
using UnityEngine;

public static class SeaEnemies
{
    public static void Build(GameObject camera)
    {
    }
}
