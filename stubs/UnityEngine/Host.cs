// Stand-in for the Unity engine: a plain replacement written from the calls the game's scripts make,
// not Unity's code. The host side: the frame loop, queued input, life cycle, invokes, coroutines and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1 / 60f;

        public static bool QuitRequested { get; set; }
        public static bool Quiet { get; set; }
        public static List<string> Errors { get; } = new List<string>();
        public static bool InputPending => steps.Count > 0;
        public static IReadOnlyList<GameObject> Roots => roots.Select(t => t.gameObject).ToList();

        internal static readonly List<Transform> roots = new List<Transform>();
        private static readonly List<Behaviour> ticking = new List<Behaviour>();
        private static readonly List<BoxCollider2D> colliders = new List<BoxCollider2D>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static readonly Queue<Step> steps = new Queue<Step>();
        private static Button pressedButton;
        private static Slider pressedSlider;
        private static bool pressMoved;
        private static int frame;

        private struct Step { public TouchPhase phase; public Vector2 point; }
        private sealed class Invocation { public Behaviour owner; public MethodInfo method; public double due; }
        private sealed class Routine { public Behaviour owner; public IEnumerator body; public double due; public int frame; public bool done; }

        // ---- frame loop ----

        public static void Frame(float seconds = FrameTime)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            var now = ticking.Where(b => b.live).ToArray();

            Input.down = Input.held = Input.up = false;
            Input.touches = new Touch[0];
            if (steps.Count > 0)
            {
                var s = steps.Dequeue();
                Input.mousePosition = s.point;
                Input.touches = new[] { new Touch(s.point, s.phase) };
                Input.down = s.phase == TouchPhase.Began;
                Input.held = s.phase == TouchPhase.Began || s.phase == TouchPhase.Moved;
                Input.up = s.phase == TouchPhase.Ended;
                Pointer(s);
            }

            foreach (var b in now)
                if (b.live && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in now)
                if (b.live) Call(b, "Update");

            RunInvokes();
            RunRoutines();
            // Triggers are checked last, after Update, invokes and coroutines, whereas in Unity
            // physics and its trigger messages run before Update.
            RunTriggers();
        }

        public static void Tap(float x, float y)
        {
            steps.Enqueue(new Step { phase = TouchPhase.Began, point = new Vector2(x, y) });
            steps.Enqueue(new Step { phase = TouchPhase.Ended, point = new Vector2(x, y) });
        }

        public static void Drag(float x1, float y1, float x2, float y2)
        {
            steps.Enqueue(new Step { phase = TouchPhase.Began, point = new Vector2(x1, y1) });
            for (int i = 1; i <= 10; i++)
                steps.Enqueue(new Step { phase = TouchPhase.Moved, point = new Vector2(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10) });
            steps.Enqueue(new Step { phase = TouchPhase.Ended, point = new Vector2(x2, y2) });
        }

        // The object's rect in screen pixels: centred on its world position, sized sizeDelta * lossyScale.
        public static Rect ScreenRect(Transform t)
        {
            var size = t is RectTransform r ? r.sizeDelta : Vector2.zero;
            Vector3 scale = t.lossyScale, pos = t.position;
            float w = Math.Abs(size.x * scale.x), h = Math.Abs(size.y * scale.y);
            return new Rect(pos.x - w / 2, pos.y - h / 2, w, h);
        }

        public static void Reset()
        {
            roots.Clear();
            ticking.Clear();
            colliders.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            steps.Clear();
            pressedButton = null;
            pressedSlider = null;
            pressMoved = false;
            frame = 0;
            Input.down = Input.held = Input.up = false;
            Input.touches = new Touch[0];
            Input.mousePosition = Vector3.zero;
            Time.timeScale = 1;
            Time.now = 0;
            Time.deltaTime = 0;
            QuitRequested = false;
            Errors.Clear();
            PlayerPrefs.Drop();
            Resources.Drop();
        }

        // ---- pointer, as the event system handles it before the scripts run ----

        private static void Pointer(Step s)
        {
            if (s.phase == TouchPhase.Began)
            {
                var hits = new List<RaycastResult>();
                EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = s.point }, hits);
                var top = hits.Count > 0 ? hits[0].gameObject.transform : null;
                pressedButton = Nearest<Button>(top);
                pressedSlider = Nearest<Slider>(top);
                pressMoved = false;
            }
            else if (s.phase == TouchPhase.Moved) pressMoved = true;

            if (pressedSlider != null)
            {
                var r = ScreenRect(pressedSlider.transform);
                // The value is the pointer's fraction across the whole slider rect from left to
                // right, and it goes outside 0..1 when the pointer is past either edge. Unity also
                // honours the slider's direction.
                float v = r.width > 0 ? (s.point.x - r.xMin) / r.width : 0;
                try { pressedSlider.value = v; }
                catch (Exception e) { Debug.LogException(e); }
            }

            if (s.phase == TouchPhase.Ended)
            {
                var b = pressedButton;
                // The button pressed at Began fires on release wherever the release lands, and any
                // Moved step in between cancels it. Unity fires a click only when the release is
                // over the same object.
                if (b != null && !pressMoved && b.enabled && b.gameObject.activeInHierarchy)
                {
                    try { b.onClick.Invoke(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                pressedButton = null;
                pressedSlider = null;
            }
        }

        private static T Nearest<T>(Transform t) where T : Behaviour
        {
            for (; t != null; t = t.parent)
                foreach (var c in t.gameObject.components)
                    if (c is T x && x.enabled) return x;
            return null;
        }

        // ---- life cycle ----

        internal static void Register(Behaviour b)
        {
            var type = b.GetType();
            if (FindMethod(type, "Start", 0) != null || FindMethod(type, "Update", 0) != null) ticking.Add(b);
            if (b is BoxCollider2D c) colliders.Add(c);
        }

        // Awake once, then OnEnable if the behaviour is enabled and its object is active.
        internal static void Activate(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.live && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Deactivate(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            Call(b, "OnDisable");
        }

        // The object's active-in-hierarchy state flipped: walk its subtree in pre-order.
        internal static void ActivityChanged(GameObject go, bool nowActive)
        {
            var list = new List<GameObject>();
            Walk(go.transform, t => { list.Add(t.gameObject); return true; });
            foreach (var g in list)
            {
                if (g.activeInHierarchy != nowActive) continue;
                if (!nowActive)
                    foreach (var r in routines)
                        if (r.owner.gameObject == g) r.done = true;
                foreach (var c in g.components.ToArray())
                {
                    if (g.activeInHierarchy != nowActive) break;
                    if (c is Behaviour b)
                    {
                        if (nowActive) Activate(b);
                        else Deactivate(b);
                    }
                }
            }
        }

        internal static void Walk(Transform t, Func<Transform, bool> visit)
        {
            if (!visit(t)) return;
            foreach (var c in t.children.ToArray()) Walk(c, visit);
        }

        // ---- reflection ----

        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // An instance method, public or private, declared on the type or a base, with that many parameters.
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var m)) return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                m = t.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = m;
        }

        private static void Call(Behaviour b, string name, params object[] args)
        {
            var m = FindMethod(b.GetType(), name, args.Length);
            if (m != null) Call(b, m, args);
        }

        private static void Call(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- invokes and coroutines (scaled time) ----

        internal static void AddInvoke(Behaviour owner, string name, float delay)
        {
            var m = FindMethod(owner.GetType(), name, 0);
            if (m == null) Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
            else invokes.Add(new Invocation { owner = owner, method = m, due = Time.now + delay });
        }

        private static void RunInvokes()
        {
            var due = invokes.Where(i => i.due <= Time.now + 1e-6).OrderBy(i => i.due).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var i in due) Call(i.owner, i.method, null);
        }

        internal static Coroutine AddCoroutine(Behaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        private static void Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) { r.done = true; return; }
                var wait = r.body.Current as WaitForSeconds;
                // Only WaitForSeconds delays by time. Any other yielded value, including a nested
                // IEnumerator or Coroutine, resumes the routine on the next frame, whereas Unity
                // waits for a nested routine to finish.
                r.due = wait != null ? Time.now + wait.seconds : double.NegativeInfinity;
                r.frame = frame;
            }
            catch (Exception e)
            {
                r.done = true;
                Debug.LogException(e);
            }
        }

        private static void RunRoutines()
        {
            foreach (var r in routines.ToArray())
            {
                if (r.done) continue;
                if (!r.owner.gameObject.activeInHierarchy) r.done = true;
                else if (r.frame < frame && r.due <= Time.now + 1e-6) Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        // ---- triggers: pairs of colliders whose screen rects began to overlap this frame ----

        private static void RunTriggers()
        {
            var live = colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var rects = live.Select(c => ScreenRect(c.transform)).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Rect a = rects[i], b = rects[j];
                    if (live[i].gameObject == live[j].gameObject) continue;
                    // Any two overlapping boxes on different objects trigger here, with no
                    // Rigidbody2D or isTrigger, both of which Unity requires. Only entry is
                    // reported: no OnTriggerStay2D or OnTriggerExit2D is ever sent.
                    if (a.xMin < b.xMax && b.xMin < a.xMax && a.yMin < b.yMax && b.yMin < a.yMax)
                    {
                        now.Add((live[i], live[j]));
                        if (!touching.Contains((live[i], live[j]))) entered.Add((live[i], live[j]));
                    }
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                SendTrigger(a.gameObject, b);
                SendTrigger(b.gameObject, a);
            }
        }

        private static void SendTrigger(GameObject go, Collider2D other)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b) Call(b, "OnTriggerEnter2D", other);
        }
    }
}
