/*
 * Heals the object named "Player" every 0.5 s, starting 0.5 s after Start. It does this by sending
 * a TakeDamage packet with the negated heal amount; an effect of 5 sends -5 each tick, which is 10
 * per second. Ticks are skipped until Setup supplies a Heal item.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class HealObject : MonoBehaviour
{
	private float _cooldown;
	private Heal _healItem;
	private Transform _player;
	public HealObject()
	{
		_cooldown = 0.5f;
	}
	public virtual void Start()
	{
		_player = GameObject.Find("Player").transform;
		InvokeRepeating("Heal", _cooldown, _cooldown);
	}
	public virtual void Heal()
	{
		if (!(bool)((UnityEngine.Object)_player) || _healItem == null)
		{
			return;
		}
		_player.SendMessage("TakeDamage", (object)new DamagePacket((int)((-1) * ((Item)_healItem).getEffect()), (Transform)null));
	}
	public virtual void Setup(Item heal)
	{
		_healItem = (Heal)heal;
	}
	public virtual void Die()
	{
		UnityEngine.Object.Destroy(((Component)this).gameObject);
	}
	public virtual void Main()
	{
	}
}
