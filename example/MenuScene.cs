// The menu scene, as its Unity scene would hold it: MenuSystem with its music and a button a game scene.
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    public const string Name = "Menu";

    public static void Build()
    {
        var menu = new GameObject("Menu");
        menu.AddComponent<AudioSource>();
        var system = menu.AddComponent<MenuSystem>();
        system.music = new AudioClip("musica do menu");
        foreach (string scene in new[] { SeaScene.Name, LandScene.Name })
        {
            var button = new GameObject(scene);
            button.AddComponent<Text>().text = scene;
            button.AddComponent<Button>().onClick.AddListener(() => system.SetScene(scene));
        }
    }
}
