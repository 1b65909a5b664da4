using UnityEngine;

public class Photo : MonoBehaviour {

	WebCamTexture tex;

	// Use this for initialization
	void Start () 
	{
		tex = new WebCamTexture();
		Renderer rend = GetComponent<Renderer>();
		rend.material.mainTexture = tex;
		tex.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	// The camera runs until stopped, so it is stopped when this object goes.
	void OnDestroy ()
	{
		// WebCamTexture() with no arguments opens the default device.
		if (tex != null)
			tex.Stop();
	}
}
