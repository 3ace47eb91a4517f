// Stand-in for the Unity engine, not Unity itself: components, behaviours and the transform
// hierarchy as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs to its first yield now; `yield return null` resumes it on the next frame.
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1.0f, 1.0f, 1.0f);
        public Transform parent { get; private set; }

        // Scale and rotation are left out: the parent's position plus the local one.
        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

        public void SetParent(Transform new_parent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = new_parent;
            new_parent?.children.Add(this);
            if (worldPositionStays)
                localPosition = new_parent == null ? world : world - new_parent.position;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
