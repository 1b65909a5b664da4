// Stand-in for the Reign plug-in's in-app purchases (outside code): a store that charges nothing.
// Every purchase answers unpaid, except the one right after the host's/test's TestPayNextPurchase().
using System.Globalization;

namespace Reign
{
    public enum InAppPurchaseTypes { NonConsumables, Consumables }
    public enum InAppPurchaseAPIs { MicrosoftStore, BlackBerryWorld, AppleStore, GooglePlay }

    public delegate void InAppPurchaseCreatedCallbackMethod(bool succeeded);
    public delegate void InAppPurchaseGetProductInfoCallbackMethod(InAppPurchaseInfo[] priceInfos, bool succeeded);
    public delegate void InAppPurchaseBuyCallbackMethod(string inAppID, string receipt, bool succeeded);

    public class InAppPurchaseID
    {
        public string ID;
        public decimal Price;
        public string CurrencySymbol;
        public InAppPurchaseTypes Type;

        public InAppPurchaseID(string id, decimal price, string currencySymbol, InAppPurchaseTypes type)
        {
            ID = id; Price = price; CurrencySymbol = currencySymbol; Type = type;
        }
    }

    public class InAppPurchaseInfo
    {
        public string ID;
        public string FormattedPrice;
    }

    public class InAppPurchaseDesc
    {
        public bool Testing, ClearNativeCache;
        public InAppPurchaseID[] Editor_InAppIDs, WinRT_MicrosoftStore_InAppIDs, WP8_MicrosoftStore_InAppIDs, BB10_BlackBerryWorld_InAppIDs,
            iOS_AppleStore_InAppIDs, Android_GooglePlay_InAppIDs, Android_Amazon_InAppIDs, Android_Samsung_InAppIDs;
        public InAppPurchaseAPIs WinRT_InAppPurchaseAPI, WP8_InAppPurchaseAPI, BB10_InAppPurchaseAPI, iOS_InAppPurchaseAPI, Android_InAppPurchaseAPI;
        public string iOS_AppleStore_SharedSecretKey, Android_GooglePlay_Base64Key, Android_Samsung_ItemGroupID;
    }

    // The store as seen from the editor: it sells the desc's Editor_InAppIDs.
    public class InAppPurchaseAPI
    {
        readonly InAppPurchaseID[] ids;

        internal InAppPurchaseAPI(InAppPurchaseDesc desc) { ids = desc.Editor_InAppIDs ?? new InAppPurchaseID[0]; }

        // One info per ID, its price formatted from the ID's currency symbol and price, e.g. "$1.99".
        public void GetProductInfo(InAppPurchaseGetProductInfoCallbackMethod callback)
        {
            var infos = new InAppPurchaseInfo[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                infos[i] = new InAppPurchaseInfo { ID = ids[i].ID, FormattedPrice = ids[i].CurrencySymbol + ids[i].Price.ToString(CultureInfo.InvariantCulture) };
            if (callback != null) callback(infos, true);
        }

        // Unpaid (no receipt) unless TestPayNextPurchase() was called and the ID is on sale.
        public void Buy(string inAppID, InAppPurchaseBuyCallbackMethod purchasedCallback)
        {
            bool paid = InAppPurchaseManager.payNext && System.Array.Exists(ids, x => x.ID == inAppID);
            InAppPurchaseManager.payNext = false;
            if (purchasedCallback != null) purchasedCallback(inAppID, paid ? "stand-in receipt " + inAppID : null, paid);
        }
    }

    public static class InAppPurchaseManager
    {
        public static InAppPurchaseAPI MainInAppAPI { get; private set; }
        internal static bool payNext;

        static void ResetState() { MainInAppAPI = null; payNext = false; }

        public static InAppPurchaseAPI Init(InAppPurchaseDesc desc, InAppPurchaseCreatedCallbackMethod createdCallback)
        {
            MainInAppAPI = new InAppPurchaseAPI(desc);
            if (createdCallback != null) createdCallback(true);
            return MainInAppAPI;
        }

        // Not Reign API: the host's/test's hook standing for a player who pays. Only the next Buy
        // answers paid. Nothing in the game, its examples or its settings may call it.
        public static void TestPayNextPurchase() { payNext = true; }
    }
}
