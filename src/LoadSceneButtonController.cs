/*
 * Shows a fullscreen ad, blocks the calling thread for half a second, stores the menu state unless
 * it is None, then loads the chosen scene.
 */
using System.Threading;
using UnityEngine;

public class LoadSceneButtonController : MonoBehaviour {

    public Constants.Scenes SceneToLoad;
    public Constants.MenuState MenuState;

    public void Click()
    {
        AdsManager.ShowFullscreenAd();
        Thread.Sleep(500);        
        if (MenuState != Constants.MenuState.None)
        {
            MApplication.MenuState = MenuState;
        }
        Application.LoadLevel(SceneToLoad.ToString());
    }
	
}
