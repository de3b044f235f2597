/// <summary>
/// Item tiers from least to most rare, with Any asking ItemGenerator to roll one. RollRarity casts
/// a weight index to this enum, so the first five must stay in this order.
/// </summary>
public enum RarityType
{
	Common,
	Uncommon,
	Rare,
	Set,
	Unique,
	Any
}
