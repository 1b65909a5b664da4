/*
 * Rebuilds each slot's contents from the saved "plaser" index array. It destroys the slot's
 * children and places a copy of the matching SpelButtonPanel button template under it.
 */
using UnityEngine;

public class PlaseSwaper : MonoBehaviour {
    public GameObject[] plase;
    public SpelButtonPanel buttons;
	// Use this for initialization
	void Start () {
        LoadPlase();
	}
    public void LoadPlase()
    {
        int[] ButtonPlaser = DataBase.GetIntArray("plaser");

        // Loops over the saved array, so plase needs at least that many slots.
        for (int i = 0; i < ButtonPlaser.Length; i++)
        {
            if(plase[i].transform.childCount > 0)
            {
                for (int k = 0; k < plase[i].transform.childCount; k++)
                {
                    Destroy(plase[i].transform.GetChild(k).gameObject);
                }
            }
            GameObject newButton = Instantiate(buttons.buttons[ButtonPlaser[i]]);
            newButton.transform.parent = plase[i].transform;
            // Assigning transform.parent keeps world scale, so local scale is reset to 1.
            newButton.transform.localScale = new Vector3(1, 1, 1);
            newButton.SetActive(true);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
