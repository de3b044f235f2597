/*
 * Builds a spread weapon from a payload that fires 4 to 6 projectiles per shot, at three quarters
 * of the payload's damage and half its RAM cost.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Shotgun : Weapon
{
	public Shotgun() : this(RarityType.Common, new Payload())
	{
	}
		
	public Shotgun(RarityType rarity, Payload payload)
	{
		SetupLinks();
		_rarity = rarity;
		_cooldown = 0.4f;
		_accuracy = 75;
		_range = 15;
		_pitch = Random.Range(0.5f,0.66f);
		_projectileCount = Random.Range(4,7);
		
		// Configure from payload
		SetupLinks();
		_projectileType = payload.projectileType;
		_icon = payload.icon;
		_name = payload.name;
		// Scales, floors at 1, then truncates. A payload minimum of 3 gives 2.25, stored as 2; a
		// RAM cost of 1 gives 0.5, raised to 1.
		_minDamage = (int)Mathf.Max(1, (0.75f * payload.minDamage));
		_maxDamage = (int)Mathf.Max(1, (0.75f * payload.maxDamage));
		_ramConsumed = (int)Mathf.Max(1, (0.5f * payload.ramConsumed));
		DetermineValue();
	}
	
	protected override string getWeaponType() {	return "Shotgun";	}

	public override void Main () {
	
	}
}
