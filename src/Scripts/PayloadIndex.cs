/// <summary>
/// Lists the projectile kinds, including the Lasgun's own laser.
/// </summary>
public enum PayloadIndex
{
	Laser,
	LasgunLaser,
	Missile,
	PlasmaBall,
	GreenLaser
}
