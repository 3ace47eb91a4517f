// Stand-in for the Unity engine, not Unity itself: scene loading. Scenes are not files: the host
// registers a builder for each name, as the engine's loader would build it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly string scene;

        internal AsyncOperation(string scene) => this.scene = scene;

        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }

        // The scene is held loaded at 0.9 until its activation.
        public float progress => isDone ? 1.0f : 0.9f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string active;

        // Host: the builder makes the scene's objects.
        public static void Register(string name, Action build) => scenes[name] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        // Unloads every object that DontDestroyOnLoad does not keep, then builds the scene; its
        // scripts are woken once all its objects are there.
        public static void LoadScene(string sceneName)
        {
            Action build = scenes[sceneName];
            foreach (GameObject o in Engine.objects.ToArray())
                if (o.transform.parent == null && !o.kept)
                    Engine.destroy(o);
            active = sceneName;
            Engine.building = true;
            try
            {
                build();
            }
            finally
            {
                Engine.building = false;
            }
            foreach (GameObject o in Engine.objects.ToArray())
                Engine.Awaken(o);
        }

        // Activated at the end of the frame in which allowSceneActivation is true.
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.pending = new AsyncOperation(sceneName);
    }
}
