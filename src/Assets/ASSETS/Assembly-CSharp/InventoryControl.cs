using System;
using System.Collections;
using UnityEngine;

// Inventory Control
[Serializable]
[RequireComponent(typeof(CharacterMotor))]
[SerializeAll]
public class InventoryControl : MonoBehaviour
{
	private string Name = "Hiro";

	private int MaxRAM = 60;

	[DoNotSerialize]
	private int UsedRAM = 0;

	[DoNotSerialize]
	private int _ramToReturn = 0;

	private float _ramReturnCooldown = 0.3f;

	[DoNotSerialize]
	private float _nextRamReturnTime = 0;

	private float baseCritChance = 5;
	private float baseCritMultiplier = 150;

	private int XP = 0;


	private int NextLevelXP = 50;
	private float XP_INCREASE_RATIO = 1.3f;
	private int Level = 1;
	private int TalentPoints;
	private Hashtable Talents = new Hashtable();

	private int AbilityPoints;
	private int MaxHealth = 100;

	[DoNotSerialize]
	private int DamageTaken = 0;

	private int Credits = 5;

	private int _creditsLost = 0;

	private int PickupRadius = 3;
	private float BASE_MOVEMENT_SPEED = 6.0f;
	[DoNotSerialize]
	public bool IsHacking = false;

	private int NUM_EQUIP = 9;
	private int INVENTORY_SIZE = 45;

	public Item[] Equipment;
	public Item[] MainInventory;

	AbilitiesManager AbilitiesManager;

	public bool GodMode;

	public bool Godbreaker;

	// Stores whether we've displayed these hints during this playthrough
	private bool _haveDisplayedItemHint = false;
	private bool _haveDisplayedLevelupHint = false;
	private bool _haveDisplayedDeathHint = false;
	private bool _haveDisplayedRamHint = false;

	public void Awake()
	{
		MainInventory = new Item[INVENTORY_SIZE];
		Equipment = new Item[NUM_EQUIP];	
	}
	
	public void Start () {

		GodMode = PlayerPrefsX.GetBool("God Mode", false);

		Godbreaker = PlayerPrefsX.GetBool("Godbreaker", false);

		// Give you some default stuff
		Equipment[0] = ItemGenerator.CreateNoobCannon();
		Equipment[1] = ItemGenerator.CreateIcebreaker(RarityType.Common);

		Equipment[7] = ItemGenerator.CreateSprint(RarityType.Common);
		Equipment[8] = ItemGenerator.CreateJump(RarityType.Common);

		if (Godbreaker)
		{
			Equipment[1] = ItemGenerator.CreateGodbreaker();
		}
		
		AbilitiesManager = (AbilitiesManager)GetComponent("AbilitiesManager");
	}
	
	public void Update () {
		GodMode = PlayerPrefsX.GetBool("God Mode", false);

		Godbreaker = PlayerPrefsX.GetBool("Godbreaker", false);

		// Keep the player from falling forever
		if (transform.position.y < -100) {
			Die();
		}
		UpdateRAM();
	}
	
	public virtual void AddRAM(int add_RAM) {
		if (add_RAM < 0) {
			Debug.Log("Can't add negative ram");
		} else {
			_ramToReturn += add_RAM;
			if (_ramToReturn > UsedRAM) {
				Debug.Log ("Something returned more ram than it should have!");
				_ramToReturn = UsedRAM;	
			}
		}
	}
	
	public virtual bool SubRAM(int sub_RAM) {
		// Check if the ram doesn't overflow the player
		if (UsedRAM + sub_RAM > GetMaxRAM()) {
			if (!_haveDisplayedRamHint) {
				_haveDisplayedRamHint = true;
				HintGUI.instance.NewHint("Protip:\nEverything you do launches a program, and programs use RAM until they are done.");
			}
			DamageFlashManager.instance.FlashRam();
			return false;
		}
		// Else perform the operation
		else {
			UsedRAM  += sub_RAM;
			return true;
		}
	}
	
	// Each cycle, free up RAM if necessary
	private void UpdateRAM() {
		if (Time.time > _nextRamReturnTime) {
			_nextRamReturnTime = Time.time + GetRAMReturnCooldown();
		} else {
			return;
		}
		if (_ramToReturn > 0) {
			_ramToReturn = Mathf.Max(0, _ramToReturn - 1);
			UsedRAM  = Mathf.Max(0, UsedRAM  - 1);
		}
		
	}

	/// <summary>
	/// Takes the damage from the Damage Packet and handles any death that results.
	/// </summary>
	/// <param name='packet'>
	/// The Damage Packet
	/// </param>
	public virtual void TakeDamage (DamagePacket packet) {
		if (GodMode)
		{
			return;  // do nothing with god mode on
		}
		DamageTaken = DamageTaken + packet.Damage;
		if (DamageTaken < 0) { DamageTaken = 0; }
		// Die
		else if (DamageTaken >= GetMaxHealth()) {
			Die ();
			return;
		}
		// Heal up
		if (packet.Damage < 0) {
			FloatingTextManager.instance.SpawnNotificationText("+" + (-1 * packet.Damage) + " Health");
		} else if (packet.Damage > 0) {
			SoundManager.Play(PrefabContainer.instance.getPlayerDamagedSound());
			FloatingTextManager.instance.SpawnNotificationText("-" + packet.Damage + " Health");
			DamageFlashManager.instance.FlashDamage();
		}
	}
	
	/// <summary>
	/// Handles the player dying
	/// </summary> 
	public virtual void Die () {
		// If the player is hacking, cancel so we don't have full speed
		LinkController hackingLink = (LinkController)GetComponentInChildren(typeof(LinkController));
        if (hackingLink) {
            hackingLink.CancelHack();
        }
		// Unlock the mouse
        Screen.lockCursor = false;
		// Display a hint
		if (!_haveDisplayedDeathHint) {
			_haveDisplayedDeathHint = true;
			HintGUI.instance.NewHint("Protip:\nYou died! Maybe try hacking a smaller server next time.");
		}
		// Turn off all the powerups
		for (int i = 0; i < Equipment.Length; i++) {
			if (Equipment[i] != null) {
				Equipment[i].Deactivate();
			}
		}
		// Take money for the respawn...If you have enough
        _creditsLost = (int)Mathf.Clamp((.25f * Credits), 0, 50000);
		Credits = Credits - _creditsLost;

		// Reset the ram
		UsedRAM = 0;
		// Reset the damage
		DamageTaken = 0;
		// Damn
		GameStateMachine.instance.setstate_gameover();
	}
	
	#region Inventory
	
	/// <summary>
	/// Picks up item, adds it to the inventory, and displays a notification
	/// </summary>
	/// <param name='item'>
	/// The item picked up.
	/// </param>
	public virtual bool PickupItem (Item item){
		if(AddItem(item)){
			FloatingTextManager.instance.SpawnNotificationText("Picked up: " + item.getName());
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds an item to the first empty spot in the inventory.
	/// Returns true on success.
	/// </summary>
	public virtual bool AddItem (Item item){
		if (!_haveDisplayedItemHint) {
			_haveDisplayedItemHint = true;
			HintGUI.instance.NewHint("Protip:\nYou found an item! Press I or E to open your inventory.");
		}
		for (int i = 0; i < INVENTORY_SIZE; i++) {
			if (MainInventory[i] == null) {
				MainInventory[i] = item;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Picks up credits, adds to player's credits, and displays a notification
	/// </summary>
	/// <param name='creds'>
	/// The credits
	/// </param>
	public virtual bool PickupCredits (int creds){
		if(AddCredits(creds)) {
			FloatingTextManager.instance.SpawnNotificationText("Picked up " + creds + " credits");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds credits to the player's credits.
	/// Returns fail if a credit would go negative
	/// </summary>
	public virtual bool AddCredits (int creds) {
		Credits += creds;
		if (Credits < 0) {
			// I'm sorry, what...
			Credits -= creds;
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Getter for credits
	/// </summary>
	/// <returns>
	/// The credits
	/// </returns>
	public virtual int GetCredits (){
		return Credits;
	}

	/// <summary>
	/// Gets the credits lost upon death
	/// </summary>	
	public virtual int GetCreditsLost() {
		return _creditsLost;
	}
	
	#endregion
	
	#region Properties
	
	// Getters //

	public virtual float GetRAM () {
		return GetMaxRAM() - UsedRAM;
	}

	public virtual float GetMaxRAM () {
		return MaxRAM + GetAffixTotal(Affix.RAM);
	}

	public virtual int GetXP () {
		return XP;
	}

	public virtual void AddXP (int value) {
		FloatingTextManager.instance.SpawnNotificationText("Gained " + value + " XP!");
		XP += value;
		if (XP >= NextLevelXP) {
			LevelUp();
		}
	}

	public virtual string GetName () {
		return Name;
	}

	public virtual void SetName (string value) {
		Name = value;
	}

	public virtual int GetNextLevelXP () {
		return NextLevelXP;
	}

	public virtual int GetLevel () {
		return Level;
	}

	public virtual int GetAbilityPoints () {
		return AbilityPoints;
	}

	public virtual void SetAbilityPoints (int value) {
		AbilityPoints = value;
	}

	public virtual int GetTalentPoints () {
		return TalentPoints;
	}

	public virtual void SetTalentPoints (int value) {
		TalentPoints = value;
	}

	/// <summary>
	/// Returns whether the player is at full health.
	/// </summary>
	public virtual bool IsFullHealth () {
		return (GetMaxHealth() == GetHealth()) ? true : false;
	}

	/// <summary>
	/// Returns the MaxHealth.
	/// </summary>
	public virtual float GetMaxHealth () {
		return MaxHealth + GetAffixTotal(Affix.MaxHealth);
	}

	/// <summary>
	/// Getter for Health
	/// </summary>
	public virtual float GetHealth () {
		return GetMaxHealth() - DamageTaken;
	}
	
	public virtual float GetCritChance () {
		return Mathf.Clamp(baseCritChance + GetAffixTotal(Affix.CritChance), 0, 100);
	}
	
	public virtual float GetCritMultiplier () {
		return baseCritMultiplier + GetAffixTotal(Affix.CritMultiplier);
	}
	
	public virtual float GetMovementSpeed () {
		float speed = BASE_MOVEMENT_SPEED;
		float bonus = GetAffixTotal(Affix.MovementSpeed);
		if (bonus > 0) {
			speed *= 1 + (bonus * 0.01f);
		}
		return speed;
	}

	public virtual Item GetEquippedItem (EquipmentSlot index) {
		return Equipment[(int)index];
	}

	public virtual int GetPickupRadius () {
		return PickupRadius;
	}

	/**
	 * Returns the reset cooldown of ram
	 * @return
	 	Between 0.1 and infinite seconds
	 */
	public virtual float GetRAMReturnCooldown () {
		float cd = 1 + GetAffixTotal(Affix.FasterRAMReturn) * .01f;
		float newCD = 1 / _ramReturnCooldown;
		newCD = 1 / (newCD * cd);
		newCD = Mathf.Round(newCD * 100.0f) / 100.0f; // through some magick we avoid the floating point rounding issue which allows us to floor it
		newCD = Mathf.Max(.1f, newCD);
		
		return newCD;
	}
	
	public virtual float GetDPS() {
		float dps = 0;
		Item I = Equipment[0];
		if (I != null) {
			dps = I.getDPSFinal();
		}
		return dps;
	}

	/// <summary>
	/// Adds up the given Affixes from every equipped Item in Equipment.
	/// </summary>
	/// <param name='affix'>
	/// The Affix you want the totals for.
	/// </param>
	/// <returns>
	/// Total added by all Equipment.
	/// </returns>
	public virtual float GetAffixTotal(Affix affix) {
		float total = 0;
		for (int i = 0; i < NUM_EQUIP; i++) {
			if (Equipment[i] != null) {
				total += Equipment[i].getAffix(affix);
			}
		}
		total += GetTalent(affix);
		return total;
	}

	#endregion
	
	#region Equipment
	
	
	/// <summary>
	/// Tries the ability for the item in the specified slot, if there is one equipped.
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	public virtual void TryItemAbility(EquipmentSlot index) {
		if (Equipment[(int)index] == null)
			return;
		Item item = Equipment[(int)index];
		item.TryAbility();
	}
	
	/// <summary>
	/// Tries the button up for the item in the specified slot, if there is one equipped.
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	public virtual void TryButtonUp(EquipmentSlot index) {
		if (Equipment[(int)index] == null)
			return;
		Item item = Equipment[(int)index];
		item.ButtonUp();
	}
	
	
	/// <summary>
	/// Equips the item into the given index, returns if it worked.
	/// </summary>
	/// <param name='item'>
	/// The item to equip.
	/// </param>
	/// <param name='index'>
	/// The index to equip it to.
	/// </param>
	public virtual bool EquipItem(Item item, EquipmentSlot index, ItemPosition ItemLastPosition) {

		ItemOrigin origin = ItemLastPosition.Origin;

		if (Equipment[(int)index] == null) {

			if (origin == ItemOrigin.Equipment || origin == ItemOrigin.Inventory) {
				Equipment[(int)index] = item;
				return true;
			} else if(origin == ItemOrigin.Store || origin == ItemOrigin.Buyback) {
				if (AddCredits(-1 * item.getValue())) {
					Equipment[(int)index] = item;
					return true;
				}
			}

			return false;

		} else {
			// Unequip first!
			Equipment[(int)index].Deactivate();
		    // Swap
			if (origin == ItemOrigin.Equipment) {

				Item temp = Equipment[(int)index];
				Equipment[(int)index] = item;
				Equipment[ItemLastPosition.Index] = temp;
				return true;

			} else if (origin == ItemOrigin.Inventory){
				
				Item temp = Equipment[(int)index];
				Equipment[(int)index] = item;
				MainInventory[ItemLastPosition.Index] = temp;
				return true;

			} else if (origin == ItemOrigin.Store || origin == ItemOrigin.Buyback) {
				return false;
			} else {
				Debug.Log ("Error equipping item from unknown source");
				return false;
			}
		}

		 
	}
	
	/// <summary>
	/// Tries to remove the item from the given index.
	/// </summary>
	/// <param name='EquipIndex'>
	/// The item to remove.
	/// </param>
	public virtual bool TryUnequip (int EquipIndex) {
	    if (Equipment[EquipIndex] == null) return false;
	    float hpcost = Equipment[EquipIndex].getAffix(Affix.MaxHealth);
	    if (hpcost >= GetHealth()) return false;
	    float ramCost = Equipment[EquipIndex].getAffix(Affix.RAM);
	    if (ramCost > GetRAM()) { return false; }
	    Equipment[EquipIndex].Deactivate ();
	    bool success = AddItem (Equipment [EquipIndex]);
	    if (success) {
	    	Equipment [EquipIndex] = null;
    		CheckAffixes();                            
			return true; 
		} else { return false; }
	}
	
	/// <summary>
	/// Tries to pick up the item and returns it
	/// </summary>
	/// <param name='EquipIndex'>
	/// The item to remove.
	/// </param>
	public virtual Item PickUpEquippedItem(int EquipIndex) {
	    if (Equipment[EquipIndex] == null) return null;
	    float hpcost = Equipment[EquipIndex].getAffix(Affix.MaxHealth);
	    if (hpcost >= GetHealth()) return null;
	    float ramCost = Equipment[EquipIndex].getAffix(Affix.RAM);
	    if (ramCost > GetRAM()) { return null; }
	    Item temp = Equipment[EquipIndex];
        Equipment[EquipIndex] = null;
        return temp;
	}	
	#endregion
	
	/// <summary>
	/// Determines if a particular item is equipped.
	/// </summary>
	/// <returns>
	/// <c>true</c>, if equipped, <c>false</c> otherwise.
	/// </returns>
	/// <param name='item'>
	/// The Item you're checking.
	/// </param>
	public virtual bool IsEquipped(Item item) {
		for (int i = 0; i < Equipment.Length; i++) {
			if (item == Equipment[i])
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the equipped icebreaker
	/// </summary>
	/// <returns>
	/// The icebreaker.
	/// </returns>
	public virtual Icebreaker GetIcebreaker () {
		for (int i = 0; i < Equipment.Length; i++) {
			Item item = Equipment[i];
			if (item != null && item.GetType() == typeof(Icebreaker)) {
				return (Icebreaker)item;
			}
		}
		return null;
	}

	/// <summary>
	/// Picks up the inventory item.
	/// </summary>
	/// <returns>
	/// The inventory item.
	/// </returns>
	/// <param name='index'>
	/// Index.
	/// </param>
	public virtual Item PickUpInventoryItem(int index) {
		if (MainInventory[index] == null)
			return null;
		Item item = MainInventory[index];
		MainInventory[index] = null;
		return item;
	}
	
	/// <summary>
	/// Adds an item into the inventory slot
	/// </summary>
	/// <returns>
	/// The inventory item.
	/// </returns>
	/// <param name='item'>
	/// item to add
	/// </param>
	/// <param name='index'>
	/// Index.
	/// </param>
	public virtual bool AddItem(Item item, int index, ItemPosition ItemLastPosition) {
		if (item == null) {
			return false;
		}

		ItemOrigin origin = ItemLastPosition.Origin;

		if (MainInventory[index] == null) {

			if (origin == ItemOrigin.Equipment || origin == ItemOrigin.Inventory) {
				MainInventory[index] = item;
				return true;
			} else if(origin == ItemOrigin.Store || origin == ItemOrigin.Buyback) {
				if (AddCredits(-1 * item.getValue())) {
					MainInventory[index] = item;
					return true;
				}
			}

			return false;

		} else {
			// Swap
			if (origin == ItemOrigin.Equipment) {

				Item temp = MainInventory[index];
				MainInventory[index] = item;
				Equipment[ItemLastPosition.Index] = temp;
				return true;

			} else if (origin == ItemOrigin.Inventory){
				
				Item temp = MainInventory[index];
				MainInventory[index] = item;
				MainInventory[ItemLastPosition.Index] = temp;
				return true;

			} else if (origin == ItemOrigin.Store || origin == ItemOrigin.Buyback) {
				return false;
			} else {
				Debug.Log ("Error equipping item from unknown source");
				return false;
			}
		}
	}

	public virtual bool AddItem(Item item, ItemPosition ItemLastPosition) {
		int index = 0;
		while(index < MainInventory.Length) {
			if (MainInventory[index] == null) {
				return AddItem(item, index, ItemLastPosition);
			}
			index++;
		}
		return false;
	}

	/* Emulates Undo
	* Adds the item specified back to it's original position
	*/
	public virtual void RestoreItem(Item item, ItemPosition ItemLastPosition) {		
		if (ItemLastPosition.Origin == ItemOrigin.Equipment) {
			Equipment[ItemLastPosition.Index] = item;
		} else if (ItemLastPosition.Origin == ItemOrigin.Inventory) {
			MainInventory[ItemLastPosition.Index] = item;
		}
	}
	
	public virtual void RemoveItemAtIndex(int index) {
		MainInventory[index] = null;
	}
	
	public virtual void SortInventory() {
		Array.Sort(MainInventory, Item.ItemComparison);
	}
	
	/// <summary>
	/// Update affixes called after an item is equipped, deactivated, used up, etc.
	/// </summary>
	public virtual void CheckAffixes () {
		UpdateMovementSpeed();
	}
	
	public virtual void UpdateMovementSpeed () {
		float speed = GetMovementSpeed();
		CharacterMotor movement = (CharacterMotor)gameObject.GetComponent("CharacterMotor");
		movement.movement.maxForwardSpeed = speed;
		movement.movement.maxSidewaysSpeed = speed;
		movement.movement.maxBackwardsSpeed = speed;
	}
	
	public virtual void SetupLoadedPlayer () {
		transform.position = new Vector3(1,1.5f,1);
		transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// Adds the affix to talents.
	/// </summary>
	/// <param name='affix'>
	/// The effect on the talent.
	/// </param>
	/// /// <param name='value'>
	/// The value of the talent affix.
	/// </param>
	public virtual void AddTalent (Affix affix, float value) {
		if (Talents.ContainsKey(affix)) {
			float f = (float)Talents[affix];
			Talents[affix] = f + value;
		}
		else
			Talents.Add(affix, value);
	}
	
	/// <summary>
	/// Sums the talents of the given affix.
	/// </summary>
	/// <returns>
	/// The talent by affix.
	/// </returns>
	/// <param name='affix'>
	/// The affix you're trying to check for.
	/// </param>
	public virtual float GetTalent (Affix affix) {
		float total = 0;
		if (Talents.ContainsKey(affix)) {
			total = (float)Talents[affix];
		}
		return total;
	}
	
	/// <summary>
	/// Called on level-up. Levels up and keeps leveling until the player is at the right level
	/// </summary>
	private void LevelUp () {
		// heal when you level up
		DamageTaken = 0;
		
		// Keep looping in case we gained levels out of order
		while (XP >= NextLevelXP) {
			FloatingTextManager.instance.SpawnBigText("LEVEL UP!",new Vector2(0.45f, 0.45f));
			FloatingTextManager.instance.SpawnNotificationText("Level up!");
			FloatingTextManager.instance.SpawnNotificationText("+1 Talent Point!");
			FloatingTextManager.instance.SpawnNotificationText("+5 Health!");
			Level++;
			TalentPoints++;

			// We want to roll over XP, if any
			XP = XP - NextLevelXP;
			
			// The amount of XP to the next level increases by XP_INCREASE, like an inverse investment
			NextLevelXP = (int)(NextLevelXP * XP_INCREASE_RATIO);

			// Increase your Max Health
			MaxHealth += 5;
		}

		// happy particle is a child of the player
		GameObject Particle = (GameObject)Instantiate(PrefabContainer.instance.getLevelUpParticle(), transform.position, transform.rotation);
		Particle.transform.parent = transform;
		Destroy(Particle, 1);

		// Say that you leveled up
		SoundManager.Play(PrefabContainer.instance.getLevelUpSound());
		
		// Display the hint about allocating talent points
		if (!_haveDisplayedLevelupHint) {
			_haveDisplayedLevelupHint = true;
			HintGUI.instance.NewHint("Protip:\nCongratulations! You've grown stronger! Press T to spend your talent points.");
		}
	}
	public void Main () {
	}
}
