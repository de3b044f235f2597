/*
 * A healing item whose rarity sets its name, its heal amount and a random RAM cost when it is
 * built. A press reserves that RAM and spawns the Heal prefab on the player for HealObject to run.
 * Releasing calls Deactivate, which removes the prefab and gives the same RAM back. The item's
 * value is the base value times the heal amount, and at least double the base.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Heal : Item
{
	[DoNotSerialize]
	protected GameObject _healObject;

	public Heal() : this(RarityType.Common)
	{
	}

	public Heal(RarityType rarity)
	{
		SetupLinks();
		_rarity = rarity;
		_icon = IconIndex.Mod;
		switch (rarity) {
			case RarityType.Common:
				_name = "Patch";
				_effect = 2f;
				// Random.Range with ints leaves out its upper bound, so a Patch costs 10 to 15
				// RAM.
				_ramConsumed = Random.Range(10,16);
				break;
			case RarityType.Uncommon:
				_name = "Hotfix";
				_effect = 4f;
				_ramConsumed = Random.Range(15,21);
				break;
			case RarityType.Rare:
				_name = "Service Pack";
				_effect = 7f;
				_ramConsumed = Random.Range(20,26);
				break;
			case RarityType.Set:
				_name = "Defragmenter";
				_effect = 11f;
				_ramConsumed = Random.Range(25,31);
				break;
			case RarityType.Unique:
				_name = "System Restore";
				_effect = 16f;
				_ramConsumed = Random.Range(30,41);
				break;
		}
		DetermineValue();
	}

	// Hold to heal every half second (HealObject), keeping the RAM until released
	public override void TryAbility()
	{
		if (!Player || !inventory)
			SetupLinks();
		// Pressing again while active does nothing, so the RAM is taken only once per hold.
		if (_active) return;
		if (!inventory.SubRAM(_ramConsumed)) return;
		_active = true;
		_healObject = (GameObject)Object.Instantiate(PrefabContainer.instance.getHeal(), Player.position, Player.rotation);
		_healObject.transform.parent = Player;
		((HealObject)_healObject.GetComponent(typeof(HealObject))).Setup(this);
	}

	public override void ButtonUp() {	Deactivate();	}

	public override void Deactivate()
	{
		if (_active)
		{
			if (_healObject)
				((HealObject)_healObject.GetComponent(typeof(HealObject))).Die();
			_healObject = null;
			inventory.AddRAM(_ramConsumed);
			_active = false;
		}
	}

	public override void DetermineValue()
	{
		base.DetermineValue();
		// A Common heal of 2 doubles the base value, and a Unique heal of 16 multiplies it by 16.
		_value = (int)(_value * Mathf.Max(2f, _effect));
	}

	public override string ToolTip()
	{
		string toolTip = _name + "\n" + _rarity + " Heal\n";
		toolTip += "Hold to heal.\n";
		toolTip += "----------\n";
		toolTip += "Healing: " + _effect + " every 0.5s\n";
		toolTip += "RAM used: " + _ramConsumed + "\n";
		toolTip += "----------";
		foreach (Affix affix in _affixes.Keys)
		{
			toolTip += "\n" + affix + ": " + _affixes[affix];
		}
		toolTip += "\n----------";
		toolTip += "\nValue: " + _value + " bitcreds";
		return toolTip;
	}
}
