/*
 * Sets up Reign in-app purchasing for every item in IAPController.Items and routes purchase
 * results back to each item. The first instance survives scene loads, and duplicates destroy
 * themselves without clearing Instance. Awake builds one product list shared by all store backends
 * and delays Init by two seconds. Once init reports back, product info fills each item's
 * FormattedPrice, and Buy forwards the store result to the item's Callback. Log appends to a
 * TextLog UI text only when IsLog is set.
 */
using System;
using System.Linq;
using UnityEngine;

using UnityEngine.UI;

public class IAPManager : MonoBehaviour
{
    public static IAPManager instance
    {
        get
        {
            return Instance;
        }
    }

    public string Base64Key;
    public bool IsLog;

    private Text _logText;

    private static IAPManager Instance;
    private IAPManager() { }

    public delegate void BuyCallbackMethod(string inAppID, string receipt, bool succeeded);

    /// <summary>
    /// True only on the kept instance, so a destroyed duplicate's OnDestroy leaves the live
    /// Instance in place.
    /// </summary>
    private bool canDestroy;

    private Reign.InAppPurchaseDesc desc;

    public void Log(string text)
    {
        if (IsLog)
        {
            if (_logText == null)
            {
                // Looked up once, then cached in _logText.
                _logText = GameObject.Find("TextLog").GetComponent<Text>();
            }

            if (_logText != null)
            {
                _logText.text = _logText.text + "\n" + text;
            }
        }
    }

    void Awake()
    {
        if (Instance != null)
        {
            canDestroy = false;
			Destroy(this.gameObject);
            return;
        }

        canDestroy = true;
        
        Instance = this;

		DontDestroyOnLoad(this.gameObject);

        Log("IAPController.Items.Count = " + IAPController.Items.Count);
        // Sized from the count before the loop and filled in dictionary order, one slot per item.
        var array = new Reign.InAppPurchaseID[IAPController.Items.Count];

        var currency = "$";

        var i = 0;
        foreach (var item in IAPController.Items.Values)
        {
            // Every product is declared with 1.99 and "$"; the store's own formatted price comes
            // later from ProductInfoCallback. Consumable maps to Consumables and any other type to
            // NonConsumables.
            array[i] = new Reign.InAppPurchaseID(item.Id, 1.99m, currency, item.IapItemType == IAPItem.IAPItemType.Consumable ? Reign.InAppPurchaseTypes.Consumables : Reign.InAppPurchaseTypes.NonConsumables);
            i++;
            Log("item.Id = " + item.Id);
        }

        desc = new Reign.InAppPurchaseDesc();
        desc.Testing = false;
        desc.ClearNativeCache = false;
        desc.Editor_InAppIDs = array;

        desc.WinRT_InAppPurchaseAPI = Reign.InAppPurchaseAPIs.MicrosoftStore;
        desc.WinRT_MicrosoftStore_InAppIDs = array;

        desc.WP8_InAppPurchaseAPI = Reign.InAppPurchaseAPIs.MicrosoftStore;
        desc.WP8_MicrosoftStore_InAppIDs = array;

        desc.BB10_InAppPurchaseAPI = Reign.InAppPurchaseAPIs.BlackBerryWorld;
        desc.BB10_BlackBerryWorld_InAppIDs = array;

        desc.iOS_InAppPurchaseAPI = Reign.InAppPurchaseAPIs.AppleStore;
        desc.iOS_AppleStore_InAppIDs = array;
        desc.iOS_AppleStore_SharedSecretKey = string.Empty;
        
        desc.Android_InAppPurchaseAPI = Reign.InAppPurchaseAPIs.GooglePlay;
        desc.Android_GooglePlay_InAppIDs = array;
        desc.Android_GooglePlay_Base64Key = Base64Key;
        Log("Base64 key = " + Base64Key);
        desc.Android_Amazon_InAppIDs = array;

        desc.Android_Samsung_InAppIDs = array;
        desc.Android_Samsung_ItemGroupID = string.Empty;

        //prevent crash on start
        Invoke("_init", 2.0f);
    }

    /// <summary>
    /// Reads the desc field, so Awake must finish filling it before the delayed call runs.
    /// </summary>
    void _init()
    {
        Reign.InAppPurchaseManager.Init(desc, createdCallback);
    }

    public static void BuyIAP(string itemId, BuyCallbackMethod callback)
    {
        // Buys by raw id and reports only to the given delegate, so item callbacks and logging are
        // bypassed.
        Reign.InAppPurchaseManager.MainInAppAPI.Buy(itemId, (id, receipt, succeeded) => callback(id, receipt, succeeded));
    }


    void OnDestroy()
    {
        if (!canDestroy)
            return;
        Instance = null;
    }

    /// <summary>
    /// Requests product info whatever value succeeded has.
    /// </summary>
    void createdCallback(bool succeeded)
    {
        Log("IAP Init Success");
        Reign.InAppPurchaseManager.MainInAppAPI.GetProductInfo(ProductInfoCallback);
    }



    public void Start()
    {
    }

    void ProductInfoCallback(Reign.InAppPurchaseInfo[] priceInfos, bool succeeded)
    {
        Log("ProductInfoCallback status = " + succeeded);

        // For each item, the first product with a matching id sets its price; unmatched items keep
        // their previous FormattedPrice, which starts as null.
        foreach (var item in IAPController.Items.Values)
        {
            foreach (var priceInfo in priceInfos)
            {
                if (priceInfo.ID.Equals(item.Id))
                {
                    item.FormattedPrice = priceInfo.FormattedPrice;
                    IAPManager.instance.Log(item.Id+":"+item.FormattedPrice);
                    break;
                }
            }
        }
    }

    public void Buy(IAPItem item)
    {
        // The lambda captures item, so each result reaches the item that was bought even when
        // several purchases are pending.
        Reign.InAppPurchaseManager.MainInAppAPI.Buy(item.Id, (string id, string receipt, bool succeeded) =>
        {
            Log("Callback id = " + id + "; status = " + succeeded + "; recipt = " + receipt);
            item.Callback(receipt, succeeded);
        });
    }
}
