using System;
using UnityEngine;

// Powerup - lies in the world until the Player comes close enough to pick it up
[Serializable]
public class Powerup : MonoBehaviour
{
	protected string _name = "Powerup";
	protected Transform Player;
	protected InventoryControl InventoryControl;
	protected bool HaveTriedDispense = false;

	public virtual void Start () {
	}
	
	public virtual void Update () {
		// Look for the Player here, since the kinds of powerup have their own Start
		if (!Player) {
			GameObject player = GameObject.FindWithTag("Player");
			if (!player) return;
			Player = player.transform;
			InventoryControl = (InventoryControl)Player.GetComponent(typeof(InventoryControl));
		}
		if (Vector3.Distance(Player.position, transform.position) <= InventoryControl.GetPickupRadius()) {
			DispensePowerup();
		}
	}
	
	/// <summary>
	/// Dispenses the powerup to the Player; each kind says what it gives.
	/// </summary>
	public virtual void DispensePowerup () {
	}
	
	public virtual string GetName () {
		return _name;
	}
	
	public virtual void setItem (Item itemParam) {
	}
	
	public virtual void SetHealth (int health) {
	}
}
