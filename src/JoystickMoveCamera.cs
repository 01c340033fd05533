/*
 * Camera-panning joystick: a press or drag inside the background image becomes an X/Z direction,
 * and the knob image moves to match. The static navigation.movecamerastat flag is true while the
 * pointer is held, and navigation reads retInput during that time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JoystickMoveCamera : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    private Image BGimg;
    private Image JSimg;
    private Vector3 inputvector;

    // Use this for initialization
    void Start()
    {
        Input.simulateMouseWithTouches = true;
        BGimg = GameObject.Find("Canvas/PanelGame/PanelCamera/JoystickMoveCamera/BackgroundImage").GetComponent<Image>();
        JSimg = BGimg.transform.GetChild(0).GetComponent<Image>();
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(BGimg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            // Dividing by the image size and doubling turns the point into a fraction of the
            // image. For example, with width 300, a point 75 from the pivot gives 0.25 and then
            // 0.5.
            pos.x = (pos.x / BGimg.rectTransform.sizeDelta.x);
            pos.y = (pos.y / BGimg.rectTransform.sizeDelta.y);

            inputvector = new Vector3(pos.x * 2, 0, pos.y * 2);
            // Clamping keeps the direction inside the unit circle: (1.2, 0, 0.9) has length 1.5
            // and becomes (0.8, 0, 0.6).
            if (inputvector.magnitude > 1.0f)
            {
                inputvector = inputvector.normalized;
            }
            // The knob moves at most a third of the background size from its anchor.
            JSimg.rectTransform.anchoredPosition = new Vector3(inputvector.x * (BGimg.rectTransform.sizeDelta.x / 3), inputvector.z * (BGimg.rectTransform.sizeDelta.y / 3));
        }
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
        navigation.movecamerastat = true;
    }

    public virtual void OnPointerUp(PointerEventData ped)
    {
        // Clearing the vector stops the panning, since retInput then returns zero.
        inputvector = Vector3.zero;
        JSimg.rectTransform.anchoredPosition = Vector3.zero;
        navigation.movecamerastat = false;
    }

    public Vector3 retInput()
    {
        if (inputvector.x != 0f || inputvector.z != 0f)
            return inputvector;
        return Vector3.zero;
    }

}
