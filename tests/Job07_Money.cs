/*
 * Tests in-app money packs. Build connects an IAPController and IAPActual to a shope, so paid
 * purchases add money and update its text. The first test shows a pack's store price and checks
 * that an unpaid purchase adds nothing while a paid one does. The second checks that a second
 * IAPManager is removed and that each pack in enum order adds its amount.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job07_Money : SceneTest
{
    shope shop;
    IAPController iap;

    void Build()
    {
        shop = Make("Shop").AddComponent<shope>();
        shop.manyText = Make("Money", typeof(Text)).GetComponent<Text>();
        GameObject go = Make("IAP");
        go.AddComponent<IAPManager>();
        iap = go.AddComponent<IAPController>();
        go.AddComponent<IAPActual>().sp = shop;
    }

    [Fact]
    public void StorePriceShownUnpaidAddsNothingPaidAddsPackMoney()
    {
        PlayerPrefs.SetInt("many", 120);
        Build();
        GameObject panel = Make("InAppPanel");
        panel.SetActive(false);
        Button close = Make("Close", typeof(Image), typeof(Button)).GetComponent<Button>();
        close.onClick.AddListener(panel.AddComponent<InAppPanel>().close);
        GameObject pack = Make("Pack200", typeof(Image), typeof(Button));
        pack.transform.SetParent(panel.transform);
        BuyIAPButtonController b = pack.AddComponent<BuyIAPButtonController>();
        b.IapController = iap;
        b.Item = IAPController.Item.Money200;
        b.Prise = Make("Price", typeof(Text)).GetComponent<Text>();
        pack.GetComponent<Button>().onClick.AddListener(b.Click);
        // After 2.1 s of host time the store is ready, and opening the panel then shows the pack
        // price "$1.99".
        Host.Run(2.1f);
        panel.SetActive(true);
        Host.Frame();
        Assert.Equal("$1.99", b.Prise.text);
        Assert.Equal("120", shop.manyText.text);
        // With no payment queued the purchase fails and the money stays 120.
        pack.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(120, shop.getMany());
        // Queues a successful payment for the next purchase only. This pack then adds 1000, so 120
        // becomes 1120.
        Reign.InAppPurchaseManager.TestPayNextPurchase();
        pack.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1120, shop.getMany());
        Assert.Equal("1120", shop.manyText.text);
        close.onClick.Invoke();
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void EachPackAddsItsMoneyAndASecondManagerLeavesTheFirst()
    {
        Build();
        IAPManager first = IAPManager.instance;
        // A second IAPManager is destroyed within 2.1 s, and the first stays as the instance.
        GameObject again = Make("IAP");
        again.AddComponent<IAPManager>();
        Host.Run(2.1f);
        Assert.False(again);
        Assert.Same(first, IAPManager.instance);
        PlayerPrefs.SetInt("many", 7);
        // The amount each pack adds, listed by enum index 0 to 4. Starting from 7, the running
        // totals are 507, 1507, 3507, 23507 and 73507.
        int[] gain = { 500, 1000, 2000, 20000, 50000 };
        int expected = 7;
        for (int i = 0; i < gain.Length; i++)
        {
            Reign.InAppPurchaseManager.TestPayNextPurchase();
            iap.Buy((IAPController.Item)i);
            expected += gain[i];
            Assert.Equal(expected, shop.getMany());
        }
    }
}
