/*
 * Shows a message by enabling this object and setting its Text; End hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneInfo : MonoBehaviour {

    public void Use(string s)
    {
        gameObject.SetActive(true);
        GetComponent<Text>().text = s;
    }
    public void End()
    {
        gameObject.SetActive(false);
    }
}
