/// <summary>
/// There are ten meanings from nothing to money, and nothing is 0, so it is the default.
/// </summary>
public enum Meaning
{
	nothing,
	big,
	small,
	space,
	weapons,
	country,
	tech,
	biology,
	spy,
	money
}
