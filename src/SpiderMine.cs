/*
 * Builds a fixed Unique mine variant that reuses Mine's placement logic with a different prefab
 * and its own tooltip.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class SpiderMine : Mine
{	
	/// <summary>
	/// base() runs Mine's parameterless constructor, which loads prefab 2. This body replaces it
	/// with prefab 3 and sets every stat itself, so the result is always Unique.
	/// </summary>
	public SpiderMine() : base()
	{
		_rarity = RarityType.Unique;
		_icon = IconIndex.Mine;
		_minePrefab = AbilityContainer.instance.getAbilityParticle(3);
		_cooldown = 0.5f;
		_name = "Spider Mine";				
		_minDamage = Random.Range(25,35); 
		_maxDamage = Random.Range(35,50); 
		_ramConsumed = Random.Range(35,40);
		DetermineValue();
	}	
	
	public override string ToolTip()
	{
		// Shares Mine's layout but labels the item and its action as a seeking spider mine.
		string toolTip = _name + "\n" + _rarity + " Spider Mine\n";
		toolTip += "Activate to lay a seeking mine.\n";
		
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
		toolTip += "What was that skittering sound?\n";
		toolTip += "Value: " + _value + " bitcreds";
		return toolTip;
	}
	
	public override void Main () {
	
	}
}
