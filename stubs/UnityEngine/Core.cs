// Stand-in for the Unity engine: a plain replacement written from the calls the game's scripts make,
// not Unity's code. Objects, components, the transform tree and the behaviour life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; } = "";

        public static Object Instantiate(Object original) => original.Clone();

        public static T Instantiate<T>(T original) where T : Object => (T)original.Clone();

        protected virtual Object Clone()
        {
            var copy = (Object)MemberwiseClone();
            copy.name = name + "(Clone)";
            return copy;
        }

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object here gets a RectTransform, whereas Unity gives a plain Transform to
            // objects made outside UI.
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
            transform = t;
            EngineHost.roots.Add(t);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) EngineHost.ActivityChanged(this, !was);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                EngineHost.Register(b);
                if (activeInHierarchy) EngineHost.Activate(b);
            }
            return c;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            EngineHost.Walk(transform, t =>
            {
                if (!t.gameObject.activeInHierarchy) return false;
                foreach (var c in t.gameObject.components)
                    if (c is T x) found.Add(x);
                return true;
            });
            return found.ToArray();
        }

        /// <summary>
        /// Instantiate of a game object or component throws here, whereas Unity copies the object
        /// with its components and children.
        /// </summary>
        protected override Object Clone() => throw new NotSupportedException("the stand-in engine copies only assets");
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        protected override Object Clone() => throw new NotSupportedException("the stand-in engine copies only assets");
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        private Quaternion rot;

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition);
            set => localPosition = parentT == null ? value : Vector3.Divide(value - parentT.position, parentT.lossyScale);
        }

        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        // Rotation is cosmetic: it is kept and read back, and never moves anything.
        public Quaternion rotation { get => rot; set => rot = value; }
        public Vector3 eulerAngles { get => rot.eulerAngles; set => rot = Quaternion.Euler(value); }

        public Transform parent { get => parentT; set => SetParent(value, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            for (var p = newParent; p != null; p = p.parentT)
                if (p == this) { Debug.LogError("SetParent: " + name + " cannot be put under itself or its child"); return; }
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Siblings().Remove(this);
            parentT = newParent;
            Siblings().Add(this);
            if (worldPositionStays)
            {
                position = pos;
                localScale = newParent == null ? scale : Vector3.Divide(scale, newParent.lossyScale);
            }
            if (was != gameObject.activeInHierarchy) EngineHost.ActivityChanged(gameObject, !was);
        }

        private List<Transform> Siblings() => parentT == null ? EngineHost.roots : parentT.children;

        public void Translate(Vector3 translation) => position += translation;

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => Siblings().IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            var list = Siblings();
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }

        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        /// <summary>
        /// The rect is always centred on the object's position, as for a pivot of (0.5, 0.5); Unity
        /// places it by the pivot.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }

        public Vector2 anchoredPosition
        {
            // anchoredPosition is simply the local position here. In Unity it is measured from the
            // anchors, so the two agree only when the anchors sit at the parent's pivot.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class Behaviour : Component
    {
        private bool on = true;
        internal bool awoken, started, live;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (gameObject == null || !gameObject.activeInHierarchy) return;
                if (value) EngineHost.Activate(this);
                else EngineHost.Deactivate(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time);

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.AddCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = EngineHost.FindMethod(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine;
            try { routine = (IEnumerator)m.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            return StartCoroutine(routine);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public class Sprite : Object
    {
        // Host constructor: the picture's name and pixel size.
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            rect = new Rect(0, 0, width, height);
        }

        public Rect rect { get; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// SetBool only stores the value here; no state machine runs, unlike Unity's Animator.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioSource : Behaviour
    {
        private bool playing;
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        /// <summary>
        /// Play only sets a flag here: nothing sounds, and volume and mute change nothing.
        /// isPlaying never turns false by itself, whereas Unity's does when the clip ends.
        /// </summary>
        public void Play() => playing = true;
        public bool isPlaying => playing && enabled && gameObject.activeInHierarchy;
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class Collider2D : Behaviour { }

    /// <summary>
    /// This stub has no size, offset or isTrigger. Overlap is judged from the object's screen rect
    /// in EngineHost instead.
    /// </summary>
    public class BoxCollider2D : Collider2D { }
}
