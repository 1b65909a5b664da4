/*
 * Each mode method spawns an explosion effect on the main camera and then loads that mode's scene.
 * The scene loads at once when the current scene index is above 0, or after a one-second Invoke
 * delay from scene 0. Start checks a saved "shope" flag. When the flag is 1, it shows the shop
 * buttons, makes the shop panel's Animator the menu manager's first opened panel, and resets the
 * flag.
 */
using UnityEngine;

public class Arcade : MonoBehaviour {
	public GameObject Explosion;

	public GameObject shopePanel;
	public GameObject menuManeger;
	public GameObject shopeButton;
	public GameObject shopButtonMain;
	public GameObject shopeMenuButton;
	void Start ()
	{
		OpenShope ();
	}
public void OpenShope(){
		if(PlayerPrefs.GetInt("shope")==1){
			menuManeger.GetComponent<MenuPanelManager>().FirstOpen = shopePanel.GetComponent<Animator>();
			shopButtonMain.SetActive(false);
			shopeButton.SetActive(true);
			shopeMenuButton.SetActive(true);
			// Reset to 0 so the shop layout is applied only once each time the flag is set to 1.
			PlayerPrefs.SetInt("shope",0);
		}
	}
	public void  LoadeBonus ()
	{
		Application.LoadLevel (5);
	}
	public void babah ()
	{
		GameObject instance;
		
		instance = Instantiate(Explosion) as GameObject;
		instance.transform.parent = Camera.main.transform;
		// Because the effect is a child of the camera, it stays two units in front of it.
		instance.transform.localPosition = new Vector3(0f, 0f, 2f);
	}
public void OpenArcade()
	{
		babah ();
		if( Application.loadedLevel > 0 ) 
		{
			Arcad ();
			MApplication.CurrentLevel = 1;
		}
		else 
		{
			// Invoke finds Arcad by its name string, and CurrentLevel is not set on this delayed
			// path.
			Invoke("Arcad",1.0f);
		}
	}
	public void LoadStoryMOde()
	{
		babah ();
		if( Application.loadedLevel > 0 ) 
		{
			LoadStory ();
			MApplication.CurrentLevel = 1;
		}
		else 
		{
			Invoke("LoadStory",1.0f);
		}
	}

	public void LoadStory()	{
		Application.LoadLevel ("Story");
	}
	public void OpenSur()
	{
		babah ();
		if( Application.loadedLevel > 0 ) 
		{
			Survivel ();	
			MApplication.CurrentLevel = 1;
		}
		else 
		{
			Invoke("Survivel",1.0f);
		}
	}
public void Arcad()
	{
		AdsManager.ShowFullscreenAd();
		// Scene 2 is loaded only after the fullscreen ad call returns.
		Application.LoadLevel (2);
	}
public void Survivel()
	{
		AdsManager.ShowFullscreenAd();
		Application.LoadLevel (3);
	}
void Update ()
	{
	
	}
}
