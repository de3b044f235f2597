/*
 * A jump item whose rarity sets its name, upward speed and a random RAM cost, with a half-second
 * cooldown between jumps. TryAbility launches only from the ground. It replaces the motor's
 * vertical speed with the effect and keeps the horizontal speed. The item's value grows with a
 * quarter of the jump speed.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Jump : Item
{
	public Jump() : this(RarityType.Common)
	{
	}

	public Jump(RarityType rarity)
	{
		SetupLinks();
		_rarity = rarity;
		_icon = IconIndex.Mod;
		_cooldown = 0.5f;
		switch (rarity) {
			case RarityType.Common:
				_name = "Packet Hop";
				_effect = 8f;
				_ramConsumed = Random.Range(3,6);
				break;
			case RarityType.Uncommon:
				_name = "Bounce Routine";
				_effect = 10f;
				_ramConsumed = Random.Range(4,8);
				break;
			case RarityType.Rare:
				_name = "Leapfrog Protocol";
				_effect = 12f;
				_ramConsumed = Random.Range(5,10);
				break;
			case RarityType.Set:
				_name = "Gravity Hack";
				_effect = 14f;
				_ramConsumed = Random.Range(6,12);
				break;
			case RarityType.Unique:
				_name = "Orbital Uplink";
				_effect = 16f;
				_ramConsumed = Random.Range(8,15);
				break;
		}
		DetermineValue();
	}

	// Jump off the ground with the effect as upward speed; the RAM comes back as you fly
	public override void TryAbility()
	{
		if (!Player || !inventory)
			SetupLinks();
		if (Time.time <= _nextAttackTime) return;
		CharacterMotor motor = (CharacterMotor)Player.GetComponent(typeof(CharacterMotor));
		if (!motor.grounded) return;
		// The cooldown starts before the RAM check, so a press that the RAM cannot pay for still
		// has to wait half a second.
		_nextAttackTime = Time.time + getCooldown();
		if (!inventory.SubRAM(_ramConsumed)) return;
		Vector3 velocity = motor.movement.velocity;
		velocity.y = _effect;
		motor.SetVelocity(velocity);
		// The RAM is given back in the same call, so having the RAM is all a jump needs.
		inventory.AddRAM(_ramConsumed);
	}

	public override void DetermineValue()
	{
		base.DetermineValue();
		// A Common jump of 8 doubles the base value and a Unique one of 16 quadruples it, with the
		// result truncated to an int.
		_value = (int)(_value * 0.25f * _effect);
	}

	public override string ToolTip()
	{
		string toolTip = _name + "\n" + _rarity + " Jump\n";
		toolTip += "Activate to jump.\n";
		toolTip += "----------\n";
		toolTip += "Jump Speed: " + _effect + "\n";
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
