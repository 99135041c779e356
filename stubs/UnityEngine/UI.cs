// Stand-in for the engine's UI as plain state (Canvas, Sprite, Text, Image, Slider, Button), its
// events (UnityEvent with scene-made calls that Instantiate copies) and the pointer event system.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class Sprite : Object
    {
        public Sprite(string name) { objectName = name; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>One entry of an event made in a scene: a method of a component, with an argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Component target;
        public string methodName;
        public object argument;
    }

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        /// <summary>Host side: an entry as a scene sets it, calling target.methodName(argument).</summary>
        public void AddCall(Component target, string methodName, object argument = null)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
                if (call.target) Host.Call(call.target, call.methodName, call.argument);
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button = InputButton.Left;
    }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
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
        public float fillAmount = 1f;
    }

    public class Slider : UIBehaviour
    {
        [SerializeField] float m_Value;
        public UnityEvent onValueChanged = new UnityEvent();
        public float value
        {
            get { return m_Value; }
            // There is no clamping to a minimum or maximum as in Unity's Slider, and
            // onValueChanged passes no float, while Unity's passes the new value.
            set
            {
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke();
            }
        }
    }

    public class Button : UIBehaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
