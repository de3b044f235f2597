/*
 * Base class for inventory items, storing name, rarity, RAM cost, cooldown and a table of affix
 * bonuses. It derives a sale value from rarity and the affix sum whenever the affixes change.
 * Subclasses override valuation, tooltips and TryAbility. SetupLinks finds the tagged player and
 * its inventory on demand, and the cooldown, crit and ability code rely on those links.
 * ItemComparison orders items for sorting by rarity, then by value.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[SerializeAll]
public class Item
{
	public Item()
	{
	    _name = "Unnamed Item";
	    _rarity = RarityType.Common;
	    _affixes = new Hashtable();
	    DetermineValue();
	}
    public Item(Hashtable hash, EquipmentSlot slot)
	{
        // The supplied table is used as is, and its values are later unboxed as floats, so they
        // must be boxed floats.
        _affixes = hash;
        DetermineValue();
    }

    //NoSerialize Attribute
    [DoNotSerialize]
    protected float _nextAttackTime = 0;

    [DoNotSerialize]
    protected bool _active; //Deactivateable

    protected string _name;
    protected int _value;
    protected RarityType _rarity;
    protected Hashtable _affixes = new Hashtable();
    protected IconIndex _icon = IconIndex.Laser;
    protected int _ramConsumed;
    protected float _effect = 1f;
    protected float _cooldown = .1f;
    
    protected InventoryControl inventory;
    protected Transform Player;

	public virtual string getName() {
		return _name;
	}
	
	public virtual void setName(string value) {
		_name = value;
	}
	
	public virtual int getValue() {
		return _value;
	}
	
	public virtual void setValue(int value) {
		_value = value;
	}
	
	public virtual float getEffect() {
		return _effect;
	}
	
	public virtual RarityType getRarity() {
		return _rarity;
	}

    public virtual void setRarity(RarityType value)
    {
		_rarity = value;
	}

	public virtual Texture2D getIcon() {
		return PrefabContainer.instance.getIcon((int)_icon);
	}

	public virtual int getRamConsumed ()
	{
		return _ramConsumed;	
	}

	public virtual float getCooldown ()
	{
		return _cooldown;	
	}

	public virtual float getCooldownFinal() {
		if(!inventory)
			SetupLinks();
		// AttackSpeed is a percentage: cooldown 1 with 25 gives 1.25 attacks per second, so 0.8
		// seconds. Cooldown 0.1 with 50 gives 15 per second, about 0.067 seconds, which rounds to
		// 0.07 and is then raised to the 0.1 floor.
		var aps = 1+(inventory.GetAffixTotal (Affix.AttackSpeed) *.01f); //get attacks speed, 
		float attackpersecond = (1/_cooldown)*aps;
		aps = (1/attackpersecond);
		aps = (Mathf.Round(aps *100f)/100f);
		var newaps = Mathf.Max(.1f,aps);
		return newaps;
	}

	public virtual int getDPS() {	return 0;	}
	public virtual int getDPSFinal() {	return 0;	}
	public virtual int getMinDamage() {		return 0;	}
    public virtual int getMaxDamage() {		return 0;	}
	public static int ItemComparison(Item x, Item y)
	{
	    //returns 1 if first item should be advanced in the sort, 0 if they are equal, -1 if less.
	    if (x == null && y == null)
	        return 0;//x and y are equal!
	    if (x == null)
	        return 1;//y is greater!!
	    if (y == null)
	        return -1;//x is greater!!
	    // Items sort in descending order by rarity index and then by value, with nulls placed
	    // last, and the sign of the subtraction serves as the comparison result.
	    if (x.getRarity() != y.getRarity())
	        return (int)y.getRarity() - (int)x.getRarity();

	    return y.getValue() - x.getValue();
	}
	public static int ItemComparison(object x, object y) {	return ItemComparison((Item)x, (Item)y);	}
	
	
	
	
	
	
	/*Affix Stuff*/
	public virtual void addAffix(Affix affix, float value)
	{
		if (this._affixes.ContainsKey(affix)){
			float oldValue = (float)this._affixes[affix];
			this._affixes[affix] = oldValue + value;
		}else{
			this._affixes.Add(affix, value);
		}
		this.DetermineValue();
	}

	public virtual void removeAffix(Affix affix)
	{
		this._affixes.Remove(affix);
		this.DetermineValue();
	}
	
	public virtual Hashtable getAffixes()
	{
		return this._affixes;
	}
	
	public virtual int getAffixCount()
	{
		return this._affixes.Count;
	}
	
	public virtual float getAffix(Affix affix)
	{
		float value = 0;
		if (_affixes.ContainsKey(affix))
			value = (float)_affixes[affix];
		return value;
	}
	
	private float getTotalAffixValue()
	{
		if (this._affixes == null)
			return 0;
	
		var ret = 0f;
	
		var Affixes = System.Enum.GetValues(typeof(Affix));
		for (var x = 0; x < Affixes.Length; x++) {
			var tempAffixValue = 0.0f;
			// Summing over the Affix enum ignores any key in the table that is not an Affix value.
			if (this._affixes.ContainsKey(Affixes.GetValue(x)))
				tempAffixValue = (float)this._affixes[Affixes.GetValue(x)];
			ret += tempAffixValue;
		}
		return ret;
	}
	
	public virtual void setAffixes() {
		this._affixes = new Hashtable();
		// Mods get one affix on top of the rarity count, so an Uncommon mod ends up with two or
		// three.
		if (this.GetType().Equals(typeof(Mod)))
			this.AddRandomAffixes(1);
		switch(this.getRarity()){
			case RarityType.Common:
				break;
			case RarityType.Uncommon:
				this.AddRandomAffixes(Random.Range(1,3));
				break;
			case RarityType.Rare:
				this.AddRandomAffixes(Random.Range(3,6));
				break;
			case RarityType.Set:
				this.AddRandomAffixes(Random.Range(4,7));
				break;
            case RarityType.Unique:
				this.AddRandomAffixes(6);
				break;
		}
	}
	
	protected virtual void AddRandomAffixes(int NumAffixes)
	{
		var AffixPool = ItemGenerator.getAffixAttributes(this);
		for (var x = 0; x < NumAffixes; x++) {
			// Affixes are picked with replacement, so the same affix can be chosen twice, and
			// addAffix then adds the rolls together. The y+1 makes the range's upper end
			// reachable.
			var selIndex = Random.Range(0,AffixPool.length);
			var rand = ((AffixAttribute)(AffixPool[selIndex]));
			this.addAffix(rand.affix,Mathf.Round(Random.Range((int)rand.range.x, (int)rand.range.y+1)));
			}
			this.DetermineValue();
	}
	
	
	
	/* Standard Callbacks*/
	public virtual void DetermineValue() {
		Item item = this;
		// Value is 5 plus half of one-plus-affix-sum, times rarity index plus one, truncated: an
		// affix sum of 3 with index 2 gives 5 + 2 * 3 = 11.
		item._value = (int)(5 + (0.5f*(1 +item.getTotalAffixValue())) * ((int)_rarity+1));
	}
	
	public virtual string ToolTip() {
		var displayText = _name+"\n" + _rarity;
		displayText += "\n----------";
		foreach (Affix key in this._affixes.Keys)
			displayText += "\n" + key + ": " + this._affixes[key];
		displayText += "\n----------";
		displayText += "\nValue: " + this._value + " bitcreds";
		return displayText;
	}
	
	public virtual void TryAbility() {
		if (!Player || !inventory)
		SetupLinks();
	}
	
	protected virtual void SetupLinks()
	{
		var player = GameObject.FindWithTag ("Player");
		// If no object carries the Player tag, both links stay unset, and callers try again on
		// their next use.
		if (player){
		Player = player.transform;
		inventory = (InventoryControl)Player.GetComponent(typeof(InventoryControl));
		}
	}
	
	protected virtual bool isCrit()
	{
		// Crit chance is a percentage, so 25 becomes 0.25, and a Random.value at or below it
		// counts as a crit.
		var critchance = (inventory.GetCritChance()*.01f);
		var gotcrit = Random.value;
		return ((gotcrit <= critchance) ? true : false);
	}
	
	public virtual void ButtonUp() {}
	public virtual int DeactivateTimer() {	return 0;	}
	public virtual void Deactivate() {	}
	public virtual void Main() {}
}
