/*
 * Plays the Level scene through typed commands and checks camera panning, instruments, the two
 * noise objects, the sliders and the ending against worked frame counts. Each test starts from
 * Play.level, so both noise objects begin silent. A frame lasts 0.02 seconds and the player walks
 * 0.1 a frame, so fifty frames of A take the player from 0 to -5.
 */
using UnityEngine;
using Xunit;

public class Level_tests
{
    /// <summary>
    /// Both properties are read again on each use, so every test sees the controller and first
    /// instrument of the scene its own Play.level built.
    /// </summary>
    static Level_Controller level => Scenes.level_controller;
    static Instrument piano => level.list_instrument[0];

    [Fact]
    public void the_camera_pans_while_the_player_is_in_an_edge_zone_but_not_in_a_blocking_zone()
    {
        Play.level();
        // At 0.1 a frame the player reaches x 6 with the camera still and x 8 with it panning, so
        // the right edge zone starts between the two; 160 frames left then take the player to
        // about -8 and the camera below zero.
        Play.type("hold D 60");
        Assert.Equal(0.0f, Play.x(Scenes.level_camera), 3);
        Play.type("hold D 20");
        Assert.True(Play.x(Scenes.level_camera) > 0.0f);
        Play.type("hold A 160");
        Assert.True(Play.x(Scenes.level_camera) < 0.0f);

        // In the right edge zone and the right blocking zone at once.
        Play.put(Scenes.level_camera, 8.0f);
        Play.put(Scenes.player, 15.7f);
        Play.type("wait 5");
        Assert.Equal(8.0f, Play.x(Scenes.level_camera), 3);
        // Four steps left leave the player near 15.3, out of the blocking zone but still in the
        // edge zone, so the camera pans right again.
        Play.type("hold A 4");
        Assert.True(Play.x(Scenes.level_camera) > 8.0f);
    }

    [Fact]
    public void e_near_an_instrument_plays_it_and_only_the_shown_key_raises_it()
    {
        Play.level();
        Play.type("hold A 50", "press E");
        Assert.True(piano.active);
        Assert.False(piano.push_e.activeSelf);
        Assert.False(piano.bar_instrument.activeSelf);
        Assert.Same(piano, Scenes.player.progress_bar_instrument.GetComponent<Bar_instrument>().instrument);
        Assert.True(Scenes.player.progress_bar_instrument.activeSelf);
        Assert.Equal(1.0f, Scenes.next_text.color.a);
        // While an instrument plays the player is held: five frames of D leave x at -5.
        Play.type("hold D 5");
        Assert.Equal(-5.0f, Play.x(Scenes.player), 3);

        // The wrong key is any of j, k and l but the shown one: with k shown, "jkl" becomes "jl"
        // and j is pressed. The sprite names are used directly as key names.
        string shown = Scenes.key_to_press.sprite.name, next = Scenes.next_key_to_press.sprite.name;
        Play.type("press " + "jkl".Replace(shown, "").Substring(0, 1));
        Assert.Equal(0.0f, piano.percentage);
        Assert.Equal(0.0f, level.noisy_percentage);
        Assert.Equal(shown, Scenes.key_to_press.sprite.name);

        // A right key adds 10 percent and moves the next key up. Noise gains 2 and loses one
        // frame's 0.02 decay, and duration_noise starts at 1 and loses the same 0.02.
        Play.type("press " + shown);
        Assert.Equal(10.0f, piano.percentage, 3);
        Assert.Equal(next, Scenes.key_to_press.sprite.name);
        Assert.Contains("correct", Scenes.correct_effect.Triggers);
        Assert.Equal(2.0f - 0.02f, level.noisy_percentage, 3);
        Assert.Equal(1.0f - 0.02f, level.duration_noise, 3);
        AudioSource sound = piano.GetComponent<AudioSource>();
        // The sound still plays 46 frames after the press and has stopped by 56, close to one
        // second at 50 frames a second.
        Play.type("wait 45");
        Assert.True(sound.isPlaying);
        Play.type("wait 10");
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void e_again_stops_playing_and_an_unplayed_instrument_decays_to_zero()
    {
        Play.level();
        Play.type("hold A 50", "press E", "press E");
        Assert.False(piano.active);
        Assert.Null(Scenes.key_to_press.sprite);
        Assert.Null(Scenes.next_key_to_press.sprite);
        Assert.Equal(0.0f, Scenes.next_text.color.a);
        Assert.True(piano.bar_instrument.activeSelf);
        Assert.False(Scenes.player.progress_bar_instrument.activeSelf);
        Assert.True(piano.push_e.activeSelf);
        Play.type("hold D 5");
        // Once released the player walks again: five frames from -5 reach -4.5.
        Assert.Equal(-4.5f, Play.x(Scenes.player), 3);

        // An unplayed instrument loses 0.05 a frame, so 30 falls to 29.5 in ten frames, and 0.02
        // stops at 0 instead of going on to -0.03.
        piano.percentage = 30.0f;
        Play.type("wait 10");
        Assert.Equal(29.5f, piano.percentage, 3);
        piano.percentage = 0.02f;
        Play.type("wait 1");
        Assert.Equal(0.0f, piano.percentage);
    }

    [Fact]
    public void e_does_nothing_away_from_instruments_and_a_complete_one_stays_as_it_is()
    {
        Play.level();
        Play.type("press E", "hold A 50");
        Assert.False(piano.active);
        Assert.Equal(-5.0f, Play.x(Scenes.player), 3);

        Play.type("press E");
        // From 95, one right key gives 105, so the value is not capped at 100. The piano becomes
        // complete, stops playing, and later E presses and decay leave it as it is.
        piano.percentage = 95.0f;
        Play.type("press " + Scenes.key_to_press.sprite.name, "wait 1");
        Assert.True(piano.complete);
        Assert.False(piano.active);
        Assert.False(piano.push_e.activeSelf);
        Assert.False(Scenes.player.progress_bar_instrument.activeSelf);
        Play.type("press E", "wait 10");
        Assert.False(piano.active);
        Assert.Equal(105.0f, piano.percentage, 3);
        Play.type("hold D 5");
        Assert.Equal(-4.5f, Play.x(Scenes.player), 3);
    }

    [Fact]
    public void a_continuous_noise_sounds_after_its_delay_until_e_silences_it()
    {
        Play.level();
        Object_noise_continue tv = Scenes.noise_continue;
        // The countdown falls by one a frame here: the TV is silent after two frames and sounds on
        // the third.
        tv.rest_next_time = 3.0f;
        Play.type("wait 2");
        Assert.False(tv.are_playing_music);
        Play.type("wait 1");
        Assert.True(tv.are_playing_music);
        Assert.True(tv.alert.activeSelf);
        Assert.True(tv.GetComponent<AudioSource>().isPlaying);
        // Noise rises by the TV's 0.1 less the 0.02 decay each frame, which is 0.8 over ten
        // frames.
        float noise = level.noisy_percentage;
        Play.type("wait 10");
        Assert.Equal(noise + 10 * (0.1f - 0.02f), level.noisy_percentage, 3);

        // At x 12 E silences the TV, which then draws its next rest between 300 and 600.
        Play.put(Scenes.player, 12.0f);
        Play.type("wait 1", "press E");
        Assert.False(tv.are_playing_music);
        Assert.False(tv.alert.activeSelf);
        Assert.False(tv.GetComponent<AudioSource>().isPlaying);
        Assert.InRange(tv.rest_next_time, 300.0f, 600.0f);
    }

    [Fact]
    public void e_attends_a_sounding_delayed_noise_and_holds_the_player_for_its_rest_time()
    {
        Play.level();
        Object_noise_delay washer = Scenes.noise_delay;
        Play.put(Scenes.player, -12.0f);
        Play.type("wait 1", "press E");
        Assert.False(washer.active);

        washer.rest_next_time = 1.0f;
        Play.type("wait 1");
        Assert.True(washer.are_playing_music);
        Assert.True(washer.alert.activeSelf);
        Assert.True(washer.push_e.activeSelf);
        // The washer adds 0.05 a frame, so ten frames give ten times 0.03, which is 0.3.
        float noise = level.noisy_percentage;
        Play.type("wait 10");
        Assert.Equal(noise + 10 * (0.05f - 0.02f), level.noisy_percentage, 3);

        Play.type("press E");
        Assert.True(washer.active);
        Assert.False(washer.are_playing_music);
        Assert.False(washer.GetComponent<AudioSource>().isPlaying);
        Assert.False(washer.alert.activeSelf);
        Assert.InRange(washer.rest_time, 60.0f, 120.0f);
        // Cut to 3, the rest frees the player on its third frame and draws the next rest time.
        washer.rest_time = 3.0f;
        Play.type("hold D 2");
        Assert.Equal(-12.0f, Play.x(Scenes.player), 3);
        Play.type("wait 1");
        Assert.False(washer.active);
        Assert.InRange(washer.rest_next_time, 300.0f, 600.0f);
        Play.type("hold D 5");
        Assert.Equal(-11.5f, Play.x(Scenes.player), 3);
    }

    [Fact]
    public void the_sliders_show_noise_and_calm()
    {
        Play.level();
        level.noisy_percentage = 40.0f;
        level.peace_percentage = 70.0f;
        Play.type("wait 1");
        Assert.Equal(40.0f, Scenes.noise_slider.value);
        Assert.Equal(70.0f, Scenes.calm_slider.value);
    }

    // Noise is checked before calm, and both before the instruments.
    [Theory]
    [InlineData(50.0f, 50.0f, "win")]
    [InlineData(100.0f, 0.0f, "noise")]
    [InlineData(50.0f, 0.0f, "calm")]
    public void the_level_ends_at_the_view_of_its_outcome(float noise, float calm, string outcome)
    {
        Play.level();
        // With every instrument full, only the two meters decide the outcome; two frames let the
        // ending run.
        foreach (Instrument played in level.list_instrument)
            played.percentage = 100.0f;
        level.noisy_percentage = noise;
        level.peace_percentage = calm;
        Play.type("wait 2");
        Transform view = outcome == "win" ? level.position_win : outcome == "noise" ? level.position_lose_noise : level.position_lose_peace;
        Assert.True(level.game_finish);
        Assert.Equal(view.position.x, Scenes.level_camera.transform.localPosition.x);
        Assert.Equal(view.position.y, Scenes.level_camera.transform.localPosition.y);
        Assert.True(Scenes.finish.button.activeSelf);
        // These checks use == because a destroyed object is still a live reference. Only Object's
        // operator counts it as null.
        Assert.True(Scenes.noise_slider == null && Scenes.calm_slider == null);
        Assert.True(Scenes.noise_icon == null && Scenes.calm_icon == null);
        Assert.True(piano == null && Scenes.noise_continue == null && Scenes.noise_delay == null);
    }
}
