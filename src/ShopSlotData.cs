/// <summary>
/// Data for one shop slot: a product id string plus numeric ids for its name and description.
/// </summary>
public class ShopSlotData
{
    public string ProductID;
    public ushort NameID;
    public ushort Description;
}
