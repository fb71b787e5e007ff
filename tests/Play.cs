using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads one of the example's scenes with the input released and the dice seeded.</summary>
static class Play
{
    public static void Load(string scene, int seed = 1)
    {
        // The weather is static, as in the game: a fresh start of the game clears it.
        Tempo.vento = Vector3.zero;
        Tempo.intensidade = Tempo.VENTO_FRACO;
        Tempo.estaChovendo = Tempo.estaNevoando = false;
        Tempo.controle = 0;
        Program.RegisterScenes();
        Input.Reset();
        Random.InitState(seed);
        SceneManager.LoadScene(scene);
    }
}
