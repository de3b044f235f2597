/// <summary>
/// Item icon choices; Minion uses Mine and Sprint uses Mod.
/// </summary>
public enum IconIndex
{
	Laser,
	Missile,
	PlasmaBall,
	Mine,
	Icebreaker,
	Mod
}
