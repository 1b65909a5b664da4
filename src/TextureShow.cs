/*
 * Runs the clothing shop screen. Start fills three panels with thumbnail items wired back to this
 * component, then loads the ownership flags. A thumbnail click calls ShowTextureOnChar, which
 * previews the texture, records it in curentID and curentValue and shows its price. BuyTexture and
 * Changeskin act on that recorded pick, so a preview has to come first. exit restores the saved
 * textures.
 */
using UnityEngine;

public class TextureShow : MonoBehaviour
{
    public Transform artPanel;
    public Transform JacketArtPanel;
    public Transform LebaleArtPanel;
    public Transform Buttons;

    public GameObject itemForTexture;
    public GameObject inappPanel;
    public TextureArray texArr;
    public int[] boolArr;

    public SwithTextureInChar Char;

    public UnityEngine.UI.Text price;
    public UnityEngine.UI.Text price_1;
    public UnityEngine.UI.Text price_2;

    public GameObject noMan;
    public GameObject buy;

    private bool najal = false;
    private bool vkluchil = false;

    void Start() {
        price.gameObject.SetActive(false);
        price_1.gameObject.SetActive(false);
        price_2.gameObject.SetActive(false);
        // Each item gets its index as ID and a category as Value (0 pants, 1 jacket, 2 label); the
        // first two loops share the textures list.
        for (int i = 0; i < texArr.textures.Length; i++) {
            GameObject itemTex = (GameObject)Instantiate(itemForTexture);
            itemTex.GetComponent<UnityEngine.UI.RawImage>().texture = texArr.textures[i];
            itemTex.transform.parent = artPanel;
            // Setting transform.parent keeps world scale, so scale is reset to 1 to stop the
            // panel's scale carrying over.
            itemTex.transform.localScale = new Vector3(1, 1, 1);
            itemTex.GetComponent<RawScript>().tS = this.GetComponent<TextureShow>();
            itemTex.GetComponent<RawScript>().ID = i;
            itemTex.GetComponent<RawScript>().Value = 0;
        }
        for (int i = 0; i < texArr.textures.Length; i++)
        {
            GameObject itemTex = (GameObject)Instantiate(itemForTexture);
            itemTex.GetComponent<UnityEngine.UI.RawImage>().texture = texArr.textures[i];
            itemTex.transform.parent = JacketArtPanel;
            itemTex.transform.localScale = new Vector3(1, 1, 1);
            itemTex.GetComponent<RawScript>().tS = this.GetComponent<TextureShow>();
            itemTex.GetComponent<RawScript>().ID = i;
            itemTex.GetComponent<RawScript>().Value = 1;
        }
        for (int i = 0; i < texArr.Lables.Length; i++)
        {
            GameObject itemTex = (GameObject)Instantiate(itemForTexture);
            itemTex.GetComponent<UnityEngine.UI.RawImage>().texture = texArr.Lables[i];
            itemTex.transform.parent = LebaleArtPanel;
            itemTex.transform.localScale = new Vector3(1, 1, 1);
            itemTex.GetComponent<RawScript>().tS = this.GetComponent<TextureShow>();
            itemTex.GetComponent<RawScript>().ID = i;
            itemTex.GetComponent<RawScript>().Value = 2;
        }
        TextureArrayDetecter();
    }

    public void TextureArrayDetecter() {
        // On first run the flag reads 0, so a zeroed ownership array sized to texArr.textures is
        // saved once and the flag set to 1; later runs just load it.
        if (PlayerPrefs.GetInt("textureArrayAdded") == 0)
        {
            int[] arrbool = new int[texArr.textures.Length];
            for (int i = 0; i < arrbool.Length; i++)
            {
                arrbool[i] = 0;
            }
            DataBase.SetIntArray(arrbool, "BoolTextureArray");
            PlayerPrefs.SetInt("textureArrayAdded", 1);
        }
        boolArr = DataBase.GetIntArray("BoolTextureArray");
    }

    public void openInApp() {
        inappPanel.SetActive(true);
    }

    public void ShowTextureOnChar(int id,int value) {
        switch (value) { 
            case 0:
                Char.ShowPansTexture(id);
                break;
            case 1:
                Char.ShowJacketTexture(id);
                break;
            case 2:
                Char.ShowLableTexture(id);
                break;
        }
        curentID = id;
        curentValue = value;

        price.gameObject.SetActive(true);
        price_1.gameObject.SetActive(true);
        price_2.gameObject.SetActive(true);
        // Price is index times 100: index 0 is free and index 3 costs 300.
        price.text = (id*100).ToString();
        price_1.text = (id * 100).ToString();
        price_2.text = (id * 100).ToString();
    }

    public void exit() {
        Char.ShowPansTexture(PlayerPrefs.GetInt("texture_Pans"));
        Char.ShowJacketTexture(PlayerPrefs.GetInt("texture_Jacket"));
        Char.ShowLableTexture(PlayerPrefs.GetInt("texture_Lable"));
    }

    public void BuyTexture() {
        shope shop = new shope();
        // With 250 in "many", curentID 2 succeeds and 200 is deducted, while curentID 3 opens the
        // in-app panel instead.
        if (PlayerPrefs.GetInt("many")>=(curentID*100))
        {
            int[] arr = DataBase.GetIntArray("BoolTextureArray");
            // Ownership is keyed by index alone, so one flag covers that index in all three
            // categories; an owned pick is not charged again but still shows buy.
            if (arr[curentID] == 0)
            {
                boolArr[curentID] = 1;
                DataBase.SetIntArray(boolArr, "BoolTextureArray");
                shop.AddMany(-(curentID * 100));
            }
            buy.SetActive(true);
        }
        else
        {
            noMan.SetActive(true);
            openInApp();
        }
        this.GetComponent<shope>().ShowMany();   
    }

    public void Changeskin() {
        int[] arr = DataBase.GetIntArray("BoolTextureArray");
        // The saved choice changes only for an owned index.
        if (arr[curentID] == 1)
        {
            switch (curentValue)
            {
                case 0:
                    PlayerPrefs.SetInt("texture_Pans", curentID);
                    break;
                case 1:
                    PlayerPrefs.SetInt("texture_Jacket", curentID);
                    break;
                case 2:
                    PlayerPrefs.SetInt("texture_Lable", curentID);
                    break;
            }
        }
    }
    public GameObject[] Panels;
    /// <summary>
    /// value indexes Panels, and the category buttons stay hidden while a panel is open.
    /// </summary>
    public void openVaulepanel(int value) {
        Buttons.gameObject.SetActive(false);
        Panels[value].SetActive(true);
    }

    /// <summary>
    /// Both stay 0 until a preview, so buying first acts on index 0 of the pants category.
    /// </summary>
    int curentID;
    int curentValue;
    public void CloseValuePanel() {
        for (int i = 0; i < Panels.Length; i++) {
            Panels[i].SetActive(false);
        }
        Buttons.gameObject.SetActive(true);
    }

    void Update() {
        
    }
}
