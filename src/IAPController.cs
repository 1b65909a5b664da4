/*
 * Maps each of five money packs to an IAPItem built from its product ID string and hands the
 * chosen one to the IAPManager singleton to buy.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The money packs on sale, one consumable IAPItem each, bought through IAPManager.
/// </summary>
public class IAPController : MonoBehaviour
{
    public enum Item
    {
        Money100,
        Money200,
        Money400,
        Money800,
        Money1600
    }

    public delegate void BuyCallback(string receipt, bool succeeded);

    public static Dictionary<Item, IAPItem> Items = new Dictionary<Item, IAPItem>
    {
        { Item.Money100, new IAPItem("money100") },
        { Item.Money200, new IAPItem("money200") },
        { Item.Money400, new IAPItem("money400") },
        { Item.Money800, new IAPItem("money800") },
        { Item.Money1600, new IAPItem("money1600") }
    };

    public void Buy(Item item)
    {
        // Every Item value has an entry, so this lookup can fail only for an integer cast outside
        // the enum.
        IAPManager.instance.Buy(Items[item]);
    }
}
