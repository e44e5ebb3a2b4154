// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and UnityEngine.EventSystems:
// the widgets hold their values, and a Button's onClick calls its listeners when the host taps it.
// The game's files only name EventSystems, which holds one empty internal class so that it exists.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    internal static class EventSystems
    {
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
        public Image image => GetComponent<Image>();

        // listeners added at run time are not copied
        internal override void Cloned() => onClick = new UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
