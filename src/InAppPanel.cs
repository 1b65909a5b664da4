using UnityEngine;

/// <summary>
/// Panel that hides itself when closed; TextureShow opens it when the player cannot afford an item.
/// </summary>
public class InAppPanel : MonoBehaviour {

	// Use this for initialization
    
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void close()
    {
        this.gameObject.SetActive(false);
    }
}
