/*
 * Makes a speed-boost item that is held down rather than tapped. The constructor sets the speed
 * multiplier by rarity, rolls the RAM cost and prices the item. TryAbility takes RAM once and
 * raises all three CharacterMotor max speeds. Releasing the button calls Deactivate, which
 * restores the inventory's speed and refunds the RAM. _active ties the two together, so each hold
 * charges and refunds only once.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Sprint : Item
{
	public Sprint() : this(RarityType.Common)
	{
	}

	public Sprint(RarityType rarity)
	{
		SetupLinks();
		_rarity = rarity;
		_icon = IconIndex.Mod;
		switch (rarity) {
			case RarityType.Common:
				_name = "Overclock";
				_effect = 1.5f;
				// The upper bound is left out, so Common costs 5 to 10 RAM.
				_ramConsumed = Random.Range(5,11);
				break;
			case RarityType.Uncommon:
				_name = "Turbo Boost";
				_effect = 1.75f;
				_ramConsumed = Random.Range(8,14);
				break;
			case RarityType.Rare:
				_name = "Hyperthreading";
				_effect = 2f;
				_ramConsumed = Random.Range(10,17);
				break;
			case RarityType.Set:
				_name = "Quantum Tunneling";
				_effect = 2.25f;
				_ramConsumed = Random.Range(12,20);
				break;
			case RarityType.Unique:
				_name = "Lightspeed Bus";
				_effect = 2.5f;
				_ramConsumed = Random.Range(15,25);
				break;
		}
		DetermineValue();
	}

	// Hold to run faster, keeping the RAM until released
	public override void TryAbility()
	{
		if (!Player || !inventory)
			SetupLinks();
		// Without this guard, each call while the button is held would take RAM again.
		if (_active) return;
		if (!inventory.SubRAM(_ramConsumed)) return;
		_active = true;
		// Scales the inventory's current movement speed: 10 with Overclock's 1.5 becomes 15
		// forward, sideways and backwards.
		float speed = inventory.GetMovementSpeed() * _effect;
		CharacterMotor motor = (CharacterMotor)Player.GetComponent(typeof(CharacterMotor));
		motor.movement.maxForwardSpeed = speed;
		motor.movement.maxSidewaysSpeed = speed;
		motor.movement.maxBackwardsSpeed = speed;
	}

	public override void ButtonUp() {	Deactivate();	}

	public override void Deactivate()
	{
		if (_active)
		{
			// Speed is reset before the RAM comes back, and the _active check keeps a second
			// release from refunding twice.
			inventory.UpdateMovementSpeed();
			inventory.AddRAM(_ramConsumed);
			_active = false;
		}
	}

	public override void DetermineValue()
	{
		base.DetermineValue();
		// An effect of 1.5 triples the base value, and 2.5 makes it five times as large.
		_value = (int)(_value * 2 * _effect);
	}

	public override string ToolTip()
	{
		string toolTip = _name + "\n" + _rarity + " Sprint\n";
		toolTip += "Hold to run faster.\n";
		toolTip += "----------\n";
		toolTip += "Speed: x" + _effect + "\n";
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
