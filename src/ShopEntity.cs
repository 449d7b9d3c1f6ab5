/// <summary>
/// A row of the Shop table: a store product. Price is in dollars.
/// </summary>
public class ShopEntity
{
    public int ID;
    public string Name;
    public string ProductID;
    public string LocalizedPriceString;
    public long Value;
    public long ValueFree;
    public float Price;
    public bool IsNoads;
    public bool IsMembership;
}
