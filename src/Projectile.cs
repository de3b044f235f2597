using UnityEngine;
using System.Collections.Generic;

// Projectile - the payload a weapon fires: flies forward and hands its DamagePacket to what it hits.
// The Lasgun's beam is one too: it stays on its socket and burns what lies in its range each cooldown.
[System.Serializable]
public class Projectile : MonoBehaviour
{
	private DamagePacket _damage = new DamagePacket(0, null);
	private float _range = 30;
	private int _speed = 20;
	private int _ramConsumed = 0;
	private float _chanceToPierce = 0;
	private float _knockback = 0;
	private float _drunk = 0;
	private float _homing = 0;
	private Lasgun _lasgun;
	
	private float _travelled = 0;
	private float _nextBurnTime = 0;
	private List<Collider> _pierced = new List<Collider>();
	
	public virtual void setDamage(DamagePacket value)	{	_damage = value;	}
	public virtual void setRange(float value)	{	_range = value;	}
	public virtual void setSpeed(int value)	{	_speed = value;	}
	public virtual void setRamConsumed(int value)	{	_ramConsumed = value;	}
	public virtual void setChanceToPierce(float value)	{	_chanceToPierce = value;	}
	public virtual void setKnockback(float value)	{	_knockback = value;	}
	public virtual void setDrunk(float value)	{	_drunk = value;	}
	public virtual void setHoming(float value)	{	_homing = value;	}
	public virtual void setLasgun(Lasgun value)	{	_lasgun = value;	}
	
	public virtual void PlayInFlightSound()
	{
		SoundManager.PlayLoop(audio, audio.clip);
	}
	
	public virtual void Update()
	{
		if (_lasgun != null)
		{
			if (Time.time < _nextBurnTime)
				return;
			_nextBurnTime = Time.time + _lasgun.getCooldownFinal();
			// each tick burns anew what it pierced before, with a fresh packet, since shields eat into the one they are given
			_pierced.Clear();
			TryHit(transform.position, transform.forward, _range, new DamagePacket(_damage.Damage, _damage.Originator, _damage.Crit));
			return;
		}
		
		// Drunk shots wander, homing shots turn toward the nearest enemy
		if (_drunk > 0)
			transform.Rotate(new Vector3(Random.Range(-_drunk, _drunk), Random.Range(-_drunk, _drunk), 0) * 10 * Time.deltaTime);
		if (_homing > 0)
		{
			Transform nearest = null;
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			{
				if (!nearest || Vector3.Distance(enemy.transform.position, transform.position) < Vector3.Distance(nearest.position, transform.position))
					nearest = enemy.transform;
			}
			if (nearest)
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(nearest.position - transform.position), _homing * 10 * Time.deltaTime);
		}
		
		float step = Mathf.Min(_speed * Time.deltaTime, _range - _travelled);
		if (TryHit(transform.position, transform.forward, step, _damage))
		{
			Die();
			return;
		}
		transform.position = transform.position + transform.forward * step;
		_travelled += step;
		if (_travelled >= _range)
			Die();
	}
	
	// Hits what lies along the ray, going on through with the chance to pierce. Returns true when stopped.
	protected virtual bool TryHit(Vector3 origin, Vector3 direction, float distance, DamagePacket packet)
	{
		RaycastHit hit;
		while (Physics.Raycast(origin, direction, out hit, distance))
		{
			distance -= hit.distance + 0.01f;
			origin = hit.point + direction * 0.01f;
			
			// Pass by the shooter, other shots and what this one has already pierced
			if (_pierced.Contains(hit.collider) || (bool)hit.collider.GetComponent(typeof(Projectile)) || ((bool)_damage.Originator && hit.transform.IsChildOf(_damage.Originator)))
				continue;
			
			hit.transform.SendMessage("TakeDamage", packet, SendMessageOptions.DontRequireReceiver);
			if (_knockback > 0)
				hit.transform.SendMessage("AddImpact", new ImpactPacket(direction, _knockback, _damage.Originator), SendMessageOptions.DontRequireReceiver);
			
			if (Random.value * 100 >= _chanceToPierce)
				return true;
			_pierced.Add(hit.collider);
		}
		return false;
	}
	
	public virtual void Die()
	{
		// Give the RAM back to whoever fired
		if (_ramConsumed > 0 && (bool)_damage.Originator)
			_damage.Originator.SendMessage("AddRAM", _ramConsumed, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
