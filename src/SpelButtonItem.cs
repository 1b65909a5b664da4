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
        // Opens only when the level text has no "0" anywhere; e.g. "10" also keeps it closed.
        if (!level.text.Contains("0"))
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
