/*
 * Tracks one object's hit points. TakeDamage ignores hits from the object's own originator and
 * lets a ShieldManager on the same object reduce the packet. It then subtracts what is left, sends
 * Die when health reaches zero and spawns floating damage text.
 */
using UnityEngine;

[System.Serializable]
public class HealthManager : MonoBehaviour
{
	private int _maxHealth = 10;
	private int _currentHealth;
	private Transform _originator;
	
	public HealthManager()
	{
		_currentHealth = _maxHealth;
	}
	
	virtual public void SetOriginator(Transform value) {_originator = value;}

	virtual public void SetMaxHealth(int value)
	{
		_maxHealth = value;
		_currentHealth = _maxHealth;
	}
	
	virtual public void TakeDamage(DamagePacket packet)
	{
		// Once health is gone, later hits neither stack nor send Die again.
		if(_currentHealth <= 0) return;
		if(_originator && packet.Originator == _originator) return;
		
		// Captured before shield reduction, so the floating text shows the unshielded amount.
		var damage = packet.Damage;
		
		//Apply any shield reduction first
		var shieldManager = GetComponent(typeof(ShieldManager)) as ShieldManager;
		if(shieldManager) packet = shieldManager.DamageShield(packet);
		
		_currentHealth -= packet.Damage;
		
		if(_currentHealth > _maxHealth) _currentHealth = _maxHealth;
		else if(_currentHealth <= 0) transform.SendMessage("Die",SendMessageOptions.DontRequireReceiver);
		
		if(!packet.Crit) FloatingTextManager.instance.spawnFloatingText(damage, transform.position);
		else FloatingTextManager.instance.spawnCritText(damage, transform.position);
	}
}
