/*
 * Walks the player with D and A at 0.1 a frame and checks which way it faces and where the right
 * wall stops it.
 */
using UnityEngine;
using Xunit;

public class Walking_tests
{
    [Fact]
    public void d_and_a_walk_the_player_and_a_wall_stops_only_toward_it()
    {
        Play.level();
        Play.type("hold D 10");
        Assert.Equal(1.0f, Play.x(Scenes.player), 3);
        Assert.True(Scenes.player.GetComponent<SpriteRenderer>().flipX);
        Play.type("hold A 20");
        Assert.Equal(-1.0f, Play.x(Scenes.player), 3);
        Assert.False(Scenes.player.GetComponent<SpriteRenderer>().flipX);

        // The right wall's box starts at 19.5 and the player's is 1 wide.
        Play.put(Scenes.player, 18.9f);
        // Ten steps from 18.9 stop at 19.1. Walking back and forward stops there again, while
        // walking left away from it is not blocked.
        Play.type("hold D 10");
        Assert.Equal(19.1f, Play.x(Scenes.player), 3);
        Play.type("hold A 2", "hold D 3");
        Assert.Equal(19.1f, Play.x(Scenes.player), 3);
        Play.type("hold A 5");
        Assert.Equal(18.6f, Play.x(Scenes.player), 3);
    }
}
