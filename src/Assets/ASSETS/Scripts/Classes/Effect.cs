/*
 * Base behaviour for timed effects. It holds damage, cooldown, duration, colour, RAM, radius,
 * originator and target, with no-op hooks that effect kinds override. Start begins a wait that
 * destroys the object after _duration, which defaults to 300 s. SetEnemy stores the target and
 * then calls the Setup hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Effect : MonoBehaviour
{
	public bool DrawGizmos;
	protected DamagePacket _damage;
	protected float _cooldown;
	protected float _duration;
	protected Color _color;
	protected int _ramConsumed;
	protected float _radius;
	protected Transform Originator;
	protected Transform Enemy;
	protected float _nextEffectTime;
	public Effect()
	{
		_damage = new DamagePacket(0, (Transform)null);
		_cooldown = 1f;
		_duration = 300f;
		_color = Color.red;
		_radius = 3f;
	}
	public virtual void Start()
	{
		// The coroutine reads _duration as soon as it starts here, so a duration change after
		// Start does not move the self-destruct time.
		StartCoroutine_Auto(WaitThenDie());
	}
	public virtual Color GetColor()
	{
		return _color;
	}
	public virtual Transform GetOriginator()
	{
		return Originator;
	}
	public virtual void SetOriginator(Transform value)
	{
		Originator = value;
	}
	public virtual void SetEnemy(Transform value)
	{
		Enemy = value;
		Setup();
	}
	public virtual void TakeDamage(DamagePacket packet)
	{
	}
	protected virtual IEnumerator WaitThenDie()
	{
		yield return (object)new WaitForSeconds(_duration);
		Die();
	}
	protected virtual bool isFriendly(Transform other)
	{
		// Without an originator, nothing counts as friendly.
		if ((bool)((UnityEngine.Object)Originator))
		{
			if ((UnityEngine.Object)other == (UnityEngine.Object)Originator)
			{
				return true;
			}
			Transform defaultOriginator = null;
			// Only objects tagged Enemy or Effect report an originator. Any other object that is
			// not the originator itself is not friendly.
			if (((Component)other).CompareTag("Enemy"))
			{
				defaultOriginator = ((EnemyAI)((Component)other).GetComponent(typeof(EnemyAI))).GetOriginator();
			}
			else if (((Component)other).CompareTag("Effect"))
			{
				defaultOriginator = ((Effect)((Component)other).GetComponent(typeof(Effect))).GetOriginator();
			}
			// Friendly when the other object shares this effect's originator, such as two effects
			// cast by the same source.
			if ((UnityEngine.Object)Originator == (UnityEngine.Object)defaultOriginator)
			{
				return true;
			}
		}
		return false;
	}
	protected virtual void Setup()
	{
	}
	public virtual void Die()
	{
		UnityEngine.Object.Destroy(((Component)this).gameObject);
	}
	public virtual string Description()
	{
		return string.Empty;
	}
	// What the kinds of effect (mines, acid pools) fill in
	public virtual void Awake()
	{
	}
	public virtual void FixedUpdate()
	{
	}
	public virtual void OnTriggerEnter(Collider other)
	{
	}
	public virtual void OnDrawGizmos()
	{
	}
	public virtual void SetColor(Color value)
	{
		_color = value;
	}
	public virtual void SetTriggerRadius(float radius)
	{
	}
	public virtual void SetupMine(DamagePacket damage, Color col, float duration, int ram)
	{
	}
	public virtual void Explode()
	{
	}
	protected virtual void UpdateSphere()
	{
	}
	protected virtual void TryKnockback(Collider other)
	{
	}
	protected virtual void TryDamage()
	{
	}
}
