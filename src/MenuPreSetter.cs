/*
 * Restores normal time and, when the levels screen was requested, makes that panel open first and
 * clears the request.
 */
using UnityEngine;

public class MenuPreSetter : MonoBehaviour
{

    public MenuPanelManager MenuPanelManager;
    public Animator LevelsPanel;

    void Awake()
    {
        Time.timeScale = 1;
        if (MApplication.MenuState == Constants.MenuState.Levels)
        {
            MenuPanelManager.FirstOpen = LevelsPanel;
            MApplication.MenuState = Constants.MenuState.None;
        }
    }

}
