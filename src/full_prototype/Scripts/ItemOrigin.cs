/// <summary>
/// Where an item sits: equipped, carried, for sale or in buyback.
/// </summary>
public enum ItemOrigin
{
	Equipment,
	Inventory,
	Store,
	Buyback
}
