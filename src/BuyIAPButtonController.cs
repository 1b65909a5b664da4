/*
 * Shows an item's price on a button label and buys the item on click, rereading the price because
 * it may arrive later.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyIAPButtonController : MonoBehaviour
{
    public IAPController IapController;
    public IAPController.Item Item;
    public Text Prise;

    public void Start()
    {
        Prise.text = IAPController.Items[Item].FormattedPrice;
    }

    public void Click()
    {
        IapController.Buy(Item);
        Prise.text = IAPController.Items[Item].FormattedPrice;
    }
}
