/*
 * Puts the saved pants, jacket and label textures on this object's Renderer at Start, using
 * indices read from PlayerPrefs, which read as 0 when unset.
 */
using UnityEngine;

public class SwithTextureInChar : MonoBehaviour
{
    public TextureArray texArr;
    void Start() {
        ShowTextue(PlayerPrefs.GetInt("texture"));
        ShowPansTexture(PlayerPrefs.GetInt("texture_Pans"));
        ShowJacketTexture(PlayerPrefs.GetInt("texture_Jacket"));
        ShowLableTexture(PlayerPrefs.GetInt("texture_Lable"));
    }

    public void ShowTextue(int id) { 
    
    }

    public void ShowPansTexture(int id)
    {
        // Pants and jacket both index texArr.textures but go to material slots 1 and 2; labels use
        // slot 4 and the Lables array.
        this.GetComponent<Renderer>().materials[1].mainTexture = texArr.textures[id];
    }
    public void ShowJacketTexture(int id)
    {
        this.GetComponent<Renderer>().materials[2].mainTexture = texArr.textures[id];
    }

    public void ShowLableTexture(int id)
    {
        this.GetComponent<Renderer>().materials[4].mainTexture = texArr.Lables[id];
    }
}
