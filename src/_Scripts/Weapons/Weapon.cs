/*
 * Models a projectile weapon item whose stats come from a Payload and are then modified by the
 * owning inventory's affixes and crit values. TryAbility gates firing on a cooldown and on RAM.
 * FireProjectile spawns the cached payload prefab at the main camera, rolls damage per shot and
 * pushes stats into it by message. Base getters feed the tooltip, DPS and item value, while the
 * Final variants apply inventory bonuses.
 */
using UnityEngine;
using System;

[Serializable]
[SerializeAll]
public class Weapon : Item
{
	protected int _minDamage = 1;
	protected int _maxDamage = 1;
	protected PayloadIndex _projectileType;
	protected GameObject _prefab = null;
	protected int _projectileSpeed = 20;
	protected int _range = 30;
	protected int _accuracy = 100;
	protected int _projectileCount = 1;
	/// <summary>
	/// Each weapon gets its own random base pitch; pitchVariance then varies each shot by up to 20
	/// percent around it.
	/// </summary>
	protected float _pitch = UnityEngine.Random.Range(0.75f, 1.25f);
	
	public Weapon() : this(RarityType.Common, new Payload())
	{
	}
	
	public Weapon(RarityType rarity, Payload payload)
	{
		_rarity = rarity;
		_cooldown = 0.2f;
		_accuracy = 92;
		_projectileType = payload.projectileType;
		_icon = payload.icon;
		_name = payload.name;
		_minDamage = payload.minDamage;
		_maxDamage = payload.maxDamage;
		_ramConsumed = payload.ramConsumed;
		
		// Runs after all stats are copied because the value depends on getDPS, which reads damage
		// and cooldown.
		DetermineValue();
		SetupLinks();
	}
	
	public virtual int getRange()
	{
		return _range;
	}
	
	public virtual float getRangeFinal()
	{
		return _range + inventory.GetAffixTotal(Affix.WeaponRange); 
	}
	
	public virtual int getProjectileSpeed()
	{
		return _projectileSpeed;
	}
	
	public virtual int getProjectileCount()
	{
		return _projectileCount;
	}
	
	public virtual DamagePacket getDamageFinal()
	{
		float flatBoost;
		float percentageBoost;
		
		if(inventory)
		{
			flatBoost = inventory.GetAffixTotal(Affix.WeaponDamageFlat);
			percentageBoost = inventory.GetAffixTotal(Affix.WeaponDamagePercentage) * 0.01f;
		}
		else
		{
			flatBoost = 0;
			percentageBoost = 0;
		}
		
		// Example: min 10, max 20, flat +5, +50 percent and scale 1 give 15 × 1.5 = 22 and 25 ×
		// 1.5 = 37 after truncation, each floored at 1. The roll below adds 1 because integer
		// Random.Range excludes its maximum, so damage falls in 22–37.
		int minDamage = (int)Mathf.Max(1, (_minDamage + flatBoost) * (1 + percentageBoost) * getDamageScale());
		int maxDamage = (int)Mathf.Max(1, (_maxDamage + flatBoost) * (1 + percentageBoost) * getDamageScale());
		
		int damage = UnityEngine.Random.Range(minDamage, maxDamage + 1);
		
		var crittin = false;
		
		if(isCrit())
		{
			crittin = true;
			float critMultiplier = inventory.GetCritMultiplier() / 100;
			
			damage = (int)(damage * critMultiplier);
		}
		
		return new DamagePacket(damage, Player, crittin);
	}
	
	public override int getMinDamage()
	{
		return _minDamage;
	}
	
	public virtual int getMinDamageFinal()
	{
		float flatBoost;
		float percentageBoost;
		
		if(inventory)
		{
			flatBoost = inventory.GetAffixTotal(Affix.WeaponDamageFlat);
			percentageBoost = inventory.GetAffixTotal(Affix.WeaponDamagePercentage) * 0.01f;
		}
		else
		{
			flatBoost = 0;
			percentageBoost = 0;
		}
		
		// Same formula as getDamageFinal but without the floor of 1, so this can return 0.
		return (int)((getMinDamage() + flatBoost) * (1 + percentageBoost) * getDamageScale());
	}
	
	public override int getMaxDamage()
	{
		return _maxDamage;
	}
	
	public virtual int getMaxDamageFinal()
	{
		float flatBoost;
		float percentageBoost;
		
		if(inventory)
		{
			flatBoost = inventory.GetAffixTotal(Affix.WeaponDamageFlat);
			percentageBoost = inventory.GetAffixTotal(Affix.WeaponDamagePercentage) * 0.01f;
		}
		else
		{
			flatBoost = 0;
			percentageBoost = 0;
		}
		
		return (int)((getMaxDamage() + flatBoost) * (1 + percentageBoost) * getDamageScale());
	}
	
	public virtual float getDamageScale()
	{
		return 1;
	}
	
	public virtual GameObject getPrefab()
	{
		if (!_prefab)
		{
			_prefab = PrefabContainer.instance.getPayload(_projectileType); 
		}
		
		return _prefab;
	}
	
	public override int getDPS()
	{
		// Takes the average hit times the projectile count over the cooldown, rounded to two
		// decimals and then truncated. For example, 10–20 damage, one projectile and a 0.2
		// cooldown give 15 / 0.2 = 75.
		float dps = (getMinDamage() + getMaxDamage()) * 0.5f;
		dps *= getProjectileCount();
		float time_1dps = dps / getCooldown();
		time_1dps = Mathf.Round(time_1dps * 100)/100;
		return (int)time_1dps;
	}
	
	public override int getDPSFinal()
	{
		float dps = (getMinDamage() + getMaxDamage()) * 0.5f;
		dps *= getProjectileCount();
		float time_1dps = dps / getCooldownFinal();
		
		float chance = inventory.GetCritChance() / 100;
		float mult = inventory.GetCritMultiplier() / 100;
		
		// Weights crit and normal hits by chance: at 75 base, a 0.1 chance and a 2× multiplier
		// give 15 + 67.5 = 82.5, returned as 82. Damage here is the unboosted min and max.
		float critdps = (time_1dps * chance) * mult;
		float normdps = (time_1dps * (1-chance));
		
		time_1dps = critdps + normdps;
		
		time_1dps = Mathf.Round(time_1dps * 100)/100;
		return (int)time_1dps;
	}
	
	public virtual float getAccuracy()
	{
		float accuracy = _accuracy + inventory.GetAffixTotal(Affix.Accuracy);
		
		accuracy = (int)accuracy;
		
		// Affixes can push the sum outside 0–100; the clamp keeps the spread in FireProjectile
		// between 0 and 22.5 degrees.
		accuracy = Mathf.Clamp(accuracy, 0, 100);

		return accuracy;
	}

	public override void DetermineValue()
	{
		base.DetermineValue();
		// Value is multiplied by half the DPS, but never by less than 1: DPS 75 scales it by 37.5,
		// while any DPS under 2 leaves it unchanged.
		_value = (int)(_value * (0.5f * Mathf.Max(2, getDPS())));
	}
	
	public override string ToolTip()
	{
		string tip = _name+"\n"+_rarity+" "+getWeaponType()+" <color=red>[Weapon]</color>";
		tip += "\n----------\n";
		
		//show base stats
		tip += "DPS: "+getDPS()+"\n";
		tip += "Damage: "+getMinDamage()+" - "+getMaxDamage();
		
		if(getProjectileCount() > 1)
		tip += "x"+getProjectileCount();
		
		tip += "\n";
		
		tip += "Accuracy: "+getAccuracy()+"\n";
		tip += "Cooldown: "+getCooldown()+", Range: "+getRange()+"\n";
		tip += "RAM used: "+_ramConsumed;
		
		if(getProjectileCount() > 1)
		tip += "x"+getProjectileCount();
		
		tip += "\n";
		
		tip += "----------";
		
		//display affixes
		foreach(var affix in _affixes.Keys)
		{
			tip += "\n"+affix+": "+_affixes[affix];
		}
		
		tip += "\n----------";
		tip += "\nValue: "+_value+" bitcreds";
		
		return tip;
	}
	
	protected virtual string getWeaponType()
	{
		return "Machinegun";
	}

	protected virtual string FlavorText()
	{
		return "This is AWPSOME!";
	}

	protected virtual float pitchVariance()
	{
		return UnityEngine.Random.Range(0.8f * _pitch, 1.2f * _pitch);
	}
	
	
	public override void TryAbility()
	{
		if(!Player || !inventory) SetupLinks();
		if (Time.time <= _nextAttackTime) return;
		// The next attack time is set before RAM is checked, so a volley that runs out of RAM
		// still spends the cooldown.
		_nextAttackTime = Time.time + getCooldownFinal();
		
		
		for (int i = 0; i < getProjectileCount(); i++)
		{
			// RAM is taken per projectile. The first failed subtraction ends the volley, leaving
			// earlier shots fired, and only the first shot plays the laser sound.
			if(!inventory.SubRAM(getRamConsumed())) return;
			if(i == 0) SoundManager.Play(PrefabContainer.instance.getLaserSound(), pitchVariance(), 0.75f);
			FireProjectile();
		}
	}
	
	public virtual void FireProjectile()
	{
		float deviance = 100 - getAccuracy();
		// Spread scales with missing accuracy: 92 accuracy gives 8 × 0.225 = 1.8 degrees each way
		// on pitch and yaw, and 100 gives none.
		deviance *= 0.225f;
							
		var randomDirection = Quaternion.Euler(UnityEngine.Random.Range(-deviance, deviance), UnityEngine.Random.Range(-deviance, deviance), 0);
		
		GameObject buzzer = (GameObject)UnityEngine.Object.Instantiate(getPrefab(),Camera.main.transform.position, Camera.main.transform.rotation * randomDirection);
		buzzer.transform.parent	= GameObject.Find("Temporary Objects").transform;
		
		var myDamagePacket = getDamageFinal();
		
		// DontRequireReceiver lets payload prefabs ignore any setter they lack. Damage is rolled
		// per projectile, so crits are decided shot by shot.
		buzzer.SendMessage("setRamConsumed", getRamConsumed(), SendMessageOptions.DontRequireReceiver);
		buzzer.SendMessage("setRange", getRangeFinal(), SendMessageOptions.DontRequireReceiver);
		buzzer.SendMessage("setSpeed", getProjectileSpeed(), SendMessageOptions.DontRequireReceiver);
		buzzer.SendMessage("setChanceToPierce", inventory.GetAffixTotal(Affix.ChanceToPierce), SendMessageOptions.DontRequireReceiver);
		buzzer.SendMessage("setKnockback", inventory.GetAffixTotal(Affix.Knockback), SendMessageOptions.DontRequireReceiver);
		buzzer.SendMessage("setDrunk", inventory.GetAffixTotal(Affix.Drunk), SendMessageOptions.DontRequireReceiver);
		buzzer.SendMessage("setHoming", inventory.GetAffixTotal(Affix.Homing), SendMessageOptions.DontRequireReceiver);
		buzzer.SendMessage("setDamage", myDamagePacket, SendMessageOptions.DontRequireReceiver);
	}
}
