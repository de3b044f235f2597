/*
 * Holds the plain stats a weapon copies when it is built: projectile type, icon, name, damage
 * range and RAM cost, rolled by rarity. Shotgun and Sniper scale these numbers, and the missile
 * and plasma ball subclasses overwrite them after this constructor has run.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Payload
{	
	public PayloadIndex projectileType;
	public IconIndex icon;
	public string name;
	public int minDamage;
	public int maxDamage;
	public int ramConsumed;

	private bool initialized;
	
	/// <summary>
	/// Chains to the Common constructor, which sets the flag first, so this body skips its branch
	/// and the result is a Common payload.
	/// </summary>
	public Payload() : this(RarityType.Common)
	{
		if (initialized) {}
		else
		{
			projectileType = PayloadIndex.Laser;
			icon = IconIndex.Laser;
			name = "Debug";
			minDamage = 1;
			maxDamage = 1;
			ramConsumed = 1;
			initialized = true;
		}
	}

	public Payload(RarityType rarity)
	{
		// The debug defaults survive only for a rarity the switch does not handle.
		if (initialized) {}
		else
		{
			projectileType = PayloadIndex.Laser;
			icon = IconIndex.Laser;
			name = "Debug";
			minDamage = 1;
			maxDamage = 1;
			ramConsumed = 1;
			initialized = true;
		}
		switch(rarity)
		{	
			case RarityType.Common:
				name = "n00b Cannon";
				// Integer Range excludes the maximum, so Common minimum damage is 1 or 2 and
				// maximum is 3 or 4.
				minDamage = Random.Range(1, 3);
				maxDamage = Random.Range(3,5);
				ramConsumed = Random.Range(1,3);
				break;
			case RarityType.Uncommon:
				name = "Cyberlaser";
				minDamage = Random.Range(4,7);
				maxDamage = Random.Range(8,12);
				ramConsumed = Random.Range(3,5);
				break;
			case RarityType.Rare:
				name = "Megalaser";
				minDamage = Random.Range(10,14);
				maxDamage = Random.Range(14,18);
				ramConsumed = Random.Range(5,10);
				break;
			case RarityType.Set:
				name = "Uberlaser";
				minDamage = Random.Range(14,18);
				maxDamage = Random.Range(25,32);
				ramConsumed = Random.Range(5,15);
				break;
			case RarityType.Unique:
				name = "Ultralaser";
				minDamage = Random.Range(45,60);
				maxDamage = Random.Range(80,120);
				ramConsumed = Random.Range(10,20);
				break;
		}
	}

	public virtual void Main () {
	
	}
}
