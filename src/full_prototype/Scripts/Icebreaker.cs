/*
 * Defines the hacking tool item, whose constructor rolls name, speed, range and RAM cost from
 * rarity and then prices the item through the base valuation with an extra damage multiplier. When
 * activated, TryAbility enforces the cooldown and casts a ray from the screen center up to the
 * effective range. On a hackable hit with enough RAM, it spawns a link effect under the player's
 * weapon slot and hands it the hit. A miss shows a range hint once per run.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Icebreaker : Item  
{
	public Icebreaker() : this(RarityType.Common)
	{
	}
	
	public Icebreaker(RarityType rarity)
	{
		SetupLinks();
		_rarity = rarity;
		_icon = IconIndex.Icebreaker;
		_cooldown = 1;

		switch (rarity)	{
			case RarityType.Common:
				this._name = "Script Kiddie Icebreaker";
				_damage = 1f;
				// Integer Random.Range excludes its upper bound, so a Common range is 15 to 20 and
				// its RAM cost is 1 or 2.
				_range = Random.Range(15,21);
				_ramConsumed = Random.Range(1,3);
				break;
			case RarityType.Uncommon:
				this._name = "n00b Icebreaker";
				_damage = 1.2f;
				_range = Random.Range(17,23);
				_ramConsumed = Random.Range(4,9);
				break;
			case RarityType.Rare:
				this._name = "Cowboy Icebreaker";
				_damage = 1.5f;
				_range = Random.Range(19,25);
				_ramConsumed = Random.Range(5,13);
				break;
            case RarityType.Set:
				this._name = "Chinese Icebreaker";
				_damage = 2f;
				_range = Random.Range(21,27);
				_ramConsumed = Random.Range(8,16);
				break;
            case RarityType.Unique:
				this._name = "Military-Grade Icebreaker";
				_damage = 2.5f;
				_range = Random.Range(23,31);
				_ramConsumed = Random.Range(10,21);
				break;
		}
		DetermineValue();
	}

    static Icebreaker()
    {
        // This static flag is shared by every icebreaker, so the range hint appears at most once
        // across all of them.
        _haveDisplayedHackRangeHint = false;
    }

    private float _damage = 1f; //Hacking speed
    private int _range = 20; //Hacking distance
    [System.NonSerialized]
	protected static bool _haveDisplayedHackRangeHint;

	public virtual float getDamage ()
	{
		return _damage;
	}

	public virtual float getRange ()
	{
		// HackRange affixes from the whole inventory add to the rolled range, while the tooltip
		// shows only the rolled value.
		return _range + inventory.GetAffixTotal(Affix.HackRange);
	}

    public override string ToolTip()
    {
        string displayText = _name + "\n" + _rarity + " <color=lime>[Icebreaker]</color>\n";
        displayText += "Activate to Hack Servers\n";
        displayText += "----------\n";
        displayText += "Hacking Speed: " + _damage + "\n";
        displayText += "Range: " + _range + ", RAM: " + _ramConsumed;
        displayText += "\n----------";
        foreach (Affix key in _affixes.Keys)
            displayText += "\n" + key + ": " + _affixes[key];
        displayText += "\n----------";
        displayText += "\nValue: " + _value + " bitcreds";
        return displayText;
    }

    public override void DetermineValue()
    {
        base.DetermineValue();
        // The multiplier is twice the damage, floored at two: damage 1 gives 4x and damage 2.5
        // gives 5x.
        _value = (int) (this._value * (2 * Mathf.Max(2f, this._damage)));
    }

    public override void TryAbility()
    {
        if (!Player || !inventory)
            SetupLinks();
        if (Time.time <= (_nextAttackTime)) return;
        // The cooldown is used up before the hacking check, so an attempt made while already
        // hacking still starts a new wait.
        _nextAttackTime = Time.time + getCooldown();
        if (inventory.IsHacking) return;
        var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f));
        var hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, getRange()))
        {
            // SubRAM is evaluated only for objects tagged Hackable, so hits on untagged objects
            // cost no RAM.
            if (hit.transform.tag == "Hackable" && inventory.SubRAM(_ramConsumed)){
                this.StartHack(hit);
                SoundManager.Play(PrefabContainer.instance.getPackageSound());
            }
        }else if (!_haveDisplayedHackRangeHint){
            _haveDisplayedHackRangeHint = true;
            HintGUI.instance.NewHint("Protip:\nYou must be close to a server to hack it.  The crosshair will indicate whether you're close enough.");
        }
    }

    private void StartHack(RaycastHit hit)
    {
        var weaponSlot = Player.Find("Main Camera").Find("WeaponSlot");
        Transform lazbeam =(Transform)Object.Instantiate(PrefabContainer.instance.getHackLink(), weaponSlot.position , weaponSlot.rotation);
        lazbeam.transform.parent = weaponSlot;
        ((LinkController)lazbeam.GetComponent(typeof(LinkController))).StartHack(Player.transform,hit,this);
	}
}
