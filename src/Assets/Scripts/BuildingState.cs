/// <summary>
/// A building is Idle, BeingHacked or Dead, and Idle is the default.
/// </summary>
public enum BuildingState
{
	Idle,
	BeingHacked,
	Dead
}
