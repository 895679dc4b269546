// Stand-in for Unity's UI: Text, Image, Button with its click event, and the EventSystem's
// selected object. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
        internal UnityEvent Copy() { var e = (UnityEvent)MemberwiseClone(); e.listeners = new List<UnityAction>(listeners); return e; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public sealed class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite;
    }

    public sealed class Button : Behaviour
    {
        public sealed class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override void OnCloned() => onClick = (ButtonClickedEvent)onClick.Copy();

        /// <summary>Host knob: a tap on the button. It becomes the selected object; the click goes
        /// to its listeners when it is interactable, active and enabled.</summary>
        public bool Click()
        {
            EventSystems.EventSystem.current.currentSelectedGameObject = gameObject;
            if (!interactable || !isActiveAndEnabled) return false;
            try { onClick.Invoke(); }
            catch (Exception e) { Engine.ReportException(e is System.Reflection.TargetInvocationException t ? t.InnerException : e); }
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}
