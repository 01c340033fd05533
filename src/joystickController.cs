/*
 * Movement joystick: dragging inside the background image gives an X/Z direction clamped to length
 * 1, and the knob moves up to a third of the image size. The static navigation.joystickmove flag
 * stays true while the stick is held.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class joystickController : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler {
	private Image BGimg;
	private Image JSimg;
	private Vector3 inputvector;

	// Use this for initialization
	void Start () {
		Input.simulateMouseWithTouches = true;
		BGimg = GameObject.Find ("Canvas/PanelGame/Joystick/BackgroundImage").GetComponent<Image> ();
		JSimg = BGimg.transform.GetChild (0).GetComponent<Image> ();
	}

	public virtual void OnDrag(PointerEventData ped) {
		Vector2 pos;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle (BGimg.rectTransform, ped.position, ped.pressEventCamera, out pos)) {
			pos.x = (pos.x / BGimg.rectTransform.sizeDelta.x);
			pos.y = (pos.y / BGimg.rectTransform.sizeDelta.y);

			// Dividing by the image size and doubling maps a point a quarter of the width from the
			// pivot to 0.5.
			inputvector = new Vector3 (pos.x * 2, 0, pos.y * 2);
			if (inputvector.magnitude > 1.0f) {
				inputvector = inputvector.normalized;
			}
			JSimg.rectTransform.anchoredPosition = new Vector3 (inputvector.x * (BGimg.rectTransform.sizeDelta.x / 3), inputvector.z *  (BGimg.rectTransform.sizeDelta.y / 3));
		}
	}

	public virtual void OnPointerDown(PointerEventData ped) {
		OnDrag (ped);
		// While this flag is set, navigation ignores zoom and camera-panning input.
		navigation.joystickmove = true;
	}

	public virtual void OnPointerUp(PointerEventData ped) {
		inputvector = Vector3.zero;
		JSimg.rectTransform.anchoredPosition = Vector3.zero;
		navigation.joystickmove = false;
	}

	public Vector3 retInput() {
		// y is always 0, so both branches return the current vector, which is zero after release.
		if (inputvector.x != 0f || inputvector.z != 0f)
			return inputvector;
		return Vector3.zero;
	}
}
