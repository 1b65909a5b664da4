using UnityEngine;

/// <summary>
/// Sets the eye, skin and hair colours of its renderer's material.
/// </summary>
public class CustomColors : MonoBehaviour
{
    public void SetEyeColor(float r, float g, float b)
    {
        GetComponent<Renderer>().material.SetColor("_EyeColor", new Color(r, g, b));
    }

    public void SetSkinColor(float r, float g, float b)
    {
        GetComponent<Renderer>().material.SetColor("_SkinColor", new Color(r, g, b));
    }

    public void SetHairColor(float r, float g, float b)
    {
        GetComponent<Renderer>().material.SetColor("_HairColor", new Color(r, g, b));
    }
}
