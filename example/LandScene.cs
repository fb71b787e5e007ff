// The land scene, as its Unity scene would hold it: the hero, skeletons and cacti (jobs H1-H11).
using UnityEngine;

public static class LandScene
{
    public const string Name = "Land";

    public static void Build()
    {
    }
}
