/*
 * Gives each Money item a callback that, only on success, calls AddMany on sp with that item's
 * amount and then ShowMany. The amounts do not follow the item names: a successful Money800
 * purchase adds 20000. Start replaces the callbacks already on the items, so if IAPExample also
 * runs, whichever Start runs last decides the behaviour.
 */
using UnityEngine;

public class IAPActual : MonoBehaviour
{
    public shope sp;
    void Start()
    {
        IAPController.Items[IAPController.Item.Money100].Callback = (receipt, succeeded) =>
        {
            // A failed purchase changes nothing, and the receipt is not examined here.
            if (succeeded)
            {
                //buy logick
                sp.AddMany(500);
                sp.ShowMany();
            }
        };

        IAPController.Items[IAPController.Item.Money200].Callback = (receipt, succeeded) =>
        {
            if (succeeded)
            {
                //buy logick
                sp.AddMany(1000);
                sp.ShowMany();
            }
        };

        IAPController.Items[IAPController.Item.Money400].Callback = (receipt, succeeded) =>
        {
            if (succeeded)
            {
                //buy logick
                sp.AddMany(2000);
                sp.ShowMany();
            }
        };

        IAPController.Items[IAPController.Item.Money800].Callback = (receipt, succeeded) =>
        {
            if (succeeded)
            {
                //buy logick
                sp.AddMany(20000);
                sp.ShowMany();
            }
        };

        IAPController.Items[IAPController.Item.Money1600].Callback = (receipt, succeeded) =>
        {
            if (succeeded)
            {
                //buy logick
                sp.AddMany(50000);
                sp.ShowMany();
            }
        };
    }


}
