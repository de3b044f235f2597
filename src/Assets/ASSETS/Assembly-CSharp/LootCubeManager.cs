/*
 * Rolls a loot cube's contents on Awake, either a credit amount or a generated item of the set
 * rarity, then hands them to the player's inventory when dispensed.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

// Loot Cube Manager - Cohesive Cube Setter!
[Serializable]
public class LootCubeManager : Powerup
{
	public RarityType rarity = RarityType.Any;
	
	private int ilevel = 1;
	
	private int Credits = 1;
	private Item item;
	
	public virtual void Awake () {
		this.Randomize(1);
		this._name = "Loot Cube";
	}
	
	public override void DispensePowerup () {
		
		// Pickup credits if you haven't tried
		if (!HaveTriedDispense) {
			SoundManager.PlayClipAtPoint(PrefabContainer.instance.getCoinSound(), transform.position);
			this.InventoryControl.PickupCredits(Credits);
			HaveTriedDispense = true;
		}
		
		if (item != null) {
			if(this.InventoryControl.PickupItem(item)) {
				Destroy(gameObject);
			}
		} else {
			Destroy(gameObject);
		}

	}
	
	private void Randomize (int ilevel) {
		if (UnityEngine.Random.value < 0.2f && rarity == RarityType.Any) {
			// Only Any rarity can roll credits; with the ilevel of 1 passed from Awake, Range(0.5,
			// 1) truncates to 0, so the check below raises it to 1.
			Credits = ((int)UnityEngine.Random.Range((float)(UnityBuiltins.parseFloat(ilevel) * 0.5), (float)UnityBuiltins.parseFloat(ilevel)));
			if (Credits == 0) {
				Credits = 1;
			} 
		} else  {
			item = ItemGenerator.CreateItem(rarity);
		}
	}
	
	public override void setItem (Item itemParam) {
		item = itemParam;
	}
	
	private void SetTexture () {
		if (item == null)
			return;
		this.renderer.material.SetTexture("_DecalTex", item.getIcon());
	}
}
