/*
 * Builds a long-range, fast-projectile weapon from a payload, multiplying its damage by four and
 * its RAM cost by two.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Sniper : Weapon
{
	public Sniper() : this(RarityType.Common, new Payload())
	{
	}
		
	public Sniper(RarityType rarity, Payload payload)
	{
		SetupLinks();
		_rarity = rarity;
		_cooldown = 0.5f;
		_accuracy = 95;
		_range = 50;
		_pitch = Random.Range(1.5f,2.0f);
		_projectileSpeed = 40;
		
		// Configure from payload
		SetupLinks();
		_projectileType = payload.projectileType;
		_icon = payload.icon;
		_name = payload.name;
		// Uses integer math, so payload damage of 2 to 4 becomes 8 to 16. The floor of 1 only
		// matters for a zero or negative payload stat.
		_minDamage = Mathf.Max(1, (4 * payload.minDamage));
		_maxDamage = Mathf.Max(1, (4 * payload.maxDamage));
		_ramConsumed = Mathf.Max(1, (2 * payload.ramConsumed));
		DetermineValue();
	}
	
	protected override string getWeaponType() {	return "Sniper";	}

	public override void Main () {
	
	}
}
