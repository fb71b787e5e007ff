/*
 * Loads the Menu scene and checks that its music has played once after 1 s. A name that matches no
 * scene leaves the menu in place, and the Land button's click loads Land, which replaces the menu
 * with the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void M1_menu_plays_its_music_once_a_name_that_is_no_scene_keeps_the_menu_and_a_button_loads_its_scene()
    {
        Play.Load("Menu");
        Host.Run(1);
        GameObject menu = GameObject.Find("Menu");
        MenuSystem system = menu.GetComponent<MenuSystem>();
        Assert.Equal(1, menu.GetComponent<AudioSource>().Played(system.music));

        // Any name that is not a registered scene leaves SceneManager.loaded at "Menu".
        system.SetScene("Nowhere");
        Host.Run(1);
        Assert.Equal("Menu", SceneManager.loaded);
        Assert.True(GameObject.Find("Menu") != null);

        GameObject.Find("Land").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Land", SceneManager.loaded);
        Assert.True(GameObject.Find("Menu") == null);
        Assert.True(GameObject.Find("Player") != null);
    }
}
