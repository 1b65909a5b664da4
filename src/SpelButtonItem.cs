using UnityEngine;
using UnityEngine.UI;

public class SpelButtonItem : MonoBehaviour {
    public int index;
    public Text level;
    public SpelButtonPanel Panel;
    // Use this for initialization
    void Start () {

	}
    public void OpenPanel()
    {
        // Opens unless the level text is "0" (the skill not learnt yet); "10" opens it.
        if (level.text != "0")
        {
            Panel.gameObject.SetActive(true);
            Panel.revImage.sprite = GetComponent<Button>().image.sprite;
            Panel.buttonIndex = index;
            Panel.load();
        }
    }
	// Update is called once per frame
	void Update () {
	}
}
