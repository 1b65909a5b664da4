/*
 * Invokes the Inspector-assigned OnDownEvents when a pointer presses this element, not on release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonOnDown : MonoBehaviour, IPointerDownHandler{
	public Button.ButtonClickedEvent OnDownEvents;
	public void OnPointerDown(PointerEventData eventData)
	{
		Debug.Log ("OnButtonDown");

			OnDownEvents.Invoke ();
	}
}
