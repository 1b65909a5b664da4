/*
 * Template for attaching purchase handlers to IAPController items. Its handlers do nothing on
 * success, and they replace earlier ones, just as IAPActual's do.
 */
using UnityEngine;

public class IAPExample : MonoBehaviour
{
    void Start()
    {
        IAPController.Items[IAPController.Item.Money100].Callback = (receipt, succeeded) =>
        {
            if (succeeded)
            {
                //buy logick
            }
        };

        IAPController.Items[IAPController.Item.Money200].Callback = (receipt, succeeded) =>
        {
            if (succeeded)
            {
                //buy logick
            }
        };

        //и так далее
    }
}
