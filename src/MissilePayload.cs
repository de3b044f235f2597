/*
 * Turns the base projectile description into a missile. base() first builds a complete Common
 * "n00b Cannon" payload through Payload's chained constructors. This constructor then overwrites
 * the type, icon, name, damage and RAM with missile values for the rarity.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class MissilePayload : Payload
{
	public MissilePayload() : this(RarityType.Common)
	{
	}
	
	public MissilePayload(RarityType rarity) : base()
	{
		projectileType = PayloadIndex.Missile;
		icon = IconIndex.Missile;
		// Integer Range excludes the upper bound, so Common minimum damage is 5 to 9. An unlisted
		// rarity keeps the base Common rolls but with the missile type and icon.
		switch(rarity)
		{	
			case RarityType.Common:
				name = "Cybermissile";
				minDamage = Random.Range(5, 10);
				maxDamage = Random.Range(10,15);
				ramConsumed = Random.Range(5,10);
				break;
			case RarityType.Uncommon:
				name = "Logic Bomb";
				minDamage = Random.Range(10,20);
				maxDamage = Random.Range(20,30);
				ramConsumed = Random.Range(10,20);
				break;
			case RarityType.Rare:
				name = "AMRAM";
				minDamage = Random.Range(15,25);
				maxDamage = Random.Range(25,35);
				ramConsumed = Random.Range(15,25);
				break;
			case RarityType.Set:
				name = "Big Badaboom";
				minDamage = Random.Range(20,30);
				maxDamage = Random.Range(30,40);
				ramConsumed = Random.Range(20,30);
				break;
			case RarityType.Unique:
				name = "Tsar Bomba";
				minDamage = Random.Range(25,35);
				maxDamage = Random.Range(35,50);
				ramConsumed = Random.Range(25,35);
				break;
		}
	}
	
	public override void Main () {
	
	}
}
