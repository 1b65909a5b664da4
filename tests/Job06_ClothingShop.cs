/*
 * Tests the clothing shop. Build sets the saved money, makes an item prefab that previews its
 * texture when clicked, and builds a shop with one panel each for pants, jackets and labels. It
 * also builds a character whose renderer has five materials and which is driven by
 * SwithTextureInChar through the same TextureArray. The tests click items to preview, buy, wear or
 * leave, then check the money under "many", the status panels and the texture on each material
 * slot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job06_ClothingShop : SceneTest
{
    /// <summary>
    /// Three textures give three items on each of the pants and jacket panels, and two labels give
    /// two label items.
    /// </summary>
    Texture[] tex = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
    Texture[] labels = { new Texture2D(1, 1), new Texture2D(1, 1) };
    TextureShow shop;
    Renderer body;
    Button buy, wear, exit;

    static Button Btn(UnityEngine.Events.UnityAction a)
    {
        Button b = Make("Button", typeof(Image), typeof(Button)).GetComponent<Button>();
        b.onClick.AddListener(a);
        return b;
    }

    static Text Label() { return Make("Text", typeof(Text)).GetComponent<Text>(); }
    /// <summary>
    /// Creates the object inactive so that components added next start only on activation.
    /// </summary>
    static GameObject Off(string name) { GameObject go = Make(name); go.SetActive(false); return go; }

    /// <summary>
    /// The test reads material slot 1 as pants, slot 2 as jacket and slot 4 as label. A Body built
    /// after the shop is closed must pick up the saved choice on its first frame.
    /// </summary>
    Renderer Body()
    {
        GameObject go = Off("Char");
        Renderer r = go.AddComponent<Renderer>();
        Material[] m = new Material[5];
        for (int i = 0; i < 5; i++) m[i] = new Material(Shader.Find("Standard"));
        r.materials = m;
        go.AddComponent<SwithTextureInChar>().texArr = shop.texArr;
        go.SetActive(true);
        return r;
    }

    void Build(int money)
    {
        PlayerPrefs.SetInt("many", money);
        GameObject item = Host.Prefab("Item");
        item.AddComponent<RawImage>();
        RawScript raw = item.AddComponent<RawScript>();
        (raw.apply = new GameObject("Apply")).transform.SetParent(item.transform);
        (raw.select = new GameObject("Select")).transform.SetParent(item.transform);
        item.AddComponent<Button>().onClick.AddListener(raw.ShowTexture);

        GameObject go = Off("Shop");
        shop = go.AddComponent<TextureShow>();
        go.AddComponent<shope>().manyText = Label();
        shop.itemForTexture = item;
        shop.texArr = Make("Textures").AddComponent<TextureArray>();
        shop.texArr.textures = tex;
        shop.texArr.Lables = labels;
        shop.artPanel = Make("Pants").transform; shop.JacketArtPanel = Make("Jackets").transform; shop.LebaleArtPanel = Make("Labels").transform;
        shop.price = Label(); shop.price_1 = Label(); shop.price_2 = Label();
        shop.noMan = Off("NoMoney");
        shop.buy = Off("Bought");
        shop.inappPanel = Off("InApp");
        body = Body();
        shop.Char = body.GetComponent<SwithTextureInChar>();
        buy = Btn(shop.BuyTexture); wear = Btn(shop.Changeskin); exit = Btn(shop.exit);
        go.SetActive(true);
        // One frame lets the shop fill its three panels and dress the character with the first
        // items.
        Host.Frame();
    }

    Texture Worn(Renderer r, int slot) { return r.materials[slot].mainTexture; }
    static GameObject Item(Transform panel, int i) { return panel.GetChild(i).gameObject; }
    static void Click(GameObject item) { item.GetComponent<Button>().onClick.Invoke(); }

    [Fact]
    public void PreviewBuyAndWearPantsThenCharacterWearsThem()
    {
        Build(150);
        Assert.Equal(3, shop.artPanel.childCount);
        Assert.Equal(3, shop.JacketArtPanel.childCount);
        Assert.Equal(2, shop.LebaleArtPanel.childCount);
        Assert.Same(tex[0], Worn(body, 1));
        Assert.Same(labels[0], Worn(body, 4));
        Click(Item(shop.artPanel, 1));
        Assert.Same(tex[1], Worn(body, 1));
        // The shown price is 100, so buying with 150 leaves 50, both in PlayerPrefs and in the
        // money text.
        Assert.Equal("100", shop.price.text);
        buy.onClick.Invoke();
        Assert.Equal(50, PlayerPrefs.GetInt("many"));
        Assert.Equal("50", shop.GetComponent<shope>().manyText.text);
        Assert.True(shop.buy.activeSelf);
        wear.onClick.Invoke();
        Host.Frame();
        // After wearing, only the worn item shows its apply and select marks, and the item worn
        // before loses both.
        RawScript worn = Item(shop.artPanel, 1).GetComponent<RawScript>(), old = Item(shop.artPanel, 0).GetComponent<RawScript>();
        Assert.True(worn.apply.activeSelf && worn.select.activeSelf);
        Assert.False(old.apply.activeSelf || old.select.activeSelf);
        exit.onClick.Invoke();
        Assert.Same(tex[1], Worn(body, 1));
        Renderer next = Body();
        Host.Frame();
        Assert.Same(tex[1], Worn(next, 1));
    }

    [Fact]
    public void ShortOfMoneyOpensInAppUnownedIsNotKeptAndOwnedIsNotChargedAgain()
    {
        Build(50);
        // Jacket 2 costs more than the 50 available, so buying opens the no-money and in-app
        // panels and charges nothing.
        Click(Item(shop.JacketArtPanel, 2));
        Assert.Same(tex[2], Worn(body, 2));
        buy.onClick.Invoke();
        Assert.True(shop.noMan.activeSelf && shop.inappPanel.activeSelf);
        Assert.False(shop.buy.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("many"));
        // Wearing an unbought item saves no "texture_Jacket" key, and leaving puts tex[0] back on.
        wear.onClick.Invoke();
        Assert.False(PlayerPrefs.HasKey("texture_Jacket"));
        exit.onClick.Invoke();
        Assert.Same(tex[0], Worn(body, 2));

        // From 250, buying label 1 twice charges only once (250 - 100 = 150), and wearing saves
        // index 1 under "texture_Lable".
        PlayerPrefs.SetInt("many", 250);
        Click(Item(shop.LebaleArtPanel, 1));
        Assert.Same(labels[1], Worn(body, 4));
        buy.onClick.Invoke();
        buy.onClick.Invoke();
        wear.onClick.Invoke();
        Assert.Equal(150, PlayerPrefs.GetInt("many"));
        Assert.Equal(1, PlayerPrefs.GetInt("texture_Lable"));
    }
}
