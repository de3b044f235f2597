/// <summary>
/// The input bindings an equipped item can sit on.
/// </summary>
public enum EquipmentSlot
{
	LeftClick,
	RightClick,
	Button1,
	Button2,
	Button3,
	Button4,
	Button5,
	Shift,
	Space
}
