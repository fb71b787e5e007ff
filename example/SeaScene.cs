// The sea scene, as its Unity scene would hold it: the player's ship and its world (jobs N1-N12).
using UnityEngine;

public static class SeaScene
{
    public const string Name = "Sea";

    public static void Build()
    {
        var camera = new GameObject("Main Camera");
        SeaEnemies.Build(camera);
    }
}
