// Stand-in for the Unity engine, not Unity itself: input, screen, time, log and application as the
// game's scripts read them. The host sets the input for each frame and reads the quit flag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftArrow, RightArrow, Escape
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // The characters typed this frame.
        public static string inputString { get; private set; } = "";

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // Host: the keys held, the keys pressed down and the characters typed in the next frame.
        public static void Set(IEnumerable<KeyCode> keys_held, IEnumerable<KeyCode> keys_down, string typed)
        {
            held.Clear();
            held.UnionWith(keys_held);
            down.Clear();
            down.UnionWith(keys_down);
            inputString = typed;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Time
    {
        // One fixed step a frame, 50 frames a second.
        public static float deltaTime => 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // Host: set once Quit has been called; the host ends the program.
        public static bool QuitCalled { get; internal set; }

        public static void Quit() => QuitCalled = true;
    }
}
