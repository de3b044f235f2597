/*
 * Builds a placeable mine weapon. The rarity constructor rolls damage and RAM cost, and both
 * constructors load the mine prefab. TryAbility drops an instance at the player's feet once the
 * cooldown has passed and the RAM can be paid, then hands the spawned MineManager the final damage
 * packet and the RAM amount.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Mine : Weapon
{
	/// <summary>
	/// Excluded from saving, so both constructors fetch it again from AbilityContainer.
	/// </summary>
	[DoNotSerialize]
    protected GameObject _minePrefab;
	
	/// <summary>
	/// Loads only the prefab; name, damage and cost are left unset here for a subclass to fill in.
	/// </summary>
	public Mine()
	{
		_minePrefab = AbilityContainer.instance.getAbilityParticle(2);
	}
	
	public Mine(RarityType rarity)
	{
		_rarity = rarity;
		_icon = IconIndex.Mine;
		_minePrefab = AbilityContainer.instance.getAbilityParticle(2);
		_cooldown = 0.5f;
		float rand = Random.value;
        // Integer Random.Range excludes the upper bound, so Common minimum damage is 5 to 9 and
        // RAM cost 10 to 14.
        switch( rarity ) {			
			case RarityType.Common:
				_name = "Minor Mine";
				_minDamage = Random.Range(5,10); 
				_maxDamage = Random.Range(10,15); 
				_ramConsumed = Random.Range(10,15);
				break;
			case RarityType.Uncommon:
				_name = "Proximity Mine";			
				_minDamage = Random.Range(10,20); 
				_maxDamage = Random.Range(20,30); 
				_ramConsumed = Random.Range(15,25);
				break;
			case RarityType.Rare:
				_name = "Land Mine";				
				_minDamage = Random.Range(15,25); 
				_maxDamage = Random.Range(25,35); 
				_ramConsumed = Random.Range(20,30);
				break;
			case RarityType.Set:
				_name = "Cybermine";				
				_minDamage = Random.Range(20,30); 
				_maxDamage = Random.Range(30,40); 
				_ramConsumed = Random.Range(25,35);
				break;
			case RarityType.Unique:
				_name = "Quantum Mine";				
				_minDamage = Random.Range(25,35); 
				_maxDamage = Random.Range(35,50); 
				_ramConsumed = Random.Range(35,50);
				break;		
		}
		DetermineValue();
	}
	
    public override void TryAbility()
    {		
		// The next attack time moves forward before the RAM check, so a press that fails for lack
		// of RAM still starts the 0.5 second cooldown.
		if (Time.time > _nextAttackTime)
			_nextAttackTime = Time.time + getCooldown();
		else
			return;
	
		if (!(bool) Player)
			SetupLinks();
		if (!inventory.SubRAM(getRamConsumed())) {
			// Play an error noise
			SoundManager.Play(PrefabContainer.instance.getGUIErrorSound());
		} else {
			Vector3 desiredPosition = Player.transform.position;
			// Keeps the player's horizontal position but pins the height to 0.05, so the mine sits
			// just above the ground.
			desiredPosition.y = 0.05f;
			GameObject mine = (GameObject)Object.Instantiate(_minePrefab, desiredPosition, Quaternion.identity);
			// Parents the mine under the scene object named "Temporary Objects".
			mine.transform.parent = GameObject.Find("Temporary Objects").transform;
			MineManager minemanager = (MineManager)mine.GetComponent(typeof(MineManager));
			
			DamagePacket adjDamage = getDamageFinal();
			// The mine receives the same RAM amount that was just deducted.
			minemanager.SetupMine(adjDamage, Color.white, 10f, getRamConsumed());
		}
    }
	
	public override void ButtonUp()
	{	
		Deactivate();
	}
	
	public override string ToolTip()
	{
		string toolTip = _name + "\n" + _rarity + " Explosive Mine\n";
		toolTip += "Activate to lay a mine.\n";
		
		toolTip += "----------\n";
		toolTip += "DPS: " + getDPS()+ "\n";
		toolTip += "Damage: " + getMinDamage() + " - " + getMaxDamage() + "\n";
		toolTip += "Cooldown: " + getCooldown() + "\n";
		toolTip += "RAM used: " + getRamConsumed() + "\n";
		toolTip += "----------";
		foreach (Affix affix in _affixes.Keys)
		{
			toolTip += "\n" + affix + ": " + _affixes[affix];
		}
		toolTip += "\n----------\n";
		toolTip += "What was that clicking sound?\n";
		toolTip += "Value: " + _value + " bitcreds";
		return toolTip;
	}
	
	public override void Main () {
	
	}
}
