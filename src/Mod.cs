/*
 * Builds a mod item whose rarity only chooses its name. Its tooltip lists each affix with its
 * amount, followed by the value that DetermineValue sets.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Mod : Item
{
	public Mod() : this(RarityType.Common)
	{
	}

	public Mod(RarityType rarity)
	{
		_rarity = rarity;
		_icon = IconIndex.Mod;
		float rand = Random.value;

		switch(rarity)
		{
			case RarityType.Common:
				_name = "Grey Hat Modchip";
				break;
			case RarityType.Uncommon:
				_name = "Black Hat Module";
				break;
			case RarityType.Rare:
				_name = "Akihabara Gold Standard";
				break;
			case RarityType.Set:
				_name = "Downloadable RAM";
				break;
			case RarityType.Unique:
				_name = "Biosoft Mod";
				break;
		}
		DetermineValue();
	}
	
	public override string ToolTip()
	{
		string toolTip = _name + "\n" + _rarity + " Mod";
		toolTip += "\n----------";
		// Affixes appear in the dictionary's enumeration order, one per line.
		foreach (Affix affix in _affixes.Keys)
		{
			toolTip += "\n" + affix + ": " + _affixes[affix];
		}
		toolTip += "\n----------";
		toolTip += "\nValue: " + _value + " bitcreds";
		return toolTip;
	}

	public override void Main () {
	
	}
}
