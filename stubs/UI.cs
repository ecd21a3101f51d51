// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and event system
// (UnityEngine.EventSystems): the components' fields and events, with nothing drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Listeners added in code, and persistent calls that a scene wires (target, method,
    /// optional fixed argument); Instantiate copies the persistent calls only.</summary>
    public abstract class UnityEventBase
    {
        internal List<Tuple<Object, string, object>> persistent = new List<Tuple<Object, string, object>>();

        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            persistent.Add(Tuple.Create(target, method, argument));
        }

        internal UnityEventBase CloneWith(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistent = persistent.Select(p => Tuple.Create(remap(p.Item1), p.Item2, p.Item3)).ToList();
            return copy;
        }

        protected void InvokePersistent(object dynamicArgument, bool hasDynamic)
        {
            foreach (var p in persistent.ToList())
            {
                var c = p.Item1 as Component;
                // Targets that are not components, such as a GameObject, are skipped here, though
                // Unity calls methods on them.
                if (c == null) continue;
                var m = Component.FindMethod(c.GetType(), p.Item2);
                if (m == null) throw new MissingMethodException(c.GetType().Name, p.Item2);
                var ps = m.GetParameters();
                var args = ps.Length == 0 ? new object[0] : new[] { p.Item3 ?? (hasDynamic ? dynamicArgument : null) };
                try { m.Invoke(c, args); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            InvokePersistent(null, false);
            foreach (var l in listeners.ToList()) l();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg)
        {
            InvokePersistent(arg, true);
            foreach (var l in listeners.ToList()) l(arg);
        }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        readonly List<UnityAction<T0, T1>> listeners = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) { listeners.Add(call); }
        public void Invoke(T0 arg0, T1 arg1)
        {
            // Persistent calls are not invoked for two-argument events in this stub, unlike Unity.
            foreach (var l in listeners.ToList()) l(arg0, arg1);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get { return (EventSystem)FindObjectOfType(typeof(EventSystem)); } }
        /// <summary>True while the host's press is on a UI element rather than a 2D collider.</summary>
        public bool IsPointerOverGameObject() { return Input.OverUI; }
        /// <summary>
        /// The pointer id is ignored; every pointer reads the same host flag.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) { return Input.OverUI; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Does nothing here; Unity resizes the rect to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool m_IsOn;
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1, m_Value;
        public float value
        {
            get { return m_Value; }
            set
            {
                var v = Math.Max(minValue, Math.Min(maxValue, value));
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public string text = "";
    }

    public class ScrollRect : MonoBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public MovementType movementType;
        public RectTransform content;
    }

    public class LayoutElement : MonoBehaviour
    {
        public float preferredHeight, preferredWidth;
    }
}
