/*
 * A store building whose inventory has 24 slots. Start fills it with 8 to 24 generated items, and
 * it is refilled every 60 s of Running game time. Items are filtered by four Sell flags that
 * RandomNameAndType sets from keywords in the random name; until it runs, all four flags are
 * false. Players take items out through PickUpItem, put them back through the AddItem overloads,
 * and open the shop through OpenStore. When the building dies, each remaining item drops as a
 * powerup.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class StoreBuilding : BuildingManager
{
	private int MAX_STORE_ITEMS;
	private int NUM_ITEMS;
	private float REFRESH_TIME;
	/// <summary>
	/// Counts up only while the game is Running, so paused time does not bring the next restock
	/// closer.
	/// </summary>
	private float refreshCounter;
	private Item[] StoreInventory;
	private bool SellPayloads;
	private bool SellIcebreakers;
	private bool SellMinions;
	private bool SellMods;
	public StoreBuilding()
	{
		MAX_STORE_ITEMS = 24;
		NUM_ITEMS = 10;
		REFRESH_TIME = 60f;
		StoreInventory = new Item[MAX_STORE_ITEMS];
	}
	public virtual void Start()
	{
		StoreBuilding self_ = this;
		self_.CreateItemList();
	}
	public override void Update()
	{
		StoreBuilding self_ = this;
		base.Update();
		if (GameStateMachine.instance.getstate() == GameState.Running)
		{
			refreshCounter += Time.deltaTime;
			// When 60 s is reached, the whole inventory is regenerated and the counter restarts at
			// 0. Items still in the store are replaced, not kept.
			if (!(refreshCounter < REFRESH_TIME))
			{
				self_.CreateItemList();
				refreshCounter = 0f;
			}
		}
	}
	public override Item[] getInventory()
	{
		return StoreInventory;
	}
	protected override void Randomize()
	{
		ColorizeBuilding();
		RandomNameAndType();
	}
	private void CreateItemList()
	{
		StoreBuilding self_ = this;
		// Integer Range excludes its maximum, so this gives 8 to 24 items. For example, 10 fills
		// slots 0 to 9 and sets slots 10 to 23 to null.
		NUM_ITEMS = UnityEngine.Random.Range(8, MAX_STORE_ITEMS + 1);
		for (int i = 0; i < MAX_STORE_ITEMS; i++)
		{
			if (i < NUM_ITEMS)
			{
				StoreInventory[i] = ItemGenerator.CreateItem(false, SellPayloads, SellIcebreakers, SellMinions, SellMods, RarityType.Any);
			}
			else
			{
				StoreInventory[i] = null;
			}
		}
		self_.SortInventory();
	}
	private void SortInventory()
	{
		// Reorders the whole array, including the null slots, with Item.ItemComparison. Afterwards
		// a slot index no longer points to the same item.
		global::System.Array.Sort<Item>(StoreInventory, Item.ItemComparison);
	}
	protected override void DropLoot()
	{
		for (int i = 0; i < MAX_STORE_ITEMS; i++)
		{
			if (RuntimeServices.EqualityOperator(StoreInventory[i], (object)null))
			{
				continue;
			}
			Vector3 pos = transform.position;
			pos.y = 1;
			// Every non-null item becomes its own powerup at the building's position, lifted to
			// height 1. The item is then attached through a setItem message.
			GameObject powerup = SpawnManager.instance.Spawn(PrefabContainer.instance.getPowerup(0), pos, 2, 0f);
			powerup.SendMessage("setItem", (object)StoreInventory[i]);
		}
	}
	public override bool AddItem(Item item)
	{
		StoreBuilding self_ = this;
		// Puts the item in the first empty slot and re-sorts. Returns false, leaving the store
		// unchanged, when all 24 slots are full.
		for (int i = 0; i < MAX_STORE_ITEMS; i++)
		{
			if (RuntimeServices.EqualityOperator(StoreInventory[i], (object)null))
			{
				StoreInventory[i] = item;
				self_.SortInventory();
				return true;
			}
		}
		return false;
	}
	public override bool AddItem(Item item, ItemPosition ItemLastPosition)
	{
		bool result_;
		// Puts an item back only into the exact slot it came from, and only if it came from this
		// store. It does not re-sort, so the slot index taken earlier stays valid.
		if (ItemLastPosition.Origin != ItemOrigin.Store || (UnityEngine.Object)ItemLastPosition.Store != (UnityEngine.Object)this)
		{
			result_ = false;
		}
		else if (!RuntimeServices.EqualityOperator(StoreInventory[ItemLastPosition.Index], (object)null))
		{
			result_ = false;
		}
		else
		{
			StoreInventory[ItemLastPosition.Index] = item;
			result_ = true;
		}
		return result_;
	}
	public override Item PickUpItem(int index)
	{
		Item result_;
		// Removes the item and leaves its slot null without re-sorting, so AddItem with the last
		// position can restore it in place.
		if (RuntimeServices.EqualityOperator(StoreInventory[index], (object)null))
		{
			result_ = null;
		}
		else
		{
			Item tempItem = StoreInventory[index];
			StoreInventory[index] = null;
			result_ = tempItem;
		}
		return result_;
	}
	public override void RemoveItemAtIndex(int index)
	{
		StoreBuilding self_ = this;
		// Unlike PickUpItem, this re-sorts after clearing the slot.
		StoreInventory[index] = null;
		self_.SortInventory();
	}
	public override void OpenStore()
	{
		// A store that is being hacked cannot be opened.
		if (State == BuildingState.BeingHacked)
		{
			return;
		}
		// The shop GUI gets this store before the state changes to shopping.
		ShopGUI.instance.setStore(this);
		GameStateMachine.instance.setstate_shopping();
	}
	protected override void RandomNameAndType()
	{
		UnityScript.Lang.Array names1 = new UnityScript.Lang.Array(new object[9] { "Johnny's", "Finnish", "Zero's", "Barbarossa's", "Hiro's", "Upgrayedd's", "Shaxwell's", "Geordi's", "Rankin's" });
		UnityScript.Lang.Array names2 = new UnityScript.Lang.Array(new object[10] { " Munitions", " Silicon", " Software", " Hardware", " General", " Supplies", " Console Jockey", " Cowboy", " Daemon", " Icebreaker" });
		UnityScript.Lang.Array names3 = new UnityScript.Lang.Array(new object[5] { " Store", " Shop", " Exchange", " Market", " Surplus" });
		string newName = string.Empty;
		// The name is one part from each of the three lists: 9 × 10 × 5 = 450 possible names.
		object obj = RuntimeServices.InvokeBinaryOperator("op_Addition", newName, names1[UnityEngine.Random.Range(0, names1.length)]);
		if (!(obj is string))
		{
			obj = RuntimeServices.Coerce(obj, typeof(string));
		}
		newName = (string)obj;
		object obj2 = RuntimeServices.InvokeBinaryOperator("op_Addition", newName, names2[UnityEngine.Random.Range(0, names2.length)]);
		if (!(obj2 is string))
		{
			obj2 = RuntimeServices.Coerce(obj2, typeof(string));
		}
		newName = (string)obj2;
		object obj3 = RuntimeServices.InvokeBinaryOperator("op_Addition", newName, names3[UnityEngine.Random.Range(0, names3.length)]);
		if (!(obj3 is string))
		{
			obj3 = RuntimeServices.Coerce(obj3, typeof(string));
		}
		newName = (string)obj3;
		Name = newName;
		// Keywords are checked in order and the first match wins. Munitions sells payloads;
		// Software sells payloads, icebreakers and minions; Hardware or Silicon sells mods; Daemon
		// sells minions; Icebreaker sells icebreakers. Any other middle word sells all four.
		if (newName.Contains("Munitions"))
		{
			SellPayloads = true;
		}
		else if (newName.Contains("Software"))
		{
			SellPayloads = true;
			SellIcebreakers = true;
			SellMinions = true;
		}
		else if (newName.Contains("Hardware") || newName.Contains("Silicon"))
		{
			SellMods = true;
		}
		else if (newName.Contains("Daemon"))
		{
			SellMinions = true;
		}
		else if (newName.Contains("Icebreaker"))
		{
			SellIcebreakers = true;
		}
		else
		{
			SellPayloads = true;
			SellIcebreakers = true;
			SellMinions = true;
			SellMods = true;
		}
	}
}
