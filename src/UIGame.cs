using UnityEngine;

/// <summary>
/// The bonus game's UI: shows the lose panel when the run is lost.
/// </summary>
public class UIGame : MonoBehaviour
{
    public GameObject losePanel;

    public void Loose()
    {
        losePanel.SetActive(true);
    }
}
