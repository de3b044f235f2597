/*
 * Draws Unity's immediate-mode GUI for the inventory screen and, while the game is running, the
 * equipped-ware bar on its own. OnGUI checks the game state every frame, applies the skin, handles
 * the keys that leave the screen, and draws windows whose callbacks read and change the player's
 * InventoryControl. Drag and drop relies on one held item, PickedUpItem, and the slot it came
 * from, ItemLastPosition. Pressing the mouse over a slot takes the item out, and releasing it over
 * a slot places it. The routes here that leave the screen or change mode first hand a held item
 * back through RestorePickedUpItem. Tooltips are kept only from the window under the mouse, which
 * SetFocusedWindow picks before the windows are drawn.
 */
using UnityEngine;
using System;

[System.Serializable]
public class InventoryGUI : MonoBehaviour {

    private GameObject Player;
    private InventoryControl inventory;
    private AbilitiesManager AbilitiesManager;
    /// <summary>
    /// Loaded lazily in OnGUI, and retried each frame while PrefabContainer still returns none.
    /// </summary>
    private GUISkin skin;

    //Basics
    private int _buttonWidth = 64;
    private int _buttonHeight = 64;
    /// <summary>
    /// Filled by SetToolTip from the focused window and shown by OnGUI on the next pass while no
    /// item is held.
    /// </summary>
    private string _toolTip = string.Empty;
    private string _compareToolTip = string.Empty;
    private string _secondaryCompareToolTip = string.Empty;

    //Inventory Screen
    private int INVENTORY_WINDOW_ID = 1;
    /// <summary>
    /// The window rects are written back from the GUI.Window return values each frame, so drags
    /// persist between frames.
    /// </summary>
    private Rect _inventoryWindowRect = new Rect(10, 10, 435, 370);
    private int _inventoryColumns = 9;
    private bool _delete = false;

    //Affix Screen
    private int AFFIX_WINDOW_ID = 2;
    /// <summary>
    /// The x position works out to 10 + 8*64 = 522.
    /// </summary>
    private Rect _affixWindowRect = new Rect(10 + 8*64, 10, 250, 100);
    private bool _maximizeAffixWindow = true;
    private Vector2 _affixScroll = Vector2.zero;

    //Abilities Screen
    private int ABILITY_WINDOW_ID = 3;
    private Rect _abilityWindowRect = new Rect(260, 1200, 435, 95);

    //Return/Leveling Screen
    private int RETURN_WINDOW_ID = 10;
    private Rect _returnWindowRect = new Rect(10, 1200, 10, 10);

    //Picked Up Item
    private Item PickedUpItem;
    /// <summary>
    /// Where the held item came from, so AddItem, EquipItem and RestoreItem can put it back or swap
    /// it.
    /// </summary>
    private ItemPosition ItemLastPosition;
    
    /// <summary>
    /// A value of -1 means the mouse is over neither the inventory window nor the ability window.
    /// </summary>
    private int _focusedWindow = -1;

    private bool _haveDisplayedPayloadHint = false;
    private bool _haveDisplayedIcebreakerHint = false;
    private bool _haveDisplayedMinionHint = false;
    /// <summary>
    /// Only this flag is checked, so the ability protip is shown at most once per component
    /// instance.
    /// </summary>
    private bool _haveDisplayedAbilityHint = false;

    public virtual void Start(){
        Player = GameObject.Find("Player");
        // Start must run before any window callback, because they all dereference inventory.
        inventory = (InventoryControl) Player.GetComponent(typeof(InventoryControl));
    }

    public virtual void OnGUI(){
        // Nothing is drawn until the state machine singleton exists.
        if(!GameStateMachine.instance)
            return;

        //If the game is in the inventory state, display the inventory
        if (GameStateMachine.instance.getstate() == GameState.Inventory) {
            if(!skin)
                skin = PrefabContainer.instance.getSolidSkin();
            if(skin)
                GUI.skin = skin;

            //Leave the Screen
            if (Input.GetButtonDown("Menu") || Input.GetButtonDown("Inventory") || Input.GetButtonDown("Jump")) {
                // The Talents key is only checked when none of the leave keys were pressed this
                // frame, and it fires while held (GetButton) rather than on the press.
                LeaveScreen();
            }else if(Input.GetButton("Talents")){
                RestorePickedUpItem();
                _delete = false;
                GameStateMachine.instance.setstate_leveling();
            }

            //Tool Tip
            if(PickedUpItem != null)
                GUIHelper.DisplayPickedUpItem(PickedUpItem);
            else
                GUIHelper.DisplayToolTip(_toolTip);

            //Inventory Window
            GUI.backgroundColor = Color.cyan;
            // This must run before the windows are drawn, because SetToolTip inside each window
            // callback compares against the focus chosen here.
            SetFocusedWindow();
            GUI.BeginGroup(_inventoryWindowRect);
            _inventoryWindowRect = GUIHelper.ClampToScreen(GUI.Window(INVENTORY_WINDOW_ID, _inventoryWindowRect, InventoryWindow, "Deck (Equipped Ware)"));
            GUI.EndGroup();

            //Ability Window
            GUI.BeginGroup(_abilityWindowRect);
            _abilityWindowRect = GUIHelper.ClampToScreen(GUI.Window(ABILITY_WINDOW_ID, _abilityWindowRect, AbilityWindow, "Equipped Ware"));
            GUI.EndGroup();

            //Affix Window
            _affixWindowRect = GUIHelper.ClampToScreen(GUILayout.Window(AFFIX_WINDOW_ID, _affixWindowRect, AffixWindow, "Total Stats", null));

            //Return Window
            _returnWindowRect = GUIHelper.ClampToScreen(GUILayout.Window(RETURN_WINDOW_ID, _returnWindowRect, ReturnWindow, "Shortcuts", null));
        }else if(GameStateMachine.instance.getstate() == GameState.Running && PlayerPrefsX.GetBool("Display GUI", true)){
            // While running, only the equipment bar is drawn, and only when the "Display GUI"
            // preference is on, which it is by default.
            if(!skin)
                skin = PrefabContainer.instance.getSolidSkin();
            if(skin)
                GUI.skin = skin;

            //Ability Window
            GUI.BeginGroup(_abilityWindowRect);
            _abilityWindowRect = GUIHelper.ClampToScreen(GUI.Window(ABILITY_WINDOW_ID, _abilityWindowRect, AbilityWindow, "Equipped Ware"));
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Tests the mouse against the window rects in screen coordinates. The inventory window is
    /// tested first, so it wins where the two windows overlap. The affix and return windows are
    /// never focused.
    /// </summary>
    public virtual void SetFocusedWindow(){
        _focusedWindow = -1;
        if(_inventoryWindowRect.Contains(Event.current.mousePosition)){
            _focusedWindow = INVENTORY_WINDOW_ID;
        }else if(_abilityWindowRect.Contains(Event.current.mousePosition)){
            _focusedWindow = ABILITY_WINDOW_ID;
        }
    }
	
	/// <summary>
	/// Draws the equipment row, credits, sort and delete buttons and the grid of main inventory
	/// slots, handling pick-up and drop for each slot.
	/// </summary>
	private void InventoryWindow(int id){
		//skin/texture
		if (skin)
            GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        GUI.depth = 5;

        DisplayDeckItems();
		GUI.Label(new Rect(15, 85, 100, 20), "Bitcreds: " + inventory.GetCredits());
        GUI.Label(new Rect(15, 110, 100, 20), "Inventory");

        if (GUI.Button(new Rect(150, 110, 100, 20), "Sort Inventory")) {
            RestorePickedUpItem();
            inventory.SortInventory();
            SoundManager.Play(PrefabContainer.instance.getInventoryMoveSound());
        }

        // Toggling delete mode in either direction first returns any held item, so a held item is
        // never thrown away by the toggle.
        if (_delete == false) {
            if (GUI.Button(new Rect(250, 110, 170, 20), "Delete Items")) {
                RestorePickedUpItem();
                _delete = true;
            }
        }else{
            GUI.backgroundColor = Color.red;
            if (GUI.Button(new Rect(250, 110, 170, 20), "Deleting! Click to return")) {
                RestorePickedUpItem();
                _delete = false;
            }
            GUI.backgroundColor = Color.cyan;
        }

		//inventory tiles
		GUI.backgroundColor = Color.cyan;
		for(var i=0; i < inventory.MainInventory.Length; i++){
			//tile placement
			var row = Mathf.Floor(i/_inventoryColumns);
			var col = i - (row*_inventoryColumns);
            Item item = inventory.MainInventory[i];
			
			//icon selection
			Texture2D icon = null;
			String tooltip = string.Empty;
			if(item != null){
				GUI.backgroundColor = GUIHelper.TintByRarity(item);
				icon = item.getIcon();
				tooltip = item.ToolTip();
			}else{
				GUI.backgroundColor = GUIHelper.TintByRarity(RarityType.Common);
		        // Empty slots show icon 0 with common tinting.
		        icon = PrefabContainer.instance.getIcon(0);
			}
			
			//make button
			Rect sprite = new Rect(45*col + 15, 45*row + 130, 45, 45);		//creates a button for the item
			bool pressed = GUI.Button(sprite,new GUIContent(icon, tooltip));
			
			//mouse click
			if(sprite.Contains(Event.current.mousePosition)){
                // In delete mode, a press takes the item out of the inventory and drops the
                // reference at once, so the item is removed instead of held.
                if (_delete && Input.GetMouseButtonDown(0) && PickedUpItem == null) {
                    PickedUpItem = inventory.PickUpInventoryItem(i);
                    PickedUpItem = null;
                    SoundManager.Play(PrefabContainer.instance.getDeleteSound(), 1.0f, 0.5f);
                }else if (Input.GetMouseButtonDown(0) && PickedUpItem == null) {
					PickedUpItem = inventory.PickUpInventoryItem(i);
					ItemLastPosition = new ItemPosition(ItemOrigin.Inventory, i);
					SoundManager.Play(PrefabContainer.instance.getInventoryMoveSound());
				}
				
				// A release over a slot places the held item there with its origin. A release
				// outside every slot leaves the item held until it is placed or restored.
				if (Input.GetMouseButtonUp(0) && PickedUpItem != null) {
					inventory.AddItem(PickedUpItem, i, ItemLastPosition);
					PickedUpItem = null;
					SoundManager.Play(PrefabContainer.instance.getInventoryMoveSound());
				}
			}
		}
		
		SetToolTip(id);
		GUI.DragWindow(new Rect(0, 0, 100000, 20));
		// After the title-strip form, the call without a rect makes the whole window a drag
		// handle.
		GUI.DragWindow();
    }

    /// <summary>
    /// Shows the same equipment slots as the inventory window, so the bar can be used in both the
    /// inventory and running states.
    /// </summary>
    private void AbilityWindow(int id) {
        //skin/texture
		if (skin)
            GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        GUI.depth = 6;
        DisplayDeckItems();
		SetToolTip(id);
		GUI.DragWindow(new Rect(0, 0, 100000, 20));
    }

    private void DisplayDeckItems() {
        //Equipment Slots
        for(var i=0; i < inventory.Equipment.Length; i++){
			//icon selection
			Texture2D icon = null;
			String tooltip = string.Empty;
			Item item = inventory.Equipment[i];
			if(item != null){
				GUI.backgroundColor = GUIHelper.TintByRarity(item);
				icon = item.getIcon();
				tooltip = item.ToolTip();
			}else{
				GUI.backgroundColor = GUIHelper.TintByRarity(RarityType.Common);
		        icon = PrefabContainer.instance.getIcon(0);
			}

			// Slots sit in a single row, so slot 3 is at x = 45*3+15 = 150.
			Rect sprite = new Rect(45*i + 15, 20, 45, 45);
			bool pressed = GUI.Button(sprite,new GUIContent(icon, tooltip));

			//mouse click
			if(sprite.Contains(Event.current.mousePosition)){
				if (Input.GetMouseButtonDown(0) && PickedUpItem == null) {
					PickedUpItem = inventory.PickUpEquippedItem(i);
					ItemLastPosition = new ItemPosition(ItemOrigin.Equipment, i);
					SoundManager.Play(PrefabContainer.instance.getInventoryMoveSound());
				}

				if (Input.GetMouseButtonUp(0) && PickedUpItem != null) {
					// Slot index i is cast straight to EquipmentSlot, so the Equipment array order
					// must match that enum.
					inventory.EquipItem(PickedUpItem, (EquipmentSlot)i, ItemLastPosition);
					PickedUpItem = null;
					SoundManager.Play(PrefabContainer.instance.getInventoryMoveSound());
				}

				// A right click unequips the item into any free inventory spot. If AddItem fails,
				// the item goes back to its slot and an error sound plays.
				if (Input.GetMouseButtonDown(1) && PickedUpItem == null) {
					PickedUpItem = inventory.PickUpEquippedItem(i);
					ItemLastPosition = new ItemPosition(ItemOrigin.Equipment, i);
					if (inventory.AddItem(PickedUpItem)) {
						PickedUpItem = null;
						SoundManager.Play(PrefabContainer.instance.getInventoryMoveSound());
					}
					else {
						RestorePickedUpItem();
						SoundManager.Play(PrefabContainer.instance.getGUIErrorSound());
					}
				}
			}
		}

		// The caption row is spaced to sit under the slots, which makes slot 0 the left-click
		// slot.
		GUI.Label(new Rect(15, 63, 500, 20), "L-Click  R-Click     1         2         3          4          5      Shift    Space");
    }

    private void AffixWindow(int id) {
        //skin/texture
		if (skin)
            GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        GUI.depth = 6;

        //Minimize Affixes
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        if (_maximizeAffixWindow) {
            if (GUILayout.Button(" - ")) {
                _maximizeAffixWindow = false;
                // Collapsing shrinks the rect so the window closes down to its header.
                _affixWindowRect.height = 20;
            }
        }else{
            if (GUILayout.Button("Expand"))
                _maximizeAffixWindow = true;
        }
        GUILayout.EndHorizontal();

        if (_maximizeAffixWindow) {
            GUILayout.Label("Level: " + inventory.GetLevel());

            // Slot 0 is the left-click slot, and its DPS line appears only when it is above zero.
            Item primaryWeapon = inventory.Equipment[0];
            int dps = 0;
            if (primaryWeapon != null) {
                dps = primaryWeapon.getDPSFinal();
                if (dps > 0)
                    GUILayout.Label("Left Click DPS: " + dps);
            }else{
                GUILayout.Label("Equip an Item to Left Click to see stats here!");
            }

            GUILayout.Label("Total Crit Chance: " + inventory.GetCritChance() + "%");

            var criticalmult = inventory.GetCritMultiplier() / 100;
            GUILayout.Label("Total Crit Multiplier: " + criticalmult + "x");

            // The reciprocal of the cooldown is rounded to two decimals, for example a cooldown of
            // 0.3 gives 3.333, then 333.33, rounded to 333, then 3.33.
            float rampercooldown = Mathf.Round((1 / inventory.GetRAMReturnCooldown() * 100f))/100f;
            GUILayout.Label("RAM Regenerated Per Second: " + rampercooldown);

            if (GUILayout.Button("View Talents")) {
                RestorePickedUpItem();
                _delete = false;
                GameStateMachine.instance.setstate_leveling();
            }

            GUILayout.Space(12);
            GUILayout.Label("Stats Gained from Items & Talents:");
            _affixScroll = GUILayout.BeginScrollView(_affixScroll, GUILayout.Width(250), GUILayout.Height(360));
            // One line is listed for each value of the Affix enum, with its total from the
            // inventory.
            Array affixArray = Enum.GetValues(typeof(Affix));
            foreach (Affix affix in affixArray) {
                GUILayout.Label(affix + ": " + inventory.GetAffixTotal(affix));
            }
            GUILayout.EndScrollView();
        }

        GUI.DragWindow(new Rect(0, 0, 100000, 20));
	}

    /// <summary>
    /// Every shortcut returns a held item and clears delete mode before switching state, with
    /// Return doing so through LeaveScreen.
    /// </summary>
    private void ReturnWindow(int id) {
        //skin/texture
		if (skin)
            GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        GUI.depth = 10;

        //Buttons
        GUILayout.BeginVertical();
        if (GUILayout.Button("Return"))
            LeaveScreen();

        if (GUILayout.Button("Talents")) {
            RestorePickedUpItem();
            _delete = false;
            GameStateMachine.instance.setstate_leveling();
        }

        if (GUILayout.Button("Menu")) {
            RestorePickedUpItem();
            _delete = false;
            GameStateMachine.instance.setstate_escapemenu();
        }

        GUILayout.EndVertical();

        GUI.DragWindow(new Rect(0, 0, 100000, 20));
    }

    private void LeaveScreen() {
        RestorePickedUpItem();
        _delete = false;
        GameStateMachine.instance.setstate_running();
    }

    /// <summary>
    /// Does nothing when no item is held. Otherwise it sends the item back to ItemLastPosition and
    /// clears the hold.
    /// </summary>
    private void RestorePickedUpItem() {
        if (PickedUpItem != null) {
            inventory.RestoreItem(PickedUpItem, ItemLastPosition);
            PickedUpItem = null;
        }
    }

	/// <summary>
	/// Only the focused window copies GUI.tooltip, so an unfocused window cannot overwrite the
	/// tooltip with its empty one.
	/// </summary>
	private void SetToolTip(int id){
		if(id == _focusedWindow){
		    _toolTip   = GUI.tooltip;
			SetCompareTooltip();

            // The literal 3 equals ABILITY_WINDOW_ID, so this hint appears the first time the
            // equipment bar has focus.
            if (!_haveDisplayedAbilityHint && _focusedWindow == 3) {
                _haveDisplayedAbilityHint = true;
                HintGUI.instance.NewHint("Protip:\nSoftware is how you interact with cyberspace.  Drag a piece of software you find into your deck slots to equip it.");
            }
		}
	}

	/// <summary>
	/// Both compare tooltips are only ever reset to empty here.
	/// </summary>
	private void SetCompareTooltip(){
        _compareToolTip = string.Empty;
        _secondaryCompareToolTip = string.Empty;
	}
}

[System.Serializable]
internal class Talent {
    public string description;
    public Affix affix;
    public int currentPoints;
    public float amount;
    public int allocated;
    /// <summary>
    /// currentPoints and allocated are not set by the constructor and start at 0.
    /// </summary>
    public Talent(string desc, Affix a, float value) {
        description = desc;
        affix = a;
        amount = value;
    }
}
