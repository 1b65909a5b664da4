/*
 * Lets the player assign the selected skill button (buttonIndex) to a slot. The slot array
 * "plaser" holds, for each slot, an index into buttons. Selected edits a working copy and redraws
 * the slot sprites. Apply saves it through DataBase, has PlaseSwaper rebuild the in-game slots and
 * then closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpelButtonPanel : MonoBehaviour {
    public GameObject[] buttons;
    public GameObject[] plase;
    public GameObject[] gamePlase;
    public PlaseSwaper ps;
    public int buttonIndex;
    public Image revImage;
    private int plaseIndex;
    public int[] plaser;
    private bool select;
	// Use this for initialization
	void Start () {
        // On the first run every slot is stored as index 0.
        if (PlayerPrefs.GetInt("plaserAdd") != 1)
        {
            DataBase.SetIntArray(new int[plase.Length], "plaser");
            PlayerPrefs.SetInt("plaserAdd", 1);
        }
            plaser = DataBase.GetIntArray("plaser");
	}
    public void Back()
    {
        gameObject.SetActive(false);
    }
    public void load()
    {
        plaser = DataBase.GetIntArray("plaser");
        for (int i = 0; i < plase.Length; i++)
        {
            plase[i].GetComponent<Button>().image.sprite = buttons[plaser[i]].GetComponent<Button>().image.sprite;
        }
    }
    private void localLoad()
    {
        for (int i = 0; i < plase.Length; i++)
        {
            plase[i].GetComponent<Button>().image.sprite = buttons[plaser[i]].GetComponent<Button>().image.sprite;
        }
    }
    public void Selected(int index)
    {
        plaseIndex = index;
        // A button may sit in only one slot: with plaser (3, 0, 5), buttonIndex 3 and slot 2, the
        // result is (0, 0, 3).
        for (int i = 0; i < plaser.Length; i++)
        {
            if (plaser[i] == buttonIndex)
            {
                plaser[i] = 0;
            }
        }
        plase[plaseIndex].GetComponent<Button>().image.sprite = revImage.sprite;
        plaser[plaseIndex] = buttonIndex;
        select = true;
        localLoad();
    }
    public void Apply()
    {
        // Apply does nothing until a slot has been chosen.
        if (select)
        {
            plaser[plaseIndex] = buttonIndex;
            DataBase.SetIntArray(plaser, "plaser");
            select = false;
            ps.LoadPlase();
            Back();
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
