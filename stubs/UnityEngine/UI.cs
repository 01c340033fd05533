// Stand-in for the Unity engine's UI and event system (UnityEngine.UI, UnityEngine.EventSystems),
// with only what the game's scripts and the example host call. Nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>Its centre on screen is its transform position.</summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta, anchoredPosition;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - rect.transform.position;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Text : Component
    {
        public string text = "";
    }

    /// <summary>A click runs onClick only while the button is interactable.</summary>
    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
        public Image image => GetComponent<Image>();
        public void Click()
        {
            if (interactable) onClick?.Invoke();
        }
    }

    /// <summary>A click flips isOn and passes the new value on.</summary>
    public class Toggle : Component
    {
        public bool isOn;
        public Action<bool> onValueChanged;
        public void Click()
        {
            isOn = !isOn;
            onValueChanged?.Invoke(isOn);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
