/*
 * Drives the game from text in place of a player's hands and eyes. start resets the engine,
 * registers the scene builders and loads "Main menu". run parses one command into one of three
 * things: a key held for some frames, a wait, or a button handler that runs only while its button
 * is shown. state reads the objects that Scenes kept from the last build and writes a snapshot of
 * several lines. Commands that act end in frames, which sets Input for each frame, calls
 * Engine.Frame and clears the input afterwards; state and the clicks read what the scene builds
 * made, so start must run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: starts the player on "Main menu", turns typed commands into input and frames,
/// and tells what the screen would show.
/// </summary>
public static class Game_host
{
    /// <summary>
    /// One empty key array, used wherever no key is held or pressed.
    /// </summary>
    static readonly KeyCode[] no_keys = new KeyCode[0];

    public static void start()
    {
        // Reset comes first so that objects, coroutines, input, the frame count and a quit from an
        // earlier run are gone before the first scene is built.
        Engine.Reset();
        Scenes.register();
        // Loads only after register has tied the name "Main menu" to its builder.
        SceneManager.LoadScene("Main menu");
    }

    /// <summary>
    /// Runs one command. Returns what is reported instead of running it, or null.
    /// </summary>
    public static string run(string line)
    {
        // Empty entries are dropped, so " press  e " gives the words press and e; command rejoins
        // them with single spaces, so the fixed phrases below match whatever spacing was typed.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = string.Join(' ', words);
        int count;
        // hold needs a whole count above zero: "hold e 0" or "hold e x" matches nothing here and
        // ends in the unknown-command report.
        if (words.Length == 3 && words[0] == "hold" && int.TryParse(words[2], out count) && count > 0)
            return key(words[1], count);
        // press is hold for a single frame.
        if (words.Length == 2 && words[0] == "press")
            return key(words[1], 1);
        // wait steps the given number of frames with no key.
        if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out count) && count > 0)
            return frames(null, count);
        // Each click pairs the check that stands for the button being visible with the handler a
        // real click would call.
        if (command == "click play")
            return click(menu_shown(), "play button",
                () => Scenes.main_menu.load_scene("Level"));
        if (command == "click finish")
            return click(finish_shown(), "finish button",
                () => Scenes.finish.finish_game());
        // The third word may be any int, negative included; it reaches the Scaler handler as
        // typed, and the click counts as shown only while the Scaler object is active in the
        // hierarchy.
        if (words.Length == 3 && words[0] + " " + words[1] == "click resolution" && int.TryParse(words[2], out int index))
            return click(Scenes.scaler != null && Scenes.scaler.gameObject.activeInHierarchy, "resolution menu",
                () => Scenes.scaler.change_screen_size_indexchange(index));
        // Reports the rejoined command, so stray spaces do not appear in it.
        return "unknown command: " + command;
    }

    static string key(string name, int count)
    {
        // Matches the typed name to a KeyCode name regardless of case, so "press e" finds E;
        // Array.Find gives null when nothing matches.
        string known = Array.Find(Enum.GetNames<KeyCode>(), n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        if (known == null)
            return "unknown key: " + name;
        // Parses the name as spelled in the enum, so the case-sensitive Enum.Parse cannot fail.
        return frames(Enum.Parse<KeyCode>(known), count);
    }

    // The key is held for every frame and pressed down on the first, where a letter types itself.
    static string frames(KeyCode? code, int count)
    {
        // A null code, as wait passes, holds nothing.
        KeyCode[] held = code == null ? no_keys : new[] { code.Value };
        // Only a key whose name is one character types text, in lower case: E types "e", while
        // Space types nothing; with no key, code?.ToString().Length is null and the test is false.
        string typed = code?.ToString().Length == 1 ? code.ToString().ToLower() : "";
        // Stops early once the game has called Application.Quit, so no frame runs after the quit.
        for (int i = 0; i < count && !Application.QuitCalled; i++)
        {
            // Example, hold e 3: frame 1 has E held and down with "e" typed; frames 2 and 3 have E
            // held only, nothing down and nothing typed.
            Input.Set(held, i == 0 ? held : no_keys, i == 0 ? typed : "");
            Engine.Frame();
        }
        // Clears all keys so that nothing stays held into the next command.
        Input.Set(no_keys, no_keys, "");
        return null;
    }

    // A button's handler runs as the event system runs it: an exception is printed and the game goes on.
    static string click(bool shown, string what, Action handler)
    {
        // A hidden button runs no handler and steps no frame.
        if (!shown)
            return "the " + what + " is not shown";
        try
        {
            handler();
        }
        catch (Exception e)
        {
            // Only the exception's type and message are printed; the frame below still runs.
            Debug.Log(e.GetType().Name + ": " + e.Message);
        }
        // One frame after the handler, so what it set up for the coming frame has happened before
        // state is printed.
        return frames(null, 1);
    }

    public static string state()
    {
        List<string> lines = new List<string>();
        GameObject loading = loading_camera();
        lines.Add($"frame {Time.frameCount} | scene {SceneManager.GetActiveScene().name} | screen {Screen.width}x{Screen.height}");
        lines.Add($"menu {(menu_shown() ? "shown" : "hidden")}"
            + $" | loading camera {(loading != null && loading.activeInHierarchy ? "on" : "off")}");
        // Scenes.player is set only by the Level build, so the level lines are missing until that
        // scene has been built; the scaled objects below are written in either scene.
        Character player = Scenes.player;
        if (player != null)
        {
            Camera camera = Scenes.level_camera;
            Level_Controller level = Scenes.level_controller;
            // A flipped sprite is written as facing right, an unflipped one as facing left.
            lines.Add($"player x {f(player.transform.localPosition.x)} facing {(player.GetComponent<SpriteRenderer>().flipX ? "right" : "left")}"
                + $" | camera x {f(camera.transform.localPosition.x)} size {f(camera.orthographicSize)}{(camera.gameObject.activeInHierarchy ? "" : " (off)")}");
            lines.Add(Scenes.noise_slider != null ? $"noise {f(Scenes.noise_slider.value)} | calm {f(Scenes.calm_slider.value)}" : "noise and calm bars removed");
            List<string> parts = new List<string>();
            // Instruments are written in the controller's list order; an entry that compares equal
            // to null is written as removed.
            foreach (Instrument played in level.list_instrument)
                parts.Add(played == null ? "removed"
                    : $"{played.name} {f(played.percentage)}%{(played.complete ? " complete" : "")}{(played.active ? " playing" : "")}{(played.push_e.activeSelf ? " [E]" : "")}");
            lines.Add(string.Join(" | ", parts));
            GameObject bar = player.progress_bar_instrument;
            // The next key counts as shown while the next text's alpha is above zero; the progress
            // bar's fill is its x scale, which starts at 0.
            lines.Add($"keys {sprite(Scenes.key_to_press)} next {sprite(Scenes.next_key_to_press)}{(Scenes.next_text.color.a > 0 ? " (next shown)" : "")}"
                + (bar.activeSelf ? $" | progress bar fill {f(bar.GetComponent<Bar_instrument>().fill.localScale.x)}" : " | progress bar hidden"));
            Object_noise_continue tv = Scenes.noise_continue;
            Object_noise_delay washer = Scenes.noise_delay;
            lines.Add(tv == null ? "noise objects removed"
                : $"Television {(tv.are_playing_music ? "sounding" : "silent")}{(tv.push_e.activeSelf ? " [E]" : "")}"
                + $" | Washing machine {(washer.are_playing_music ? "sounding" : washer.active ? "attended" : "silent")}{(washer.push_e.activeSelf ? " [E]" : "")}");
            string view = "";
            // A view is named only once the game is finished and the camera's local x and y equal
            // that view's world x and y exactly; if several match, the last in this array wins.
            foreach ((Transform at, string name) in new[] { (level.position_win, "win"), (level.position_lose_noise, "noise-loss"), (level.position_lose_peace, "calm-loss") })
                if (level.game_finish && camera.transform.localPosition.x == at.position.x && camera.transform.localPosition.y == at.position.y)
                    view = " at the " + name + " view";
            lines.Add((level.game_finish ? "game finished" + view : "game running")
                + $" | finish button {(finish_shown() ? "shown" : "hidden")}"
                + $" | HUD scale {v(Scenes.hud.transform)}");
        }
        // Each Auto_Scaler kept by the last build, skipping any that compare equal to null.
        foreach (Auto_Scaler scaled in Scenes.scaled)
            if (scaled != null)
                lines.Add($"{scaled.gameObject.name} scale {v(scaled.transform)}");
        return string.Join(Environment.NewLine, lines);
    }

    // The kept Scene_Management's private serialized field.
    public static GameObject loading_camera() =>
        (GameObject)Scenes.loading_camera_field.GetValue(Scene_Management._instance);

    /// <summary>
    /// A menu or button counts as shown only while it is active in the hierarchy, not merely active
    /// itself.
    /// </summary>
    static bool menu_shown() => Scenes.main_menu != null && Scenes.main_menu.canvas.activeInHierarchy;
    static bool finish_shown() => Scenes.finish != null && Scenes.finish.button.activeInHierarchy;

    /// <summary>
    /// At most two decimals, with a point in every culture: 2 gives "2", 0.1 gives "0.1", 3.14159
    /// gives "3.14".
    /// </summary>
    static string f(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
    static string v(Transform t) => $"({f(t.localScale.x)}, {f(t.localScale.y)}) at ({f(t.localPosition.x)}, {f(t.localPosition.y)})";
    /// <summary>
    /// A renderer with no sprite is written as "-".
    /// </summary>
    static string sprite(SpriteRenderer renderer) => renderer.sprite == null ? "-" : renderer.sprite.name;
}
