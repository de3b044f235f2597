using UnityEngine;
using System;

[Serializable]
public class ShopGUI : MonoBehaviour
{
	#region Fields
	[NonSerialized]
	public static ShopGUI instance;
	private StoreBuilding store = null;
	private Item[] storeInventory;
	private Vector2 scrollPosition = Vector2.zero;
	private UnityScript.Lang.Array _buybackItems;

	// A link to the entire player object that holds a lot of stuff on it
	private GameObject Player;
	// These will allow us to view the player's inventory and health
	private InventoryControl inventory;
	private AbilitiesManager AbilitiesManager;

	private int _focusedWindow = -1;
	private int _buttonWidth = 45;
	private int _buttonHeight = 45;
	private string _toolTip = string.Empty;
	private string _compareToolTip = string.Empty;
	private string _secondaryCompareToolTip = string.Empty;

	// This is the skin given to the preloader by the GUI skin master prefab
	private GUISkin skin;

	// Store this windows ID so we are garanteed to have something that is unique to each window. We will use this down the road for checking what mouse movements center around this window and move it when necessary.
	private int INVENTORY_WINDOW_ID = 1;
	private int _inventoryColumns = 9;
	private Rect _inventoryWindowRect = new Rect(315, 10, 435, 370);

	private bool _buyback;

	private int STORE_WINDOW_ID = 3;
	private int _storeColumns = 6;
	private Rect _storeWindowRect = new Rect(10, 10, 300, 275);

	private bool _delete;

	private int AFFIX_WINDOW_ID = 2;
	private Rect _affixWindowRect = new Rect(750, 10, 250, 100);
	private bool _maximizeAffixWindow = true;
	private Vector2 _affixScroll = Vector2.zero;

	private int RETURN_WINDOW_ID = 10;
	private Rect _returnWindowRect = new Rect(10, 1200, 10, 10);

	private Item PickedUpItem;
	private ItemPosition ItemLastPosition;

	#endregion

	#region Use and Instancing

	public void OnApplicationQuit()
	{
		instance = null;
	}

	// instancing for unity
	public void Awake()
	{
		Player = GameObject.Find ("Player");
		inventory = (InventoryControl) GameObject.FindWithTag ("Player").GetComponent ("InventoryControl");
		AbilitiesManager = (AbilitiesManager) GameObject.Find ("Player").GetComponent ("AbilitiesManager");
		_buybackItems = new UnityScript.Lang.Array();
	}

	// we change the current shop (from DealerBuilding)
	public void setStore (StoreBuilding newStore)
	{
		store = newStore;
		storeInventory = store.getInventory ();
	}

	#endregion

	// Very first method to get called for rendering GUI stuff. This is our Rome.
	#region GUI Rendering
	public void OnGUI()
	{
		// Only display if this GUI state is running
		if(GameStateMachine.instance.getstate() == GameState.Shopping)
		{
			// Load in the skin from our prefab container and apply it to our gui
			skin = PrefabContainer.instance.getSolidSkin ();
			if (skin) GUI.skin = skin;

			if(Input.GetButtonDown("Menu") || Input.GetButtonDown("Jump"))
				LeaveWindow();
			if(Input.GetButtonDown("Talents"))
			{
				RestorePickedUpItem ();

				GameStateMachine.instance.setstate_leveling();
			}

			if (PickedUpItem != null)
				GUIHelper.DisplayPickedUpItem (PickedUpItem);
			else
			{
				GUIHelper.DisplayToolTip (_toolTip);

				if (Input.GetButton ("Sprint"))
					GUIHelper.DisplayCompareToolTip (_toolTip, _compareToolTip, _secondaryCompareToolTip);
			}

			// Set which windows are being focused at any given time
			SetFocusedWindow ();

			GUI.backgroundColor = Color.cyan;

			// Begin a group that encapsulates all of the gui items within the window itself
			GUI.BeginGroup(_inventoryWindowRect);
				// This creates the window (sort of like putting a bucket under the faucet that is the tunnel in your mind) for any gui that is put in between this and the GUI.EndGroup()
				_inventoryWindowRect = GUIHelper.ClampToScreen (GUI.Window(INVENTORY_WINDOW_ID, _inventoryWindowRect, InventoryWindow, "Deck (Equipped Ware)"));
			// End the group and draw our buffer
			GUI.EndGroup();

			// Begin the group for the window
			GUI.BeginGroup(_storeWindowRect);
				// Create the window
				_storeWindowRect = GUIHelper.ClampToScreen (GUI.Window(STORE_WINDOW_ID, _storeWindowRect, StoreWindow, store.getName()));
			// End the group
			GUI.EndGroup();

			_affixWindowRect = GUIHelper.ClampToScreen (GUILayout.Window(AFFIX_WINDOW_ID, _affixWindowRect, AffixWindow, "Total Stats"));

			_returnWindowRect = GUIHelper.ClampToScreen (GUILayout.Window(RETURN_WINDOW_ID, _returnWindowRect, ReturnWindow, "Shortcuts"));
		}
	}

	public void SetFocusedWindow()
	{
		_focusedWindow = -1;

		if(_inventoryWindowRect.Contains(Event.current.mousePosition))
			_focusedWindow = INVENTORY_WINDOW_ID;
		else if(_storeWindowRect.Contains(Event.current.mousePosition))
			_focusedWindow = STORE_WINDOW_ID;
		else if (_returnWindowRect.Contains (Event.current.mousePosition))
			_focusedWindow = RETURN_WINDOW_ID;
	}

	private void StoreWindow(int id)
	{
		if(!_buyback)
		{
			if(GUI.Button(new Rect(120, 20, 175, 20), "Click here to buy back"))
				_buyback = true;
		}
		else
		{
			if(GUI.Button(new Rect(120, 20, 175, 20), "Click here to buy from store"))
				_buyback = false;
		}

		if(_buyback)
		{
			GUI.Label(new Rect(10, 35, 100, 20), "Buy Back");
			GUI.backgroundColor = Color.cyan;
			
			int length = Mathf.Max(_buybackItems.length, 24);
			// Loop through the items we have and place each one in their position
			for(int i = 0; i < length; i ++)
			{
				var y = Mathf.Floor(i / _storeColumns);
				var x = i - (y * _storeColumns);

				Item item = null;
				if (i < _buybackItems.length)
					item = (Item) _buybackItems[i];
				Texture2D icon = null;
				string tooltip = string.Empty;
				
				if(item != null)
				{
					GUI.backgroundColor = GUIHelper.TintByRarity (item);
					icon = item.getIcon ();
					tooltip = item.ToolTip ();
				}
				else
				{
					GUI.backgroundColor = GUIHelper.TintByRarity (RarityType.Common);
					icon = PrefabContainer.instance.getIcon(0);
				}
				
				Rect itemSpace = new Rect(45 * x + 15, 45 * y + 55, 45, 45);
				GUI.Button(itemSpace, new GUIContent(icon, tooltip));
				
				if (itemSpace.Contains(Event.current.mousePosition))
				{
					if ((Input.GetMouseButtonDown(1) || (Input.GetMouseButtonDown(0) && Event.current.shift)) && PickedUpItem == null && item != null)
					{
						PickedUpItem = (Item) _buybackItems[i];
						_buybackItems.RemoveAt(i);
						ItemLastPosition = new ItemPosition(ItemOrigin.Buyback, i, store);
						
						if (inventory.AddItem(PickedUpItem, ItemLastPosition))
							SoundManager.Play (PrefabContainer.instance.getCoinSound());
						else
						{
							_buybackItems.Add(PickedUpItem);
							_buybackItems.Sort (new System.Comparison<object>(Item.ItemComparison));
							PickedUpItem = null;
							SoundManager.Play (PrefabContainer.instance.getGUIErrorSound());
						}
						
						PickedUpItem = null;
					}
					else if(Input.GetMouseButtonDown(0) && PickedUpItem == null && item != null)
					{
						PickedUpItem = (Item) _buybackItems[i];
						_buybackItems.RemoveAt(i);
						ItemLastPosition = new ItemPosition(ItemOrigin.Buyback, i, store);
						SoundManager.Play (PrefabContainer.instance.getInventoryMoveSound());
					}
					else if (Input.GetMouseButtonDown(0) && PickedUpItem == null)
						SoundManager.Play (PrefabContainer.instance.getInventoryMoveSound());

					if(Input.GetMouseButtonUp(0) && PickedUpItem != null)
						TrySellPickedUpItem();
				}
			}
		}
		else
		{
			GUI.Label(new Rect(10, 35, 100, 20), "Shop Inventory");
			GUI.backgroundColor = Color.cyan;
			
			// Loop through the items we have and place each one in their position
			for(int i = 0; i < this.storeInventory.Length; i ++)
			{
				var y = Mathf.Floor(i / _storeColumns);
				var x = i - (y * _storeColumns);

				Item item = storeInventory[i];
				Texture2D icon = null;
				string tooltip = string.Empty;
				
				if(item != null)
				{
					GUI.backgroundColor = GUIHelper.TintByRarity (item);
					icon = item.getIcon ();
					tooltip = item.ToolTip();
				}
				else
				{
					GUI.backgroundColor = GUIHelper.TintByRarity (RarityType.Common);
					icon = PrefabContainer.instance.getIcon(0);
				}
				
				Rect itemSpace = new Rect(45 * x + 15, 45 * y + 55, 45, 45);
				GUI.Button(itemSpace, new GUIContent(icon, tooltip));
				
				if (itemSpace.Contains(Event.current.mousePosition))
				{
					if (Input.GetMouseButtonDown(1) || (Input.GetMouseButtonDown(0) && Event.current.shift))
					{
						if(PickedUpItem == null && item != null)
						{
							PickedUpItem = store.PickUpItem (i);
							ItemLastPosition = new ItemPosition(ItemOrigin.Store, i, store);
							
							if (inventory.AddItem(PickedUpItem, ItemLastPosition))
								SoundManager.Play (PrefabContainer.instance.getCoinSound());
							else
							{
								store.AddItem (PickedUpItem, ItemLastPosition);
								SoundManager.Play (PrefabContainer.instance.getGUIErrorSound());
							}
							
							PickedUpItem = null;
						}
					}
					else if(Input.GetMouseButtonDown(0) && PickedUpItem == null && item != null)
					{
						PickedUpItem = store.PickUpItem (i);
						ItemLastPosition = new ItemPosition(ItemOrigin.Store, i, store);
						
						SoundManager.Play (PrefabContainer.instance.getInventoryMoveSound());
					}
					
					if(Input.GetMouseButtonUp(0) && PickedUpItem != null)
						TrySellPickedUpItem();
				}
			}
		}

		SetToolTip (id);

		GUI.DragWindow(new Rect(0, 0, 100000, 20));
		GUI.DragWindow();
	}

	private void DisplayDeckItems()
	{
		for(int i = 0; i < inventory.Equipment.Length; i ++)
		{
			Item item = inventory.Equipment[i];
			Texture2D icon = null;
			string tooltip = string.Empty;
			
			if(item != null)
			{
				GUI.backgroundColor = GUIHelper.TintByRarity (item);
				icon = item.getIcon ();
				tooltip = item.ToolTip ();
			}
			else
			{
				GUI.backgroundColor = GUIHelper.TintByRarity (RarityType.Common);
				icon = PrefabContainer.instance.getIcon(0);
			}
			
			Rect itemSpace = new Rect(45 * i + 15, 20, 45, 45);
			GUI.Button(itemSpace, new GUIContent(icon, tooltip));
			
			if (itemSpace.Contains (Event.current.mousePosition))
			{
				if(Input.GetMouseButtonDown(1) || (Input.GetMouseButtonDown(0) && Event.current.shift))
				{
					if(PickedUpItem == null)
					{
						PickedUpItem = inventory.PickUpEquippedItem(i);
						ItemLastPosition = new ItemPosition(ItemOrigin.Equipment, i);
						
						if (inventory.AddItem (PickedUpItem))
						{
							PickedUpItem = null;
							SoundManager.Play (PrefabContainer.instance.getInventoryMoveSound());
						}
						else
						{
							RestorePickedUpItem();
							SoundManager.Play (PrefabContainer.instance.getGUIErrorSound());
						}
					}
				}
				else if (Input.GetMouseButtonDown(0) && PickedUpItem == null)
				{
					PickedUpItem = inventory.PickUpEquippedItem(i);
					ItemLastPosition = new ItemPosition(ItemOrigin.Equipment, i);
					
					SoundManager.Play (PrefabContainer.instance.getInventoryMoveSound());
				}

				if(Input.GetMouseButtonUp(0) && PickedUpItem != null)
					if (inventory.EquipItem(PickedUpItem, (EquipmentSlot)i, ItemLastPosition))
					{
						PickedUpItem = null;
						SoundManager.Play (PrefabContainer.instance.getInventoryMoveSound());
					}
					else
					{
						RestorePickedUpItem();
						SoundManager.Play (PrefabContainer.instance.getGUIErrorSound());
					}
			}
		}
		
		GUI.Label(new Rect(15, 63, 500, 20), "L-Click  R-Click     1         2         3          4          5      Shift    Space");
	}

	// This is the gui logic for displaying the dudes inventory
	private void InventoryWindow(int id)
	{
		if (skin) GUI.skin = skin;

		GUI.backgroundColor = Color.cyan;
		GUI.depth = 5;
		
		DisplayDeckItems ();
		GUI.Label(new Rect(15, 85, 100, 20), string.Concat("Bitcreds: ", inventory.GetCredits()));

		
		GUI.Label(new Rect(15, 110, 100, 20),string.Concat("Inventory"));

		// Sort Inventory
		if(GUI.Button(new Rect(150, 110, 100, 20), "Sort Inventory"))
		{
			RestorePickedUpItem();

			inventory.SortInventory();

			SoundManager.Play (PrefabContainer.instance.getInventoryMoveSound());
		}

		if(_delete)
		{
			GUI.backgroundColor = Color.red;

			if(GUI.Button(new Rect(250, 110, 170, 20), "Deleting! Click to return"))
			{
				RestorePickedUpItem();

				_delete = false;
			}

			GUI.backgroundColor = Color.cyan;
		}
		else
		{
			if(GUI.Button(new Rect(250, 110, 170, 20), "Delete Items"))
			{
				RestorePickedUpItem();

				_delete = true;
			}
		}
		
		// Reset back to default color scheme
		GUI.backgroundColor = Color.cyan;
		
		
		// Parse through our inventory table and spawn in the icons for the various items we have
		for(int i = 0; i < this.inventory.MainInventory.Length; i ++)
		{
			var y = Mathf.Floor(i / _inventoryColumns);
			var x = i - (y * _inventoryColumns);

			Item item = inventory.MainInventory[i];

			Texture2D icon = null;
			string tooltip = string.Empty;

			if(item != null)
			{
				GUI.backgroundColor = GUIHelper.TintByRarity (item);
				icon = item.getIcon ();
				tooltip = item.ToolTip();
			}
			else
			{
				GUI.backgroundColor = GUIHelper.TintByRarity (RarityType.Common);
				icon = PrefabContainer.instance.getIcon(0);
			}

			Rect itemSpace = new Rect(45 * x + 15, 45 * y + 130, 45, 45);
			GUI.Button(itemSpace, new GUIContent(icon, tooltip));

			if (itemSpace.Contains(Event.current.mousePosition))
			{
				if(_delete && Input.GetMouseButtonDown(0) && PickedUpItem == null)
				{
					PickedUpItem = inventory.PickUpInventoryItem (i);
					PickedUpItem = null;
					SoundManager.Play (PrefabContainer.instance.getDeleteSound(), 1, .5f);
					continue;
				}
				else if (Input.GetMouseButtonDown(1) || (Input.GetMouseButtonDown(0) && Event.current.shift))
				{
					if(PickedUpItem == null)
					{
						PickedUpItem = inventory.PickUpInventoryItem(i);
						ItemLastPosition = new ItemPosition(ItemOrigin.Inventory, i);

						TrySellPickedUpItem();
					}
				}
				else if(Input.GetMouseButtonDown(0) && PickedUpItem == null)
				{
					PickedUpItem = inventory.PickUpInventoryItem(i);
					ItemLastPosition = new ItemPosition(ItemOrigin.Inventory, i);
					
					SoundManager.Play (PrefabContainer.instance.getInventoryMoveSound());
				}

				if(Input.GetMouseButtonUp(0) && PickedUpItem != null)
					if (inventory.AddItem(PickedUpItem, i, ItemLastPosition))
					{
						PickedUpItem = null;

						if (ItemLastPosition.Origin == ItemOrigin.Store)
							SoundManager.Play (PrefabContainer.instance.getCoinSound());
						else
							SoundManager.Play (PrefabContainer.instance.getInventoryMoveSound());
					}
					else
					{
						RestorePickedUpItem() ;
						SoundManager.Play (PrefabContainer.instance.getGUIErrorSound());
					}
			}
		}
		
		// Send the information we collected from the hover or pressed gui items (whichever has mouse over it).
		SetToolTip(id);
		
		GUI.DragWindow(new Rect(0, 0, 100000, 20));
		GUI.DragWindow();
	}

	private void AffixWindow(int id)
	{
		if (skin) GUI.skin = skin;
		
		GUI.backgroundColor = Color.cyan;
		GUI.depth = 6;

		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		if (_maximizeAffixWindow)
		{
			if (GUILayout.Button(" - "))
			{
				_maximizeAffixWindow = false;

				_affixWindowRect.height = 20;
			}
		}
		else
		{
			if(GUILayout.Button("Expand"))
				_maximizeAffixWindow = true;
		}
		GUILayout.EndHorizontal ();

		if (_maximizeAffixWindow)
		{
			// get player lvl
			GUILayout.Label (string.Concat("Level: ", inventory.GetLevel()));
			
			// get equip dps if equipped
			Item item = inventory.Equipment[0];
			int temp;
			
			if (item != null)
			{
				temp = item.getDPSFinal ();
				if (temp > 0)
					GUILayout.Label (string.Concat("Left Click DPS: ", temp));
			}
			else
			{
				GUILayout.Label ("Equip an Item to Left Click to see stats here!");
			}
			
			// get total crit chance
			GUILayout.Label (string.Concat("Total Crit Chance: ", inventory.GetCritChance(), "%"));
			
			// get crit multiplier
			GUILayout.Label (string.Concat("Total Crit Multiplier: ", inventory.GetCritMultiplier()/100, "x"));
			
			// get ram per second from return
			float tempFloat = Mathf.Round ((1.0f / inventory.GetRAMReturnCooldown()) * 100.0f) / 100.0f;
			GUILayout.Label (string.Concat("RAM Regenerated Per Second: ", tempFloat));

			if(GUILayout.Button ("View Talents"))
			{
				RestorePickedUpItem ();

				GameStateMachine.instance.setstate_leveling();
			}
			
			// get all affix numbers
			GUILayout.Space (12);
			GUILayout.Label ("Stats Gained from Items & Talents:");
			_affixScroll = GUILayout.BeginScrollView (_affixScroll, GUILayout.Width (250), GUILayout.Height (360));
			Array affixes = System.Enum.GetValues (typeof(Affix));
			foreach (Affix affix in affixes)
				GUILayout.Label (string.Concat (affix, ": ", inventory.GetAffixTotal (affix)));

			GUILayout.EndScrollView ();
		}
		
		GUI.DragWindow(new Rect(0, 0, 100000, 20));
	}
	#endregion

	#region Store Interactions

	// Send relevant info to the inventory to rearrange the item
	public bool TrySellPickedUpItem()
	{
		if(PickedUpItem != null && ItemLastPosition != null)
		{
			var origin = ItemLastPosition.Origin;

			// We will add the credits associated with the item and allow it to be sold
			if(origin == ItemOrigin.Equipment || origin == ItemOrigin.Inventory)
			{
				SellItem(PickedUpItem);
				PickedUpItem = null;
				SoundManager.Play (PrefabContainer.instance.getCoinSound());
			}
			// If it is in the store already, we want to restore the item back to the store and play an error noise
			else if(origin == ItemOrigin.Store || origin == ItemOrigin.Buyback)
			{
				RestorePickedUpItem();
				SoundManager.Play (PrefabContainer.instance.getGUIErrorSound());
			}
			// Otherwise we have a problem (this will probably never get called)
			else
				Debug.Log("Tried to sell item of unknown origin!");

			return false;
		}

		return false;
	}

	public void SellItem(Item item)
	{
		inventory.AddCredits(item.getValue());
		_buybackItems.Add(item);
		_buybackItems.Sort (new System.Comparison<object>(Item.ItemComparison));
	}

	#endregion

	#region Window and Button logic

	private void ReturnWindow(int id)
	{
		if (skin) GUI.skin = skin;
		
		GUI.backgroundColor = Color.cyan;
		GUI.depth = 10;

		GUILayout.BeginVertical ();
		if(GUILayout.Button ("Return"))
			LeaveWindow();

		if(GUILayout.Button ("Inventory"))
		{
			RestorePickedUpItem ();

			GameStateMachine.instance.setstate_inventory();
		}

		if(GUILayout.Button ("Talents"))
		{
			RestorePickedUpItem ();
			
			GameStateMachine.instance.setstate_leveling();
		}

		if(GUILayout.Button ("Menu"))
		{
			RestorePickedUpItem ();
			
			GameStateMachine.instance.setstate_escapemenu();
		}

		GUILayout.EndVertical ();

		GUI.DragWindow(new Rect(0, 0, 100000, 20));
	}

	private void LeaveWindow()
	{
		RestorePickedUpItem ();

		GameStateMachine.instance.setstate_running();
	}

	// Restore the last item that was picked up back to its appropriate spot
	private void RestorePickedUpItem()
	{
		if (PickedUpItem == null)
			return;

		var origin = ItemLastPosition.Origin;

		if(origin == ItemOrigin.Equipment || origin == ItemOrigin.Inventory)
		{
			inventory.RestoreItem(PickedUpItem, ItemLastPosition);
			PickedUpItem = null;
		}
		else if(origin == ItemOrigin.Store)
		{
			store. AddItem (PickedUpItem, ItemLastPosition);
			PickedUpItem = null;
		}
		else if(origin == ItemOrigin.Buyback)
		{
			_buybackItems.Add(PickedUpItem);
			PickedUpItem = null;
		}
		else
			Debug.Log("error: wrong origin for item");
	}

	private void SetToolTip(object id)
	{
		if(object.Equals(id, _focusedWindow))
		{
			_toolTip = GUI.tooltip;
			SetCompareTooltip();
		}
	}

	private void SetCompareTooltip()
	{
		_compareToolTip = string.Empty;
		_secondaryCompareToolTip = string.Empty;
	}
	#endregion

	// This will find the instance of the ShopGUI in the scene and slap a copy of the var up here
	public void Main()
	{
		instance = (ShopGUI) FindObjectOfType(typeof(ShopGUI));
		
		if(instance == null)
			Debug.Log(string.Concat("Could not locate a ShopGUI object. \n",
			                      "You have to have exactly one ShopGUI in the scene."));	
	}
}
