using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example as a person would, with the commands typed into it.
/// </summary>
static class Play
{
    public static void type(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Null(Game_host.run(command));
    }

    // The Level scene after its first frame, with both noise objects kept silent.
    public static void level()
    {
        Game_host.start();
        type("click play", "wait 20");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Scenes.noise_continue.rest_next_time = 100000;
        Scenes.noise_delay.rest_next_time = 100000;
    }

    public static float x(Component c) => c.transform.localPosition.x;

    public static void put(Component c, float x) =>
        c.transform.localPosition = new Vector3(x, c.transform.localPosition.y, c.transform.localPosition.z);
}
