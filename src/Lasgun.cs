/*
 * Builds a continuous beam weapon whose stats are rolled by rarity and which holds its RAM cost
 * while the beam is live. TryAbility deducts RAM, sets _active and calls FireLasgun, which spawns
 * the beam under the camera's weapon slot and sends it range, knockback and damage. ButtonUp calls
 * Deactivate, which tells the beam to die and returns the RAM. The shared _active flag pairs each
 * deduction with one refund.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Lasgun : Weapon
{
	/// <summary>
	/// Beam spawned by FireLasgun; cleared in Deactivate once it has been told to die.
	/// </summary>
	private GameObject _laser;
	
	private bool initialized;
	
	/// <summary>
	/// The chained constructor runs first and sets the flag, so this body's branch does nothing.
	/// </summary>
	public Lasgun() : this(RarityType.Common)
	{
		if (initialized) {}
		else
		{
			initialized = true;
		}
	}
	
	public Lasgun(RarityType rarity)
	{
		if (initialized) {}
		else
		{
			initialized = true;
		}
		SetupLinks();
		_rarity = rarity;
		_cooldown = 0.1f;
		_accuracy = 100;
		_pitch = Random.Range(1.5f,2.0f);
		_projectileType = PayloadIndex.LasgunLaser;
		_icon = IconIndex.Laser;
		_name = "Lasgun";
        // Unity's integer Random.Range excludes its upper bound, so Range(4,8) gives 4 to 7, and
        // equal bounds such as Range(1,1) return that value.
        switch (rarity) {
			case RarityType.Common:
				_name = "Lasgun";				
				_range = 15;
				_minDamage = Random.Range(1, 1);				
				_maxDamage = Random.Range(2,3);				
				_ramConsumed = Random.Range(4,8);
				break;
			case RarityType.Uncommon:
				_name = "Raygun";				
				_range = 18;
				_minDamage = Random.Range(2,2);				
				_maxDamage = Random.Range(3,5);				
				_ramConsumed = Random.Range(8,12);
				break;
			case RarityType.Rare:
				_name = "Beamgun";				
				_range = 21;				
				_minDamage = Random.Range(3,3);				
				_maxDamage = Random.Range(4,6);				
				_ramConsumed = Random.Range(12,16);
				break;
			case RarityType.Set:
				_name = "Plasma Cutter";				
				_range = 23;				
				_minDamage = Random.Range(5,5);				
				_maxDamage = Random.Range(10,15);				
				_ramConsumed = Random.Range(16,20);
				break;
			case RarityType.Unique:
				_name = "Imperial Lasgun";				
				_range = 25;				
				_minDamage = Random.Range(10,10);				
				_maxDamage = Random.Range(15,25);				
				_ramConsumed = Random.Range(20,25);
				break;
		}
		DetermineValue();
	}
	
	public override float getDamageScale() {	return _cooldown;	}

	public override string ToolTip()
	{
		string toolTip = _name + "\n" + _rarity + " " + getWeaponType() + " <color=red>[Weapon]</color>";
		toolTip += "\n----------\n";
		toolTip += "DPS: " + getDPS() + "\n";
		toolTip += "Damage Per Tick: " + getMinDamage() + " - " + getMaxDamage();
		if (getProjectileCount() > 1)
			toolTip += "x" + getProjectileCount();		
		toolTip += "\n";
		toolTip += "Accuracy: " + getAccuracy() + "\n";
		toolTip += "Cooldown: " + getCooldown() + ", Range: " + getRange() + "\n";
		toolTip += "RAM Consumed: " + _ramConsumed;
		if (getProjectileCount() > 1)
			toolTip += "x" + getProjectileCount();		
		toolTip += "\n";
		toolTip += "----------";
		foreach (Affix affix in _affixes.Keys)
		{
			toolTip += "\n" + affix + ": " + _affixes[affix];
		}
		toolTip += "\n----------";
		toolTip += "\nValue: " + _value + " bitcreds";
		return toolTip;
	}
	
    public override void TryAbility() {	
		// Relinks when the player or inventory reference is missing or destroyed.
		if (!(bool) Player || !(bool) inventory)
			SetupLinks();
		// Allows one beam at a time; a second press while active would otherwise deduct RAM again
		// with no matching refund.
		if (_active)	return;
		if (!inventory.SubRAM(getRamConsumed())) {
			// Play an error noise
			SoundManager.Play(PrefabContainer.instance.getGUIErrorSound());
		} else {
			_active = true;
			FireLasgun();
		}
    }
	
	public virtual void FireLasgun()
	{
		// Play laser sound
		SoundManager.Play(PrefabContainer.instance.getLaserSound(), pitchVariance(), 0.75f);

		// The firing socket sits under the player's camera, so the beam follows the view.
		Transform firingsocket = Player.Find("Main Camera").Find("WeaponSlot").transform;
		
		_laser = (GameObject)Object.Instantiate(getPrefab(), firingsocket.position, Camera.main.transform.rotation);		
		Ray _ray = Camera.main.ViewportPointToRay(new Vector3(.5f,.5f,0));
		RaycastHit hit;
		// Aims the beam at whatever the screen centre hits within 1000 units, so a beam spawned at
		// the offset socket still meets the crosshair; with no hit it keeps the camera's rotation.
		if(Physics.Raycast(_ray, out hit, 1000f))
			_laser.transform.LookAt(hit.point);
		
		_laser.transform.parent = firingsocket;
		
		DamagePacket adjDamage = getDamageFinal();
		// Receivers lacking a method are skipped; the weapon passes itself so the beam can refer
		// back to it.
		_laser.SendMessage("setLasgun", this, SendMessageOptions.DontRequireReceiver);
		_laser.SendMessage("setRange", getRangeFinal(), SendMessageOptions.DontRequireReceiver);
		_laser.SendMessage("setKnockback", inventory.GetAffixTotal(Affix.Knockback), SendMessageOptions.DontRequireReceiver);
		_laser.SendMessage("setDamage", adjDamage, SendMessageOptions.DontRequireReceiver); 
	}
	public override void Deactivate()
	{
		if(_active)
		{
			if ((bool)_laser)
			{
				_laser.SendMessage("Die");
				_laser = null;
			}
			// Refunds only while active, using the current getRamConsumed value, so an inactive
			// weapon never gains RAM.
			inventory.AddRAM(getRamConsumed());
			_active = false;
		}
	}
	
	public override void ButtonUp() {	Deactivate();	}
	
	protected override string getWeaponType(){	return "Lasgun";	}
	
	public override void Main () {
	
	}
}
