/*
 * Reads input each frame while the game is Running and turns it into menu state changes, debug
 * time scaling, hotbar abilities on the player's inventory, GUI and FPS toggles kept in
 * PlayerPrefs, and screenshots. Awake caches the Player object's transform, InventoryControl and
 * AbilitiesManager, so an object named Player must exist by then. Left click also raycasts from
 * the screen centre to open terminals, swap tiles or enter stores.
 */
using System;
using UnityEngine;

// Player Input Control - take input and such
[Serializable]
public class PlayerInputControl : MonoBehaviour
{
	private Transform Player;
	private InventoryControl inventory;
	private AbilitiesManager abilities;

	/// <summary>
	/// An easy place to set up individual items.
	/// </summary>
	public void Awake () {

		Player = GameObject.Find("Player").transform;
		inventory = (InventoryControl)GameObject.Find("Player").GetComponent("InventoryControl");
		abilities= (AbilitiesManager)GameObject.Find("Player").GetComponent("AbilitiesManager");
		
		// Turn on the GUI
		PlayerPrefsX.SetBool("Display GUI", true);
		// These flags reset on every Awake, so the GUI starts shown and the FPS display hidden
		// whatever was saved.
		PlayerPrefsX.SetBool("Display FPS", false);
	}
	
	/// <summary>
	/// Makes things happen.
	/// </summary>
	public void Update () {
				
		// In any other state all input below is skipped, including hotbar releases, so a button
		// let go while a menu is open gets no TryButtonUp call from here.
		if (GameStateMachine.instance.getstate() != GameState.Running) {
			return;
		}
		
		// Pause Menu, sort of
		if (Input.GetButtonDown("Menu")) {
			GameStateMachine.instance.setstate_escapemenu();
			
			// Debug - Time scale modifier
		} else if (Input.GetKeyUp(KeyCode.KeypadPlus)) {
			Time.timeScale += 0.25f;
		} else if (Input.GetKeyUp(KeyCode.KeypadMinus)) {
			// Clamped at 0: from 0.25 one press gives 0, which freezes scaled time; the plus key
			// has no upper limit.
			Time.timeScale = Mathf.Max(0, Time.timeScale - 0.25f);
			
			// Inventory
		} else if (Input.GetButtonDown("Inventory")) {
			GameStateMachine.instance.setstate_inventory();
		}
		/*
		 * Hotbar control
		 */
		// Left Click
		if (Input.GetButtonDown("Fire1")) {
			Screen.lockCursor = true;
			click();
		}
		// GetButton is true every frame Talents is held, so setstate_leveling is called repeatedly
		// rather than once per press.
		if (Input.GetButton("Talents")){
			GameStateMachine.instance.setstate_leveling();
		}
		// Each slot gets TryItemAbility on every frame its button is held and TryButtonUp on the
		// frame it is released.
		if (Input.GetButton("Fire1"))
			inventory.TryItemAbility(EquipmentSlot.LeftClick);
		if (Input.GetButtonUp("Fire1"))
			inventory.TryButtonUp(EquipmentSlot.LeftClick);

		// Right Click
		if (Input.GetButton("Fire2"))
			inventory.TryItemAbility(EquipmentSlot.RightClick);
		if (Input.GetButtonUp("Fire2"))
			inventory.TryButtonUp(EquipmentSlot.RightClick);

		// 1
		if (Input.GetButton("Ability 1"))
			inventory.TryItemAbility(EquipmentSlot.Button1);
		if (Input.GetButtonUp("Ability 1"))
			inventory.TryButtonUp(EquipmentSlot.Button1);

		// 2
		if (Input.GetButton("Ability 2"))
			inventory.TryItemAbility(EquipmentSlot.Button2);
		if (Input.GetButtonUp("Ability 2"))
			inventory.TryButtonUp(EquipmentSlot.Button2);

		// 3
		if (Input.GetButton("Ability 3"))
			inventory.TryItemAbility(EquipmentSlot.Button3);
		if (Input.GetButtonUp("Ability 3"))
			inventory.TryButtonUp(EquipmentSlot.Button3);

		// 4
		if (Input.GetButton("Ability 4"))
			inventory.TryItemAbility(EquipmentSlot.Button4);
		if (Input.GetButtonUp("Ability 4"))
			inventory.TryButtonUp(EquipmentSlot.Button4);

		// 5
		if (Input.GetButton("Ability 5"))
			inventory.TryItemAbility(EquipmentSlot.Button5);
		if (Input.GetButtonUp("Ability 5"))
			inventory.TryButtonUp(EquipmentSlot.Button5);

		// Shift
		if (Input.GetButton("Sprint"))
			inventory.TryItemAbility(EquipmentSlot.Shift);
		if (Input.GetButtonUp("Sprint"))
			inventory.TryButtonUp(EquipmentSlot.Shift);

		// Space
		if (Input.GetButton("Jump"))
			inventory.TryItemAbility(EquipmentSlot.Space);
		if (Input.GetButtonUp("Jump"))
			inventory.TryButtonUp(EquipmentSlot.Space);
		
		/* Toggle the GUI with F1 */
		if (Input.GetKeyDown(KeyCode.F1)) {
			bool DisplayGUI = PlayerPrefsX.GetBool("Display GUI", true);
			DisplayGUI = !DisplayGUI;
			PlayerPrefsX.SetBool("Display GUI", DisplayGUI);
		}
		
		/* Screenshot with F2 */
		if (Input.GetKeyDown(KeyCode.F2) && Application.platform == RuntimePlatform.WindowsPlayer) {
			int superSize = 1;
			// Shift = 4x resolution
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
				superSize = 4;
			}
			// The stored index starts at -1 so the first capture is numbered 0; each capture
			// increments and saves it, keeping file names distinct across sessions.
			int index = PlayerPrefs.GetInt("Screenshot Index", -1);
			index ++;
			PlayerPrefs.SetInt("Screenshot Index", index);

			string fname = "Black_Ice_Screenshot_" + index.ToString() + ".png";
			// Enliven!
			Application.CaptureScreenshot(fname, superSize);
			
			FloatingTextManager.instance.SpawnNotificationText(fname + " Captured!");
		}
		if (Input.GetKeyDown(KeyCode.F3)) {
			bool DisplayFPS = PlayerPrefsX.GetBool("Display FPS", false);
			DisplayFPS = !DisplayFPS;
			PlayerPrefsX.SetBool("Display FPS", DisplayFPS);
		}
	}
	public bool click () {
		// The ray starts at the viewport centre (0.5, 0.5), where a crosshair sits, and only hits
		// within 5 units count.
		Ray camray = Camera.main.ViewportPointToRay(new Vector3(.5f, 0.5f, 0));
		// Raycast info
		RaycastHit hit = new RaycastHit();
		
		// Terminal clicking
		if (Physics.Raycast(camray, out hit, 5)) {
			// Pick up terminals
			if (hit.transform.parent && hit.transform.parent.GetComponent(typeof(InfoTerminalManager)) && !inventory.IsHacking) {
				hit.transform.SendMessageUpwards("OpenInfo",SendMessageOptions.DontRequireReceiver);
				return true;
				
				// Swap tiles
			} else if (hit.transform.CompareTag("Tile")) {
				hit.transform.SendMessage("TrySwap");
				return true;
				
				// Enter stores
			} else if (hit.transform.GetComponentsInChildren(typeof(StoreBuilding)) != null) {
				hit.transform.SendMessageUpwards("OpenStore",SendMessageOptions.DontRequireReceiver);
				return true;
			}
		}
		return false;
	}
	public void Main () {
	}
}
