/*
 * This ScrollRect scrolls only after the pointer moves more than PixelDraft pixels (25 by default)
 * from where the drag began. Mouse-wheel scrolling is ignored, and the base LateUpdate movement is
 * skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//http://forum.unity3d.com/threads/solved-scroll-list-with-mouse-drag.280463/

public class MyScrollRect2 : ScrollRect {

	private bool _isScrolling;

	private Vector2 touchPos;
	private float _pixelDraft = 25.0f;

	public float PixelDraft
	{
		get { return _pixelDraft; }
		set { _pixelDraft = value; }
	}
	protected override void LateUpdate()
	{
	}

	public override void OnBeginDrag(PointerEventData eventData)
	{
		touchPos = eventData.position;
	}
	public override void OnInitializePotentialDrag(PointerEventData eventData)
	{
	}

	public override void OnScroll(PointerEventData data)
	{
	}

	public override void OnDrag(PointerEventData eventData)
	{
		if (_isScrolling)
		{
			base.OnDrag(eventData);
		}
		// For example, a press at (0,0) dragged to (30,0) gives 30 > 25, so scrolling starts.
		if ((eventData.position - touchPos).magnitude > _pixelDraft)
		{
			Debug.Log ("Drag started");
			_isScrolling = true;
			base.OnInitializePotentialDrag (eventData);
			base.OnBeginDrag (eventData);
			base.OnDrag(eventData);
		}
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		if (_isScrolling)
		{
			base.OnEndDrag(eventData);

			// Cleared so the next drag must pass the threshold again.
			_isScrolling = false;
		}
	}
}
