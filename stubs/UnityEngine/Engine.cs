// Stand-in for the Unity engine, not Unity itself: the player loop. The host calls Frame() once a
// frame; it sends the scripts' messages in Unity's order and makes 2D trigger and collision
// messages from box overlaps. One fixed step a frame; no renderer, no physics beyond the overlaps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> to_destroy = new List<Object>();
        internal static bool building;
        internal static AsyncOperation pending;

        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame()
        {
            Time.frameCount++;
            foreach (MonoBehaviour script in all<MonoBehaviour>())
                if (script.awoken && !script.started && runs(script))
                {
                    script.started = true;
                    send(script, "Start");
                }
            each("FixedUpdate");
            overlaps();
            each("Update");
            List<(MonoBehaviour owner, IEnumerator routine, int frame)> due = coroutines.FindAll(c => c.frame < Time.frameCount);
            coroutines.RemoveAll(c => c.frame < Time.frameCount);
            foreach ((MonoBehaviour owner, IEnumerator routine, int _) in due)
                if (owner != null && owner.gameObject.activeInHierarchy)
                    Step(owner, routine);
            each("LateUpdate");

            destroy_pending();
            if (pending != null && pending.allowSceneActivation)
            {
                AsyncOperation operation = pending;
                pending = null;
                SceneManager.LoadScene(operation.scene);
                operation.isDone = true;
                destroy_pending();
            }
        }

        // Drops every object and all engine state, as a fresh start of the player.
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray())
                destroy(o);
            to_destroy.Clear();
            coroutines.Clear();
            touching.Clear();
            pending = null;
            Time.frameCount = 0;
            Screen.SetResolution(1280, 720, true);
            Input.Set(new KeyCode[0], new KeyCode[0], "");
            Application.QuitCalled = false;
        }

        // Awake for the scripts of an active object and its children that have not had it; during a
        // scene build it waits until the whole scene is there.
        internal static void Awaken(GameObject target)
        {
            if (building || !target.activeInHierarchy)
                return;
            foreach (Component component in target.components.ToArray())
                if (component is MonoBehaviour script && !script.awoken)
                {
                    script.awoken = true;
                    send(script, "Awake");
                }
            foreach (Transform child in target.transform.children.ToArray())
                Awaken(child.gameObject);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    coroutines.Add((owner, routine, Time.frameCount));
            }
            catch (Exception e)
            {
                report(e, owner, "coroutine");
            }
        }

        /// <summary>
        /// Nothing is sent to the destroyed scripts here; Unity sends OnDestroy to a script that is
        /// destroyed.
        /// </summary>
        internal static void destroy(Object target)
        {
            target.destroyed = true;
            if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject o = (GameObject)target;
            foreach (Transform child in o.transform.children.ToArray())
                destroy(child.gameObject);
            o.transform.SetParent(null, false);
            foreach (Component c in o.components)
                c.destroyed = true;
            objects.Remove(o);
        }

        static void destroy_pending()
        {
            foreach (Object o in to_destroy.ToArray())
                if (o != null)
                    destroy(o);
            to_destroy.Clear();
        }

        static List<T> all<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject o in objects)
                if (o.activeInHierarchy)
                    foreach (Component c in o.components)
                        if (c is T t)
                            found.Add(t);
            return found;
        }

        static bool runs(Component c) =>
            c != null && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        static void each(string message)
        {
            foreach (MonoBehaviour script in all<MonoBehaviour>())
                if (script.started && runs(script))
                    send(script, message);
        }

        // Messages reach private methods by name; an exception is printed and the frame goes on.
        static void send(Component target, string message, params object[] args)
        {
            (Type, string) key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                // The return value is dropped, so an IEnumerator Start is not run as a coroutine,
                // unlike in Unity, which runs it as one.
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                report(e.InnerException, target, message);
            }
        }

        static void report(Exception e, Component target, string where) =>
            Debug.Log($"{e.GetType().Name}: {e.Message} ({target.GetType().Name}.{where})");

        static void overlaps()
        {
            // Pairs form from any two enabled boxes on different active objects with no
            // Rigidbody2D at all; Unity sends trigger and collision messages only when at least
            // one of the two objects has a Rigidbody2D.
            List<BoxCollider2D> boxes = all<BoxCollider2D>().FindAll(b => b.enabled);
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            HashSet<(BoxCollider2D, BoxCollider2D)> before = touching;
            touching = now;
            foreach ((BoxCollider2D, BoxCollider2D) pair in now)
                contact(pair, before.Contains(pair) ? "Stay" : "Enter");
            foreach ((BoxCollider2D, BoxCollider2D) pair in before)
                if (!now.Contains(pair))
                    contact(pair, "Exit");
        }

        static bool overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) * 2.0f < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2.0f < a.size.y + b.size.y;
        }

        // To both objects: trigger messages when one of the boxes is a trigger, collision ones when neither is.
        static void contact((BoxCollider2D a, BoxCollider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach ((BoxCollider2D self, BoxCollider2D other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (self == null || other == null)
                    continue;
                object arg = trigger ? other : new Collision2D(other.gameObject);
                foreach (Component c in self.gameObject.components.ToArray())
                    if (c is MonoBehaviour script && runs(script))
                        send(script, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
            }
        }
    }
}
