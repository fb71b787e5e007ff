using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads one of the example's scenes with the input released and the dice seeded.</summary>
static class Play
{
    public static void Load(string scene, int seed = 1)
    {
        Program.RegisterScenes();
        Input.Reset();
        Random.InitState(seed);
        SceneManager.LoadScene(scene);
    }
}
