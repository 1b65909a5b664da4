/*
 * Forwards eye, skin and hair colour changes to a list of CustomColors components. When the
 * inspector leaves the list empty, Start fills it from this object's children.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomColorsController : MonoBehaviour
{
    public List<CustomColors> ColorizableObjects = new List<CustomColors>();
	// Use this for initialization
	void Start ()
    {
        // A list filled in the inspector is used as is, and children are not added.
        if (ColorizableObjects.Count == 0)
        {
            ColorizableObjects.AddRange(GetComponentsInChildren<CustomColors>());
        }
	}
    /// <summary>
    /// The values reach each component unchanged; before Start fills an empty list, calls do
    /// nothing.
    /// </summary>
    public void SetEyeColor(float r, float g, float b)
    {
        foreach (CustomColors cc in ColorizableObjects)
        {
            cc.SetEyeColor(r, g, b);
        }
    }

    public void SetSkinColor(float r, float g, float b)
    {
        foreach (CustomColors cc in ColorizableObjects)
        {
            cc.SetSkinColor(r, g, b);
        }
    }

    public void SetHairColor(float r, float g, float b)
    {
        foreach (CustomColors cc in ColorizableObjects)
        {
            cc.SetHairColor(r, g, b);
        }
    }
}
