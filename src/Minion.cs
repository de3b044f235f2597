/*
 * Makes the item that summons an allied spider. The constructor sets name, lifetime range and
 * attack speed by rarity, rolls health and RAM cost within each tier's bounds, then prices the
 * item. TryAbility checks the cooldown, takes RAM from the inventory, spawns the spider enemy
 * prefab in front of the player and passes it the rolled stats through SetupMinion so it fights on
 * the player's side.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Minion : Item
{
	protected int _health;
	protected int _range; // lives range/4 seconds
	protected float _attackSpeed;

	public Minion() : this(RarityType.Common)
	{
	}

	public Minion(RarityType rarity)
	{
		// TryAbility repeats this call whenever the player or inventory link is missing.
		SetupLinks();
		_rarity = rarity;
		_icon = IconIndex.Mine;
		_cooldown = 1f;
		switch (rarity) {
			case RarityType.Common:
				_name = "Script Daemon";
				// Random.Range with ints leaves out the upper bound, so Common health and RAM both
				// fall between 10 and 15.
				_health = Random.Range(10,16);
				_range = 40;
				_attackSpeed = 2.5f;
				_ramConsumed = Random.Range(10,16);
				break;
			case RarityType.Uncommon:
				_name = "Watchdog Daemon";
				_health = Random.Range(20,31);
				_range = 60;
				_attackSpeed = 2.2f;
				_ramConsumed = Random.Range(15,21);
				break;
			case RarityType.Rare:
				_name = "Crawler Daemon";
				_health = Random.Range(40,61);
				_range = 80;
				_attackSpeed = 2f;
				_ramConsumed = Random.Range(20,26);
				break;
			case RarityType.Set:
				_name = "Botnet Daemon";
				_health = Random.Range(80,121);
				_range = 100;
				_attackSpeed = 1.8f;
				_ramConsumed = Random.Range(25,31);
				break;
			case RarityType.Unique:
				_name = "Black Widow Daemon";
				_health = Random.Range(150,251);
				_range = 120;
				_attackSpeed = 1.5f;
				_ramConsumed = Random.Range(30,41);
				break;
		}
		// Runs last because the price scales with the health just rolled.
		DetermineValue();
	}

	// Spawns a friendly spider by the player; its RAM comes back when it dies
	public override void TryAbility()
	{
		if (!Player || !inventory)
			SetupLinks();
		// The cooldown restarts before the RAM check, so a try without enough RAM still waits a
		// full cooldown.
		if (Time.time <= _nextAttackTime) return;
		_nextAttackTime = Time.time + getCooldown();
		if (!inventory.SubRAM(_ramConsumed)) {
			// Play an error noise
			SoundManager.Play(PrefabContainer.instance.getGUIErrorSound());
			return;
		}
		// Spawned two units ahead along the player's facing.
		GameObject minion = SpawnManager.instance.Spawn(PrefabContainer.instance.getSpiderEnemy(), Player.position + Player.forward * 2, 1, 0);
		minion.transform.parent = GameObject.Find("Temporary Objects").transform;
		EnemyAI ai = (EnemyAI)minion.GetComponent(typeof(EnemyAI));
		ai.SetupMinion(Player, _health, Color.cyan, _ramConsumed, _range, _attackSpeed);
	}

	public override void DetermineValue()
	{
		base.DetermineValue();
		// Health under 20 stays at the floor of 2, so health 15 doubles the value and health 200
		// multiplies it by 20, then the result is cut to an int.
		_value = (int)(_value * Mathf.Max(2, _health * 0.1f));
	}

	public override string ToolTip()
	{
		string toolTip = _name + "\n" + _rarity + " Minion\n";
		toolTip += "Activate to summon a spider.\n";
		toolTip += "----------\n";
		// Integer division: range 40 shows 10s and range 120 shows 30s.
		toolTip += "Health: " + _health + ", Lifetime: " + (_range / 4) + "s\n";
		toolTip += "Attack Speed: " + _attackSpeed + ", Cooldown: " + getCooldown() + "\n";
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
