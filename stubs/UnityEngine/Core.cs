// Stand-in for the Unity engine (not Unity's code): objects, components, transforms and the frame
// loop, only as far as the game's code and its host use them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !ReferenceEquals(a, b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string name;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public static GameObject Find(string name) { return all.Find(go => go.name == name); }

        /// <summary>
        /// Creates the component even where its constructor is protected, lets a RectTransform
        /// take the plain Transform's place (parent and children kept), gives a Graphic the
        /// RectTransform it requires, and calls Awake.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            if (typeof(Graphic).IsAssignableFrom(typeof(T)) && !(transform is RectTransform))
            {
                AddComponent<RectTransform>();
            }
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            if (c is Transform t)
            {
                Transform old = transform;
                if (old != null)
                {
                    components.Remove(old);
                    Transform parent = old.parent;
                    old.SetParent(null);
                    t.SetParent(parent);
                    foreach (Transform child in old.children.ToArray())
                    {
                        child.SetParent(t);
                    }
                }
                transform = t;
            }
            components.Add(c);
            Engine.Send(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                Engine.Send(c, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Camera : Component
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        protected Transform()
        {
        }

        public Transform parent { get { return m_parent; } }

        /// <summary>World position: this transform's local position with its parents' added.</summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform p)
        {
            if (m_parent != null)
            {
                m_parent.children.Remove(this);
            }
            m_parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }

        public Transform Find(string name) { return children.Find(c => c.gameObject.name == name); }
    }

    /// <summary>A transform with a rect; the pivot is always centred.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta;

        protected RectTransform()
        {
        }

        /// <summary>
        /// As Unity computes it: the size is sizeDelta plus the share of the parent's rect that the
        /// anchors span, and the rect is centred on the pivot.
        /// </summary>
        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
                if (parent is RectTransform p)
                {
                    Rect pr = p.rect;
                    size += new Vector2(pr.width * (anchorMax.x - anchorMin.x), pr.height * (anchorMax.y - anchorMin.y));
                }
                return new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
            }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>The host's side of the engine: it plays frames.</summary>
    public static class Engine
    {
        /// <summary>
        /// Plays one frame: sets Time.deltaTime, calls Update on each behaviour, then rebuilds the
        /// mesh of each Graphic marked dirty.
        /// </summary>
        public static void PlayFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            GameObject[] scene = GameObject.all.ToArray();
            foreach (GameObject go in scene)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        Send(c, "Update");
                    }
                }
            }
            foreach (GameObject go in scene)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Graphic g && g.dirty)
                    {
                        g.Rebuild();
                    }
                }
            }
        }

        /// <summary>Calls the named method, of any visibility, as Unity calls its messages.</summary>
        internal static void Send(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null && m.GetParameters().Length == args.Length)
                {
                    m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }
    }
}
