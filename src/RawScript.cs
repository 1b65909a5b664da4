/*
 * Drives one thumbnail in the texture shop. ShowTexture passes its ID and category Value to
 * TextureShow for a preview, and Apply, called every frame from Update, toggles its two markers.
 * Values 0, 1 and 2 match the pants, jacket and label keys.
 */
using UnityEngine;

public class RawScript : MonoBehaviour
{
    public int ID;
    public int Value;
    public TextureShow tS;

    public GameObject apply;
    public GameObject select;
    // Use this for initialization
    void Start()
    {

    }

    public void ShowTexture()
    {
        tS.ShowTextureOnChar(ID,Value);
    }

    public void Apply() {
        // boolArr holds 1 for an owned index, so apply marks textures already bought.
        if (tS.boolArr[ID] == 1)
        {
            apply.SetActive(true);
        }
        else
        {
            apply.SetActive(false);
        }

        // select shows only when the saved choice for this category equals ID; any other Value
        // leaves select as it was.
        switch (Value)
        { 
            case 0: 
                 if(PlayerPrefs.GetInt("texture_Pans")==ID)
                 {
                     select.SetActive(true);
                 }else{
                     select.SetActive(false);
                 }
                break;
            case 1:
                 if(PlayerPrefs.GetInt("texture_Jacket")==ID)
                 {
                     select.SetActive(true);
                 }else{
                     select.SetActive(false);
                 }
                break;
            case 2:
                 if(PlayerPrefs.GetInt("texture_Lable")==ID)
                 {
                     select.SetActive(true);
                 }else{
                     select.SetActive(false);
                 }
                break;
        }
    }

    void Update() {
        Apply();
    }
}
