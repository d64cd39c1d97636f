/*
 * Reports whether a pointer is held on this UI element: isTouch is set on pointer down and cleared
 * on pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchCheck : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public bool isTouch;
    private int touchID = -99;

	public void OnPointerDown(PointerEventData eventData)
	{
		if (touchID != -99)
			return;

		isTouch = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{

		isTouch = false;

	}

}
