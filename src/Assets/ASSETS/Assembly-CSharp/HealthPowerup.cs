/*
 * Tints the pickup red and, when dispensed, heals the player by sending TakeDamage a negated
 * amount, so the default 10 arrives as -10.
 */
using System;
using UnityEngine;

// Health Powerup 
[Serializable]
public class HealthPowerup : Powerup
{
	protected int _health = 10;


	public override void Start () {
		Component[] comps = GetComponentsInChildren(typeof(Renderer));
		Renderer r;
		for (int i = 0; i < comps.Length; i++) {
			r = (Renderer)comps[i];
			r.material.color = Color.red;
		}	
		this._name = "Health Powerup";
	}
	
	/// <summary>
	/// Dispenses to powerup to the Player.
	/// </summary>
	public override void DispensePowerup () {
		// Returning here keeps the pickup in the scene, unused, while the player is at full
		// health.
		if (this.InventoryControl.IsFullHealth()) return;

		SoundManager.PlayClipAtPoint(PrefabContainer.instance.getCoinSound(), transform.position);
		// Heal the player
		Player.SendMessage("TakeDamage", new DamagePacket(-1 * _health, transform), SendMessageOptions.DontRequireReceiver);
		Destroy (this.gameObject);
	}	
	
	public override void SetHealth (int health) {
		this._health = health;
	}
}
