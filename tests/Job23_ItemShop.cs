/*
 * Runs the item shop through buying, dragging, swapping and selling, checking the hero's money and
 * stats after each step. Shop builds a grid of two items, sword and armor, whose cells come from a
 * prefab, plus three player slots preset to id 777, which the checks treat as empty. A slot
 * holding the sword reads id 0 and one holding the armor reads 1. Buying happens through
 * greed.BuyButton after a preview or by dropping a shop cell onto a slot, and dropping a slot onto
 * a shop cell sells its item.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job23_ItemShop : SceneTest
{
    InventoryGreed greed;
    Character_Stat hero;
    /// <summary>
    /// slots are the player's three slots; cells are the shop cells read from the grid once Shop
    /// has run.
    /// </summary>
    Inventory_item[] slots = new Inventory_item[3], cells;
    Inventory sword, armor;
    GameObject canvas;

    static Text Txt() { return Make("text", typeof(Text)).GetComponent<Text>(); }

    static Inventory Item(string name, int price, float damage, float hp)
    {
        Inventory i = Make(name, typeof(Inventory)).GetComponent<Inventory>();
        i.price = price; i.damage = damage; i.hp = hp; i.nameInv = name; i.description = name + "!";
        i.image = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0, 0));
        return i;
    }

    static Inventory_item Cell(string name, Transform parent)
    {
        GameObject c = Make(name, typeof(Image), typeof(Inventory_item));
        c.transform.parent = parent;
        c.GetComponent<Inventory_item>().invImage = c.GetComponent<Image>();
        return c.GetComponent<Inventory_item>();
    }

    /// <summary>
    /// The shop panel stays hidden through the first frame and is shown only afterwards; cells is
    /// read after that, in grid order with the sword first.
    /// </summary>
    void Shop(int money)
    {
        hero = T7.Hero("Player", true, 100, money);
        canvas = Make("Canvas");
        GameObject panel = Make("ShopPanel"), grid = Make("grid");
        panel.transform.parent = canvas.transform;
        panel.SetActive(false);
        grid.transform.parent = panel.transform;
        greed = grid.AddComponent<InventoryGreed>();
        greed.invent = new[] { sword = Item("sword", 100, 10, 0), armor = Item("armor", 25, 0, 50) };
        greed.item = Host.Prefab(Cell("cell", null).gameObject);
        greed.character = hero;
        greed.description = new InventoryGreed.Description { name = Txt(), desc = Txt(), price = Txt(), icon = Make("icon", typeof(Image)).GetComponent<Image>() };
        for (int i = 0; i < 3; i++)
        {
            slots[i] = Cell("slot", panel.transform);
            // id 777 marks a slot the checks read as empty, and inevent and greed tie the slot to
            // the shop.
            slots[i].inevent = true; slots[i].id = 777; slots[i].greed = greed;
            slots[i].invImage = Make("icon", typeof(Image)).GetComponent<Image>();
            // A transparent slot image is the empty look; buying turns it white and gives it the
            // item's sprite.
            slots[i].GetComponent<Image>().color = new Color(0, 0, 0, 0);
        }
        greed.playerItems = slots;
        Host.Frame();
        panel.SetActive(true);
        cells = grid.GetComponentsInChildren<Inventory_item>();
    }

    /// <summary>
    /// Starts dragging from one cell, chooses the other as the target, then drops.
    /// </summary>
    static void DragDrop(Inventory_item from, Inventory_item to) { from.Drug(); to.Select(); from.Drop(); }

    int[] Ids() { return new[] { slots[0].id, slots[1].id, slots[2].id }; }

    [Fact]
    public void ShopPreviewsBuysDragsSwapsAndSellsWithHeroStatsFollowing()
    {
        Shop(200);
        Button buy = Make("buy", typeof(Image), typeof(Button)).GetComponent<Button>();
        buy.onClick.AddListener(greed.BuyButton);
        Assert.Equal(2, cells.Length);
        Assert.Equal(armor.image, cells[1].GetComponent<Image>().sprite);
        cells[0].ShowPreview();
        Assert.Equal("sword sword! 100", greed.description.name.text + " " + greed.description.desc.text + " " + greed.description.price.text);
        Assert.Equal(sword.image, greed.description.icon.sprite);
        // Buying the previewed sword: 200 - 100 leaves 100, slot 0 takes id 0, and damage reads 30
        // with the sword's 10 included.
        buy.onClick.Invoke();
        Assert.Equal(100, hero.inventory.money);
        Assert.Equal(new[] { 0, 777, 777 }, Ids());
        Assert.Equal(sword.image, slots[0].GetComponent<Image>().sprite);
        Assert.Equal(Color.white, slots[0].GetComponent<Image>().color);
        Assert.Equal(30f, hero.st.damage);

        Host.SetMouse(new Vector3(50, 60, 0));
        // While it is dragged, a copy is added as the canvas's second child and follows the mouse
        // to (70, 80).
        cells[1].Drug();
        Host.SetMouse(new Vector3(70, 80, 0));
        Host.Frame();
        Assert.Equal(new Vector3(70, 80, 0), canvas.transform.GetChild(1).position);
        slots[2].Select();
        // Dropping the armor on slot 2 buys it: 100 - 25 leaves 75, the dragged copy is removed,
        // and maxhp reads 150 with the armor's 50.
        cells[1].Drop();
        Host.Frame();
        Assert.Equal(1, canvas.transform.childCount);
        Assert.Equal(75, hero.inventory.money);
        Assert.Equal(new[] { 0, 777, 1 }, Ids());
        Assert.Equal(150f, hero.st.maxhp);

        // Moving the armor from slot 2 to the empty slot 1 swaps their ids and images and leaves
        // maxhp unchanged.
        DragDrop(slots[2], slots[1]);
        Assert.Equal(new[] { 0, 1, 777 }, Ids());
        Assert.Equal(armor.image, slots[1].GetComponent<Image>().sprite);
        Assert.Equal(0f, slots[2].GetComponent<Image>().color.a);
        Assert.Equal(150f, hero.st.maxhp);

        // Dropping slot 1 on a shop cell sells the armor: money rises from 75 to 87, maxhp falls
        // back to 100, and tools keeps only the sword among its six entries.
        DragDrop(slots[1], cells[0]);
        Assert.Equal(87, hero.inventory.money);
        Assert.Equal(new[] { 0, 777, 777 }, Ids());
        Assert.Equal(100f, hero.st.maxhp);
        Assert.Equal(new Inventory[] { sword, null, null, null, null, null }, hero.inventory.tools);
    }

    [Fact]
    public void BuysWithoutPreviewMoneyOrFreeSlotTakeNothing()
    {
        Shop(120);
        // With nothing previewed yet, nothing is bought.
        greed.BuyButton();
        Assert.Equal(120, hero.inventory.money);
        cells[0].ShowPreview();
        // With 120, the first sword buy leaves 20 and the second finds too little money; the armor
        // drag at 20 fails as well.
        greed.BuyButton();
        greed.BuyButton();
        DragDrop(cells[1], slots[1]);
        Assert.Equal(20, hero.inventory.money);
        Assert.Equal(new[] { 0, 777, 777 }, Ids());
        hero.AddMoney(100);
        // Back at 120, dropping the armor on slot 0, which holds the sword, buys nothing. Three
        // armor buys then fill slots 1 and 2 for 50 in total, and the third finds no free slot,
        // leaving 70.
        DragDrop(cells[1], slots[0]);
        Assert.False(InventoryMaster.fuul);
        cells[1].ShowPreview();
        for (int i = 0; i < 3; i++) greed.BuyButton();
        Assert.Equal(70, hero.inventory.money);
        Assert.Equal(new[] { 0, 1, 1 }, Ids());
    }

    [Fact]
    public void MasterNumbersItemsAndShowsTheFullSignWhenABuyFindsNoFreeSlot()
    {
        Shop(100);
        InventoryMaster m = Make("master", typeof(InventoryMaster)).GetComponent<InventoryMaster>();
        m.Inventories = new[] { sword.gameObject, armor.gameObject };
        m.ind = Make("full");
        m.ind.SetActive(false);
        Host.Frame();
        // After the master's first frame the armor, second in Inventories, reads ID 1.
        Assert.Equal(1, armor.ID);
        // Setting every id to 0 makes all three slots count as taken.
        foreach (Inventory_item s in slots) s.id = 0;
        DragDrop(cells[1], slots[0]);
        Host.Frame();
        // The full sign shows after a drop that found no free slot, while the static fuul flag
        // reads false again.
        Assert.True(m.ind.activeSelf && !InventoryMaster.fuul);
        m.ind.SetActive(false);
        cells[1].ShowPreview();
        // A buy through the preview with no free slot also shows the sign and leaves the money at
        // 100.
        greed.BuyButton();
        Host.Frame();
        Assert.True(m.ind.activeSelf);
        Assert.Equal(new[] { 0, 0, 0, 100 }, new[] { slots[0].id, slots[1].id, slots[2].id, hero.inventory.money });
    }
}
