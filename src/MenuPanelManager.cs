using UnityEngine;

/// <summary>
/// Opens the menu's first panel: FirstOpen, which MenuPreSetter and Arcade may change before then.
/// </summary>
public class MenuPanelManager : MonoBehaviour
{
    public Animator FirstOpen;

    bool started;

    void Update()
    {
        // Opened on the first frame, after every Start, so Arcade.Start can still choose the shop.
        if (!started)
        {
            started = true;
            if (FirstOpen != null)
            {
                FirstOpen.gameObject.SetActive(true);
                FirstOpen.SetBool("Open", true);
            }
        }
    }
}
