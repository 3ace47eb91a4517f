/*
 * Starts the example at the main menu and checks loading the level, returning to the menu, the
 * resolution buttons and quitting through the console. The timings rest on a loading wait of 20
 * frames. The Scene_Management instance taken before a load must still be the one in _instance
 * after it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Menu_tests
{
    [Fact]
    public void play_hides_the_menu_and_the_level_shows_only_after_the_loading_wait()
    {
        Game_host.start();
        Scene_Management first = Scene_Management._instance;
        GameObject menu_camera = Camera.main.gameObject;
        Play.type("click play");
        Assert.False(Scenes.main_menu.canvas.activeSelf);
        Assert.False(menu_camera.activeSelf);
        Assert.True(Game_host.loading_camera().activeSelf);
        // time_dead 100 / speed_time_dead 5 = 20 frames, the click's own included.
        Play.type("wait 18");
        Assert.Equal("Main menu", SceneManager.GetActiveScene().name);
        Play.type("wait 1");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Assert.Same(first, Scene_Management._instance);
        Play.type("wait 1");
        Assert.False(Game_host.loading_camera().activeSelf);
    }

    [Fact]
    public void finish_is_refused_while_hidden_then_returns_to_the_menu_whose_new_scene_manager_goes()
    {
        Play.level();
        Scene_Management first = Scene_Management._instance;
        // When a command is refused, run returns a message instead of null, so Play.type cannot be
        // used here.
        Assert.Equal("the finish button is not shown", Game_host.run("click finish"));
        Scenes.level_controller.noisy_percentage = 100.0f;
        Play.type("wait 1", "click finish", "wait 18");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Play.type("wait 1");
        Assert.Equal("Main menu", SceneManager.GetActiveScene().name);
        // The menu scene's own Scene_Management is destroyed, and the first one stays as
        // _instance.
        Assert.True(Scenes.scene_management == null);
        Assert.Same(first, Scene_Management._instance);
        Assert.True(Scenes.main_menu.canvas.activeSelf);
    }

    [Fact]
    public void a_resolution_rescales_the_title_in_proportion_and_a_wrong_index_changes_nothing()
    {
        Game_host.start();
        Transform title = Scenes.scaled[0].transform;
        // At 1920x1080 both sides grow by 1.5, so the title's scale of 4 by 1 and position of 1, 2
        // become 6 by 1.5 and 1.5, 3.
        Play.type("click resolution 1");
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        Assert.Equal((6.0f, 1.5f, 1.5f, 3.0f), (title.localScale.x, title.localScale.y, title.localPosition.x, title.localPosition.y));
        Play.type("click resolution 0");
        Assert.Equal((4.0f, 1.0f, 1.0f, 2.0f), (title.localScale.x, title.localScale.y, title.localPosition.x, title.localPosition.y));
        // Index 3 leaves the screen at 1280x720. A frameCount of 4 shows that the count restarted
        // at start and that each of the four commands ran one frame, the refused click included.
        Play.type("click resolution 3", "wait 1");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.Equal(4, Time.frameCount);
    }

    // 1920x1080 changes both sides; 1280x1024 only the height.
    [Theory]
    [InlineData(1, 1.5f, 1.5f)]
    [InlineData(2, 1.0f, 1024.0f / 720.0f)]
    public void the_hud_rescales_and_the_camera_size_follows_the_height(int index, float x, float y)
    {
        Game_host.start();
        Play.type("click resolution " + index, "click play", "wait 20");
        // For index 2 the height ratio is 1024/720, about 1.42, so the camera size is about 7.11.
        Assert.Equal(5.0f * y, Scenes.level_camera.orthographicSize, 3);
        Assert.Equal(x, Scenes.hud.transform.localScale.x, 3);
        Assert.Equal(y, Scenes.hud.transform.localScale.y, 3);
    }

    [Fact]
    public void escape_quits_and_the_example_ends()
    {
        TextReader keyboard = Console.In;
        TextWriter screen = Console.Out;
        StringWriter shown = new StringWriter();
        // The third command is never echoed because Main stops reading once Escape has quit.
        Console.SetIn(new StringReader("wait 1\npress Escape\nwait 1\n"));
        Console.SetOut(shown);
        try
        {
            Program.Main();
        }
        finally
        {
            Console.SetIn(keyboard);
            Console.SetOut(screen);
        }
        Assert.True(Application.QuitCalled);
        // The output ends with a line break, so the last element of the split is empty and the
        // quit message is second from the end.
        string[] lines = shown.ToString().Split(Environment.NewLine);
        Assert.Equal(new[] { "> wait 1", "> press Escape" }, Array.FindAll(lines, line => line.StartsWith("> ")));
        Assert.Equal("Application.Quit called: the game closes", lines[^2]);
    }
}
