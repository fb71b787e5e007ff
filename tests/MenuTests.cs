using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void M1_menu_plays_its_music_once_and_a_name_that_is_no_scene_keeps_the_menu()
    {
        Play.Load("Menu");
        Host.Run(1);
        GameObject menu = GameObject.Find("Menu");
        MenuSystem system = menu.GetComponent<MenuSystem>();
        Assert.Equal(1, menu.GetComponent<AudioSource>().Played(system.music));

        system.SetScene("Nowhere");
        Host.Run(1);
        Assert.Equal("Menu", SceneManager.loaded);
        Assert.True(GameObject.Find("Menu") != null);
    }
}
