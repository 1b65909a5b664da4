/*
 * Invokes the Inspector-assigned OnUpEvents when a pointer pressed on this element is released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ButtonOnUp : MonoBehaviour , IPointerUpHandler {
	public Button.ButtonClickedEvent OnUpEvents;

	public void OnPointerUp (PointerEventData eventData) 
	{
		OnUpEvents.Invoke();
	}
}
