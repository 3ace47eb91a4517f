// Stand-in for the Unity engine, not Unity itself: the built-in components that the game's scripts
// use. Nothing is drawn or heard; each keeps the state that the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
        public Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    // Remembers the triggers set and the bools' last values.
    public sealed class Animator : Behaviour
    {
        public readonly List<string> Triggers = new List<string>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) => Triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public sealed class AudioSource : Behaviour
    {
        private bool paused;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Pause()
        {
            paused = paused || isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || paused;
            paused = false;
        }

        public void Stop() => isPlaying = paused = false;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5.0f;

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject o in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = o.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                        return camera;
                }
                return null;
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    // Centred on its object's position; the object's scale is not applied.
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1.0f, 1.0f);
    }

    public sealed class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }
}
