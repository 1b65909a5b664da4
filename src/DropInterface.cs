using UnityEngine;
using UnityEngine.UI;

public class DropInterface : MonoBehaviour {

	public Image img;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Screen pixels used as a world position, so it follows the pointer only on overlay
		// canvases.
		img.rectTransform.position = Input.mousePosition;
	}
}
