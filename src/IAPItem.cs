/// <summary>
/// Describes one in-app product: its store id, price text filled in later, its type and a purchase
/// callback. The callback defaults to a no-op, so it can be called without a null check. The
/// one-argument constructor makes a consumable.
/// </summary>
public class IAPItem
{
    public IAPItem(string id)
        : this(id, IAPItemType.Consumable)
    { }

    public IAPItem(string id, IAPItemType type)
    {
        IapItemType = type;
        Id = id;
        Callback = (receipt, succeeded) =>
        {
            //do nothing
        };
    }

    public string Id { get; set; }

    public string FormattedPrice { get; set; }

    public IAPController.BuyCallback Callback { get; set; }

    public IAPItemType IapItemType { get; set; }

    public enum IAPItemType
    {
        Consumable,
        Durable
    }
}
