/*
 * Turns the base payload into a plasma ball with a fixed minimum damage and a wide random maximum.
 * base() first builds a Common base payload, which this constructor then overwrites.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class PlasmaBallPayload : Payload
{
	public PlasmaBallPayload() : this(RarityType.Common)
	{
	}
	
	public PlasmaBallPayload(RarityType rarity) : base()
	{
		projectileType = PayloadIndex.PlasmaBall;
		icon = IconIndex.PlasmaBall;
		// The spread widens with rarity. Common maximum is 3 or 4 over a minimum of 1, while
		// Unique maximum runs from 150 to 299 over a minimum of 5.
		switch(rarity)
		{	
			case RarityType.Common:
				name = "Plasma Ball";
				minDamage = 1;
				maxDamage = Random.Range(3, 5);
				ramConsumed = Random.Range(1,3);
				break;
			case RarityType.Uncommon:
				name = "Energetic Plasma Ball";
				minDamage = 2;
				maxDamage = Random.Range(10,20);
				ramConsumed = Random.Range(3,5);
				break;
			case RarityType.Rare:
				name = "Unstable Plasma Ball";
				minDamage = 3;
				maxDamage = Random.Range(25,38);
				ramConsumed = Random.Range(5,10);
				break;
			case RarityType.Set:
				name = "Facemelting Plasma Ball";
				minDamage = 4;
				maxDamage = Random.Range(50,66);
				ramConsumed = Random.Range(5,15);
				break;
			case RarityType.Unique:
				name = "Superheated Plasma Ball";
				minDamage = 5;
				maxDamage = Random.Range(150, 300);
				ramConsumed = Random.Range(10,20);
				break;
		}
	}

	public override void Main () {
	
	}
}
