// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems (Image, Button, ScrollRect,
// UnityAction, UnityEvent, pointer handlers): the Unity engine is a host these machines lack. A button's
// label is its GameObject's name; the host clicks it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// This list holds only listeners added in code; Unity's UnityEvent also keeps persistent
        /// listeners saved from the Inspector.
        /// </summary>
        [NonSerialized] private List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveAllListeners() => _listeners.Clear();
        public void Invoke() { foreach (var l in _listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private Color _color = Color.white;
        public Sprite sprite { get => _sprite; set => _sprite = value; }
        public Color color { get => _color; set => _color = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Button : Behaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private bool _interactable = true;
        [SerializeField] private ButtonClickedEvent _onClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => _onClick;
        public bool interactable { get => _interactable; set => _interactable = value; }
        public Image image => GetComponent<Image>();

        // The host's click: only a visible, interactable button responds.
        public bool Click()
        {
            if (!interactable || !isActiveAndEnabled) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class ScrollRect : Behaviour
    {
        [SerializeField] private RectTransform _content;
        public RectTransform content { get => _content; set => _content = value; }
    }
}
