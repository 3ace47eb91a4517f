/*
 * Builds the two scenes from code. register ties each scene name to a build method, and each build
 * makes GameObjects through make and small helpers, adds components and fills their inspector
 * fields. It also sets the private loading_camera field by reflection. The static fields keep what
 * the last build made, for Game_host to read and click; each build writes only its own scene's
 * fields, so the Level fields keep their values from an earlier Level build while the menu is
 * loaded. scaled is cleared at the start of both builds and then holds the current scene's
 * Auto_Scalers.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes the scripts expect, as the engine's loader would from the scene files:
/// objects, components, tags and inspector values, with blank sprites for the art. The fields hold
/// what the last build made, for the host to read and click.
/// </summary>
public static class Scenes
{
    // Main menu
    public static Main_menu main_menu;
    public static Scene_Management scene_management;
    public static Scaler scaler;
    // A private serialized field, set as the loader sets it.
    public static readonly FieldInfo loading_camera_field =
        typeof(Scene_Management).GetField("loading_camera", BindingFlags.Instance | BindingFlags.NonPublic);
    public static List<Auto_Scaler> scaled = new List<Auto_Scaler>();

    // Level
    public static Camera level_camera;
    /// <summary>
    /// Trigger boxes that ride on the level camera, one at each side.
    /// </summary>
    public static Moving_Camera left_edge, right_edge;
    public static Character player;
    public static Level_Controller level_controller;
    public static Object_noise_continue noise_continue;
    public static Object_noise_delay noise_delay;
    public static Slider noise_slider, calm_slider;
    public static Icon noise_icon, calm_icon;
    public static SpriteRenderer key_to_press, next_key_to_press, next_text;
    public static Animator correct_effect;
    public static Auto_scaler_camera hud;
    public static Button_finish_game finish;

    public static void register()
    {
        // The names must match those loaded elsewhere: "Main menu" in Game_host.start and "Level"
        // from the play button.
        SceneManager.Register("Main menu", build_main_menu);
        SceneManager.Register("Level", build_level);
    }

    static void build_main_menu()
    {
        scaled.Clear();
        // Tagged MainCamera so that Camera.main finds it.
        make("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>();

        GameObject management = make("Scene management");
        scene_management = management.AddComponent<Scene_Management>();
        scene_management.time_dead = 100;
        scene_management.speed_time_dead = 5;
        GameObject loading = make("Loading camera", management.transform);
        loading.AddComponent<Camera>();
        // The loading camera is a child of the management object and starts inactive; Game_host
        // reports it on only while it is active in the hierarchy.
        loading.SetActive(false);
        // The field is private, so it is set through the FieldInfo above; if Scene_Management had
        // no such instance field, GetField would give null and this call would throw a
        // NullReferenceException.
        loading_camera_field.SetValue(scene_management, loading);

        GameObject canvas = make("Canvas");
        main_menu = canvas.AddComponent<Main_menu>();
        main_menu.canvas = canvas;
        scaler = make("Resolution menu", canvas.transform).AddComponent<Scaler>();
        // The two lists have three entries each; read side by side they give 1280x720, 1920x1080
        // and 1280x1024.
        scaler.list_with = new List<int> { 1280, 1920, 1280 };
        scaler.list_heigh = new List<int> { 720, 1080, 1024 };

        // A Title at (1, 2) scaled to 4 by 1, listed for state to print.
        scaled.Add(scaled_object("Title", 1, 2, 4, 1));
        make("Exit").AddComponent<Exit>();
    }

    static void build_level()
    {
        scaled.Clear();
        GameObject camera = make("Main Camera", null, 0, 0, "MainCamera");
        // The camera sits at z -10; the overlap test uses only x and y, so its z does not matter
        // there.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        level_camera = camera.AddComponent<Camera>();
        level_camera.orthographicSize = 5;
        // The edges are children of the camera at local x -8 and 8, so their world x follows the
        // camera: with the camera at x 3, the right edge is at 11.
        left_edge = camera_edge("Left edge", camera.transform, -8, true);
        right_edge = camera_edge("Right edge", camera.transform, 8, false);
        // End zones at world x -17.5 and 17.5, each tied to one edge. The right edge (1.5 wide)
        // and the right end (3 wide) overlap while |camera x + 8 - 17.5| * 2 < 4.5, that is, while
        // the camera x lies between 7.25 and 11.75.
        camera_block("Left end", -17.5f, left_edge);
        camera_block("Right end", 17.5f, right_edge);

        // The player stands at (0, -3), the same height as the instruments and the noise objects,
        // and is tagged Player.
        GameObject player_object = make("Player", null, 0, -3, "Player");
        player_object.AddComponent<SpriteRenderer>();
        player_object.AddComponent<Animator>();
        // A solid 1 by 2 box: against the solid walls it gets collision messages, against the
        // trigger boxes trigger messages.
        box(player_object, 1, 2, false);
        player = player_object.AddComponent<Character>();
        player.speed_move = 0.1f;
        // The player's own progress bar has no instrument.
        player.progress_bar_instrument = bar("Progress bar", player_object.transform, null).gameObject;

        // Solid walls at x -20 and 20, 1 wide; the player touches the right one while |player x -
        // 20| < 1.
        wall("Left wall", -20, true);
        wall("Right wall", 20, false);
        // Piano to the left of the start and Guitar to the right; each key string becomes its keys
        // in order.
        Instrument piano = instrument("Piano", -6, "jkl", "play_piano");
        Instrument guitar = instrument("Guitar", 6, "uio", "play_guitar");

        // Television at x 12 and Washing machine at x -12, each with a hidden push-E prompt and a
        // hidden alert above it.
        GameObject tv = noise_object("Television", 12);
        noise_continue = tv.AddComponent<Object_noise_continue>();
        noise_continue.min_next_play = 300;
        noise_continue.max_next_play = 600;
        noise_continue.speed_reduce_next_time = 1;
        noise_continue.volumen_noise = 0.1f;
        noise_continue.push_e = child_hidden("Television push E", tv);
        noise_continue.alert = child_hidden("Television alert", tv);

        GameObject washer = noise_object("Washing machine", -12);
        // Only the washing machine gets an Animator.
        washer.AddComponent<Animator>();
        noise_delay = washer.AddComponent<Object_noise_delay>();
        noise_delay.min_time_object = 60;
        noise_delay.max_time_object = 120;
        noise_delay.speed_reduce_time = 1;
        noise_delay.min_next_object = 300;
        noise_delay.max_next_object = 600;
        noise_delay.speed_reduce_next_time = 1;
        noise_delay.volumen_noise = 0.05f;
        noise_delay.name_animation_character = "attend_washing_machine";
        noise_delay.push_e = child_hidden("Washing machine push E", washer);
        noise_delay.alert = child_hidden("Washing machine alert", washer);

        // Tagged Level_Controller; its list order is the order in which state prints the
        // instruments.
        level_controller = make("Level controller", null, 0, 0, "Level_Controller").AddComponent<Level_Controller>();
        level_controller.list_instrument = new List<Instrument> { piano, guitar };
        // End views at x 0, 40 and 80, all at y 30.
        level_controller.position_win = make("Win view", null, 0, 30).transform;
        level_controller.position_lose_noise = make("Noise loss view", null, 40, 30).transform;
        level_controller.position_lose_peace = make("Calm loss view", null, 80, 30).transform;
        level_controller.noisy_percentage = 0;
        level_controller.peace_percentage = 50;
        level_controller.speed_peace_decrease = 0.02f;
        level_controller.speed_peace_increase = 0.1f;
        level_controller.speed_noise_decrease = 0.02f;
        level_controller.speed_duration_sound_decrease = 0.02f;
        // Moves each view to z -10, the camera's z.
        foreach (Transform view in new[] { level_controller.position_win, level_controller.position_lose_noise, level_controller.position_lose_peace })
            view.localPosition += new Vector3(0, 0, -10);

        GameObject hud_object = make("HUD");
        hud = hud_object.AddComponent<Auto_scaler_camera>();
        // The HUD is tied to the level camera.
        hud.this_camera = level_camera;
        // Noise bar at (-5, 4) and calm bar at (5, 4), told apart by the get_noise_info flag.
        noise_slider = info_bar("Noise bar", hud_object.transform, true);
        calm_slider = info_bar("Calm bar", hud_object.transform, false);
        noise_icon = make("Noise icon", hud_object.transform, -7, 4).AddComponent<Icon>();
        calm_icon = make("Calm icon", hud_object.transform, 7, 4).AddComponent<Icon>();
        // Key prompts under the HUD at (-1, -4) and (1, -4); the correct effect sits on the same
        // spot as the key to press.
        key_to_press = make("Key to press", hud_object.transform, -1, -4, "Key_to_press").AddComponent<SpriteRenderer>();
        next_key_to_press = make("Next key to press", hud_object.transform, 1, -4, "Next_key_to_press").AddComponent<SpriteRenderer>();
        next_text = make("Next text", hud_object.transform, 1, -3, "Next_text").AddComponent<SpriteRenderer>();
        correct_effect = make("Correct effect", hud_object.transform, -1, -4, "Correct_effect").AddComponent<Animator>();

        // The finish object stands at (0, 30), the win view's x and y; its button starts hidden
        // 1.5 above it, so finish_shown is false until something activates it.
        GameObject finish_object = make("Finish", null, 0, 30, "Button_Finish");
        finish = finish_object.AddComponent<Button_finish_game>();
        finish.button = child_hidden("Finish button", finish_object);

        // A Background scaled 40 by 10 at the origin; each scene also gets an Exit object.
        scaled.Add(scaled_object("Background", 0, 0, 40, 10));
        make("Exit").AddComponent<Exit>();
    }

    static GameObject make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        // Every object gets a tag; Untagged is the default.
        GameObject made = new GameObject(name) { tag = tag };
        // Passing false keeps the given local values rather than working out a world position; a
        // null parent leaves the object at the root.
        made.transform.SetParent(parent, false);
        // z is always 0 here; callers that need another z change it afterwards.
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static GameObject child_hidden(string name, GameObject parent)
    {
        // Hidden children sit 1.5 above their parent and start inactive, so they and their
        // children get no frame messages until shown.
        GameObject made = make(name, parent.transform, 0, 1.5f);
        made.SetActive(false);
        return made;
    }

    static void box(GameObject target, float width, float height, bool trigger)
    {
        BoxCollider2D collider = target.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
    }

    /// <summary>
    /// A sprite that carries only a name, which state prints for the key sprites.
    /// </summary>
    static Sprite blank(string name) => new Sprite { name = name };

    static Moving_Camera camera_edge(string name, Transform camera, float x, bool to_left)
    {
        GameObject edge = make(name, camera, x, 0);
        // 1.5 wide and 10 high, a trigger.
        box(edge, 1.5f, 10, true);
        Moving_Camera moving = edge.AddComponent<Moving_Camera>();
        moving.to_left = to_left;
        return moving;
    }

    static void camera_block(string name, float x, Moving_Camera to_block)
    {
        GameObject zone = make(name, null, x, 0);
        // 3 wide and a trigger, so meeting an edge box gives trigger messages.
        box(zone, 3, 10, true);
        zone.AddComponent<Blocking_move_camera>().to_block = to_block;
    }

    static void wall(string name, float x, bool to_left)
    {
        GameObject made = make(name, null, x, 0);
        box(made, 1, 10, false);
        made.AddComponent<Wall>().to_left = to_left;
    }

    // A progress bar: a full-width reference and a fill that starts empty.
    static Bar_instrument bar(string name, Transform parent, Instrument instrument)
    {
        // The bar sits 1.5 above its parent; the reference is 2 wide and the fill starts 0 wide,
        // the value state prints.
        GameObject made = make(name, parent, 0, 1.5f);
        Bar_instrument progress = made.AddComponent<Bar_instrument>();
        progress.instrument = instrument;
        progress.reference = make(name + " reference", made.transform).transform;
        progress.reference.localScale = new Vector3(2, 0.2f, 1);
        progress.fill = make(name + " fill", made.transform).transform;
        progress.fill.localScale = new Vector3(0, 0.2f, 1);
        return progress;
    }

    static Instrument instrument(string name, float x, string keys, string animation)
    {
        GameObject made = make(name, null, x, -3);
        // Sprite named after the instrument in lower case, e.g. "piano".
        made.AddComponent<SpriteRenderer>().sprite = blank(name.ToLower());
        made.AddComponent<AudioSource>();
        made.AddComponent<Object_music_player>().subject_to_instrument = true;
        Instrument played = made.AddComponent<Instrument>();
        played.name = name;
        played.speed_increase = 10;
        played.speed_decrease = 0.05f;
        // For "jkl": keys j, k and l, with key sprites named "j", "k" and "l" in the same order.
        played.keys_to_press = new List<char>(keys);
        played.images_key_to_press = new List<Sprite>();
        foreach (char key in keys)
            played.images_key_to_press.Add(blank(key.ToString()));
        played.name_animation_character = animation;
        played.volumen_press = 2;
        played.duration_press = 1;
        // Each instrument's bar points back at it, unlike the player's bar.
        played.bar_instrument = bar(name + " bar", made.transform, played).gameObject;
        played.push_e = child_hidden(name + " push E", made);
        // A 2 by 2 trigger: the player (1 wide) at the same height overlaps the piano at -6 while
        // its x lies between -7.5 and -4.5.
        box(made, 2, 2, true);
        return played;
    }

    static GameObject noise_object(string name, float x)
    {
        GameObject made = make(name, null, x, -3);
        made.AddComponent<AudioSource>();
        // subject_to_instrument is left unset here, while the instruments set it true.
        made.AddComponent<Object_music_player>();
        box(made, 2, 2, true);
        return made;
    }

    static Slider info_bar(string name, Transform hud, bool noise)
    {
        GameObject made = make(name, hud, noise ? -5 : 5, 4);
        Slider slider = made.AddComponent<Slider>();
        made.AddComponent<Bar_info>().get_noise_info = noise;
        return slider;
    }

    static Auto_Scaler scaled_object(string name, float x, float y, float width, float height)
    {
        GameObject made = make(name, null, x, y);
        // Width and height go into the local scale, which state prints.
        made.transform.localScale = new Vector3(width, height, 1);
        return made.AddComponent<Auto_Scaler>();
    }
}
