/*
 * Shows the optional panel, shows a fullscreen ad, then loads the named scene.
 */
using UnityEngine;
 
public class LoadLevel : MonoBehaviour
{
	public GameObject Panel;

    public void OpenLevels ( string name )
	{
		if (Panel) 
		{
			Panel.SetActive( true );
		}
        AdsManager.ShowFullscreenAd();
		Application.LoadLevel( name );
	}
}
