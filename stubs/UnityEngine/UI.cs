// Stand-in for the Unity engine: a plain replacement written from the calls the game's scripts make,
// not Unity's code. UI widgets, UI events, the event system's raycast, and an empty DG.Tweening.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        private float fill = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }

        public void SetNativeSize()
        {
            if (sprite != null) ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        private float current;
        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                // The value is clamped to a fixed 0..1, whereas Unity's Slider clamps to its own
                // minValue..maxValue, which is 0..1 by default.
                value = Mathf.Clamp01(value);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>
    /// This is empty: children are neither clipped when drawn nor filtered out of RaycastAll, which
    /// Unity's Mask does.
    /// </summary>
    public class Mask : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        // Every enabled raycast-target Graphic under the point, topmost (last drawn) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var root in EngineHost.roots.ToArray())
                EngineHost.Walk(root, t =>
                {
                    if (!t.gameObject.activeInHierarchy) return false;
                    var g = t.GetComponent<UI.Graphic>();
                    if (g != null && g.enabled && g.raycastTarget && EngineHost.ScreenRect(t).Contains(eventData.position))
                        raycastResults.Insert(0, new RaycastResult { gameObject = t.gameObject });
                    return true;
                });
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}

namespace DG.Tweening
{
    // Empty: the scripts import the namespace but call nothing from it.
    internal static class Unused { }
}
