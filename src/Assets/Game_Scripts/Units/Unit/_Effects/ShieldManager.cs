/*
 * Tracks a shield pool that absorbs damage before it reaches health. DamageShield subtracts damage
 * from the current shield and returns the packet carrying only the overflow. Each hit postpones
 * regeneration. Regeneration adds _regenAmount every _regenInterval seconds, up to the maximum.
 * AddShield and RemoveShield adjust the pool for stacking bonuses.
 */
using UnityEngine;

[System.Serializable]
public class ShieldManager: MonoBehaviour
{
	private int _maxShield;
	private int _currentShield;
	
	private int _regenAmount = 1;
	private int _regenInterval = 1;
	private float _nextRegenTime;
	private int _regenDelay = 2;
	
	public void Update () {
		RegenShield();
	}
	
	private void RegenShield () {
		if (Time.time < _nextRegenTime) return;
		
		_nextRegenTime = Time.time + _regenInterval;
		
		_currentShield += _regenAmount;
		if (_currentShield > _maxShield) _currentShield = _maxShield;
	}
	
	public DamagePacket DamageShield (DamagePacket packet) {
		if (packet.Damage < 0) return packet;
		
		// Regeneration pauses for at least _regenDelay seconds after a hit, without shortening a
		// pause that already ends later.
		_nextRegenTime = Mathf.Max(_nextRegenTime, Time.time + _regenDelay);
		_currentShield -= packet.Damage;
		int overflow = 0;
		if (_currentShield < 0) {
			// Example: a shield of 5 hit for 8 drops to -3, so 3 damage passes on and the shield
			// is set to 0.
			overflow = -1 * _currentShield;
			_currentShield = 0;
		}
		packet.Damage = overflow;
		return packet;
	}
	
	public void AddShield (int value) {
		_maxShield += value;
		_currentShield += value;
	}
	
	public void RemoveShield (int value) {
		_maxShield = Mathf.Max(0, _maxShield - value);
		// The current shield is clipped to the new maximum, which never goes below 0.
		_currentShield = Mathf.Min(_currentShield, _maxShield);
	}
	public int getMaxShield () {
		return _maxShield;
	}
	
	public void setMaxShield (int value) {
		_maxShield = value;
	}
	
	public int getCurrentShield () {
		return _currentShield;
	}
	
	public void setRegenAmount (int value) {
		_regenAmount = value;
	}
	
	public void setRegenDelay (int value) {
		_regenDelay = value;
	}
}
