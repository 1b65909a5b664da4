using UnityEngine;

public class Photo : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		WebCamTexture tex = new WebCamTexture();
		Renderer rend = GetComponent<Renderer>();
		rend.material.mainTexture = tex;
		tex.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
