/// <summary>
/// Locates an item by where it sits and its index there; only the three-argument constructor sets
/// the store.
/// </summary>
public class ItemPosition
{
	public ItemOrigin Origin;
	public int Index;
	public StoreBuilding Store;
	
	public ItemPosition(ItemOrigin origin, int index)
	{
		Origin = origin;
		Index = index;
	}
	
	public ItemPosition(ItemOrigin origin, int index, StoreBuilding store)
	{
		Origin = origin;
		Index = index;
		Store = store;
	}
}
