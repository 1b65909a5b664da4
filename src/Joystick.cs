using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnitySampleAssets.CrossPlatformInput;

/// <summary>
/// On-screen stick. A press moves base and thumb to the pointer. A drag feeds the thumb's offset
/// from the base, divided by MovementRange, into virtual axes.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public GameObject Thumb;
    public GameObject Base;
    public bool Down;
    private Transform _thumbTransform;
    private Transform _baseTransform;
    public int MovementRange = 100;

    public enum AxisOption
    {
        // Options for which axes to use
        Both, // Use both
        OnlyHorizontal, // Only horizontal
        OnlyVertical // Only vertical
    }

    public AxisOption axesToUse = AxisOption.Both; // The options for the axes that the still will use
    public string horizontalAxisName = "Horizontal"; // The name given to the horizontal axis for the cross platform input
    public string verticalAxisName = "Vertical"; // The name given to the vertical axis for the cross platform input

    private UnityEngine.Vector3 startPos;

    bool useX; // Toggle for using the x axis
    bool useY; // Toggle for using the Y axis
    CrossPlatformInputManager.VirtualAxis horizontalVirtualAxis; // Reference to the joystick in the cross platform input
    CrossPlatformInputManager.VirtualAxis verticalVirtualAxis; // Reference to the joystick in the cross platform input

    /// <summary>
    /// Axes are registered here and removed in OnDisable, so each enable registers the names once.
    /// </summary>
    void OnEnable()
    {
        CreateVirtualAxes();
    }

    void Awake()
    {
        _thumbTransform = Thumb.transform;
        _baseTransform = Base.transform;
    }

    void Start()
    {
        // Captured once. Every release returns both thumb and base to this point.
        startPos = _thumbTransform.position;
    }

    /// <summary>
    /// A full deflection maps to 1, so an offset of 50 with a MovementRange of 100 gives 0.5.
    /// </summary>
    void UpdateVirtualAxes(Vector3 value)
    {
        var delta = value;
        delta.y /= MovementRange;
        delta.x /= MovementRange;
        if (useX)
        {
            horizontalVirtualAxis.Update(delta.x);
        }

        if (useY)
        {
            verticalVirtualAxis.Update(delta.y);
        }
    }

    void CreateVirtualAxes()
    {
        // set axes to use
        useX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
        useY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);

        // create new axes based on axes to use
        if (useX)
            horizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName, false);
        if (useY)
            verticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName, false);
    }

    public void OnDrag(PointerEventData data)
    {
        Vector3 basePosition = _baseTransform.position;
        // A disabled axis pins the thumb to the base on that coordinate.
        _thumbTransform.position = new Vector3(useX ? data.position.x : basePosition.x, useY ? data.position.y : basePosition.y);

        Vector3 measuredDelta = Vector3.zero;
        // In the Story scene the offset is clamped as a vector to a circle, so a drag of (150,150)
        // with range 100 reports about (70.7,70.7). Elsewhere each axis clamps alone, giving
        // (100,100).
        if (Application.loadedLevelName.Equals(Constants.Scenes.Story.ToString()))
        {
            measuredDelta.x = Vector3.ClampMagnitude(_thumbTransform.localPosition - _baseTransform.localPosition, MovementRange).x;
            measuredDelta.y = Vector3.ClampMagnitude(_thumbTransform.localPosition - _baseTransform.localPosition, MovementRange).y;
        }
        else
        {
            measuredDelta.x = Mathf.Clamp(_thumbTransform.localPosition.x - _baseTransform.localPosition.x, -MovementRange, MovementRange);
            measuredDelta.y = Mathf.Clamp(_thumbTransform.localPosition.y - _baseTransform.localPosition.y, -MovementRange, MovementRange);
        }
        _thumbTransform.localPosition = Vector3.ClampMagnitude(_thumbTransform.localPosition - _baseTransform.localPosition, MovementRange) + _baseTransform.localPosition;
        UpdateVirtualAxes(measuredDelta);
    }

    public void OnPointerUp(PointerEventData data)
    {
        _thumbTransform.position = startPos;
        _baseTransform.position = startPos;
        // Zeroing on release stops the movement input.
        UpdateVirtualAxes(Vector3.zero);
        Down = false;
    }

    /// <summary>
    /// Recentering the base at the press point makes drags measure from where the pointer landed.
    /// </summary>
    public void OnPointerDown(PointerEventData data)
    {
        _thumbTransform.position = data.position;
        _baseTransform.position = data.position;
        Down = true;
    }

    /// <summary>
    /// Removes only the axes flagged by the last CreateVirtualAxes.
    /// </summary>
    void OnDisable()
    {
        // remove the joysticks from the cross platform input
        if (useX)
            horizontalVirtualAxis.Remove();
        if (useY)
            verticalVirtualAxis.Remove();
    }

}
