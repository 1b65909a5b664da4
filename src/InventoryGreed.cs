/*
 * Builds a shop grid and carries out purchases, sales and swaps of the player's item slots. On
 * enable it clears its children and spawns one slot per invent entry, with that entry's index as
 * the slot id. Inventory_item slots feed it shared state: ShowPreview sets nItem for BuyButton,
 * while dragging and hovering set draget and selected, which Drop passes to Buy. Player slots with
 * id 777 count as empty, and having no free one raises InventoryMaster.fuul.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryGreed : MonoBehaviour
{
    [System.Serializable]
    public class Description
    {
        public Text name;
        public Text desc;
        public Text price;
        public Image icon;
    }

    public Inventory[] invent;
    public Description description;
    public GameObject item;
    public Inventory_item draget;
    public Inventory_item selected;
    public Character_Stat character;
    public Inventory_item nItem;
    public Inventory_item[] playerItems;

    public void OpenShope()
    {
        // Destroy only takes effect after the current frame, so childCount stays fixed and every
        // old child is reached by index.
        for (int k = 0; k < this.transform.childCount; k++)
        {
            Destroy(this.transform.GetChild(k).gameObject);
        }
        for (int i = 0; i < invent.Length; i++)
        {
            GameObject g = Instantiate(item);
            g.transform.parent = this.transform;
            g.transform.localScale = new Vector3(1, 1, 1);
            g.GetComponent<Image>().sprite = invent[i].GetComponent<Inventory>().image;
            g.GetComponent<Inventory_item>().greed = GetComponent<InventoryGreed>();
            g.GetComponent<Inventory_item>().invImage.sprite = invent[i].GetComponent<Inventory>().image;
            // This index is what later looks up name, description and price in invent.
            g.GetComponent<Inventory_item>().id = i;
        }
    }
    void OnEnable()
    {
        OpenShope();
    }
    public void BuyButton()
    {
        // nItem stays null until some slot's ShowPreview has run.
        if (!nItem) return;

        // Money is checked first: with 100 money and a price of 60 the purchase goes ahead and
        // leaves 40.
        if (character.inventory.money >= invent[nItem.id].price)
        {
            Inventory_item freeSlot = null;
            // The first player slot with id 777 receives the item. If none is empty, the full sign
            // is raised and we return before any money is taken.
            for (int i = 0; i < playerItems.Length; i++)
            {
                if (playerItems[i].id == 777)
                {
                    freeSlot = playerItems[i];
                    break;
                }
            }
            if (freeSlot == null)
            {
                InventoryMaster.fuul = true;
                return;
            }
            character.AddMoney(-invent[nItem.id].price);
            freeSlot.gameObject.GetComponent<Image>().color = Color.white;
            freeSlot.gameObject.GetComponent<Image>().sprite = nItem.gameObject.GetComponent<Image>().sprite;
            freeSlot.id = nItem.id;
            // The bought Inventory goes into the first null tools entry; when none is null the
            // slot still changes but tools does not.
            for (int i = 0; i < character.inventory.tools.Length; i++)
            {
                if (!character.inventory.tools[i])
                {
                    character.inventory.tools[i] = invent[nItem.id];
                    break;
                }
            }
            character.inventEffect();
        }
    }
    public void Buy()
    {
        if (draget && selected)
        {
            // A shop slot dropped on an empty player slot is a purchase, with the same money check
            // as BuyButton.
            if (!draget.inevent && selected.inevent && selected.id == 777)
                if (character.inventory.money >= invent[draget.id].price)
                {
                    character.AddMoney(-invent[draget.id].price);
                    selected.gameObject.GetComponent<Image>().color = Color.white;
                    selected.gameObject.GetComponent<Image>().sprite = draget.gameObject.GetComponent<Image>().sprite;
                    selected.id = draget.id;
                    for (int i = 0; i < character.inventory.tools.Length; i++)
                    {
                        if (!character.inventory.tools[i])
                        {
                            character.inventory.tools[i] = invent[draget.id];
                            break;
                        }
                    }
                    character.inventEffect();
                }
            // Raises the full sign when an affordable shop item lands on a player slot and no
            // player slot has id 777; if another slot is free but the target is taken, nothing
            // happens.
            if (!draget.inevent && selected.inevent && character.inventory.money >= invent[draget.id].price
                && System.Array.TrueForAll(playerItems, p => p.id != 777))
                InventoryMaster.fuul = true;
            // Dropping a player item outside the player slots sells it for half price with integer
            // division, so a price of 75 refunds 37; the refund reads draget.id before it is reset
            // to 777.
            if (draget.inevent && !selected.inevent)
            {
                character.AddMoney(invent[draget.id].price / 2);
                draget.gameObject.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                for (int i = 0; i < character.inventory.tools.Length; i++)
                {
                    if (character.inventory.tools[i] && character.inventory.tools[i].Equals(invent[draget.id]))
                    {
                        character.inventory.tools[i] = null;
                        break;
                    }
                }
                draget.id = 777;
                character.inventEffect();
            }
            // Two player slots exchange sprite, id and colour through temporaries, so dragging
            // onto an empty slot moves the item and gives the source the empty slot's look.
            if (draget.inevent && selected.inevent)
            {
                Sprite draggedSprite = draget.gameObject.GetComponent<Image>().sprite;
                Color draggedColor = draget.gameObject.GetComponent<Image>().color;
                int draggedId = draget.id;
                draget.gameObject.GetComponent<Image>().sprite = selected.gameObject.GetComponent<Image>().sprite;
                draget.id = selected.id;
                draget.gameObject.GetComponent<Image>().color = selected.gameObject.GetComponent<Image>().color;

                selected.gameObject.GetComponent<Image>().sprite = draggedSprite;
                selected.id = draggedId;
                selected.gameObject.GetComponent<Image>().color = draggedColor;
                character.inventEffect();
            }
        }
        // Both are cleared even when no case matched, so a later drop never reuses a stale pair.
        draget = null;
        selected = null;
    }

}
