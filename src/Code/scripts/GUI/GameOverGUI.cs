/*
 * Draws the death screen while the game state machine reports GameOver; in any other state its
 * only job is to clear the cached epitaph once play is Running again. Awake sizes everything from
 * UI_Scale. OnGUI then rebuilds the screen on every GUI event, drawing one of three panels chosen
 * by two confirmation flags. FlavorText picks the epitaph once per death, so it stays the same
 * between frames. The Hardcore preference decides whether the player may continue in place or must
 * start a new game.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GameOverGUI : MonoBehaviour
{
	
	/// <summary>
	/// Multiplier for every dialog dimension. It defaults to 2 and is read only in Awake, so
	/// changing it later does not resize the layout.
	/// </summary>
	public float UI_Scale;
	
	private int box_width;
	private int box_height;
	private int button_width;
	private int button_height;
	private int spacer;
	
	private InventoryControl inventory;
	
	private bool AreYouSureYouWantToMenu = false;
	private bool AreYouSureYouWantToQuit = false;
	
	private string _flavorText = string.Empty;
	private bool _haveFlavorText = false;
	
	public GameOverGUI () {
		UI_Scale = 2.0f;
	}
	
	public virtual void Awake()
	{
		// At scale 2 this gives a 200 by 280 box, 160 by 40 buttons and a 20 pixel spacer.
		box_width = (int)(100 * UI_Scale);
		box_height = (int)(140 * UI_Scale);
		button_width = (int)(80 * UI_Scale);
		button_height = (int)(20 * UI_Scale);
		spacer = (int)(10 * UI_Scale);
		inventory = ((InventoryControl)(GameObject.Find("Player").GetComponent("InventoryControl")));
	}
	
	public virtual void OnGUI()
	{
		GameState state;
		
		state = GameStateMachine.instance.getstate();
		if (state == GameState.GameOver) {
			bool hardcore = ((bool)(PlayerPrefsX.GetBool("Hardcore", false)));
			
			// Generate some flavor text if we don't already have it.
			if (!_haveFlavorText) {
				_flavorText = FlavorText(hardcore);
				_haveFlavorText = true;
			}
			
			GUISkin skin = PrefabContainer.instance.getSolidSkin();
			if ((bool)(skin)) {
				GUI.skin = skin;
			}
			
			GUI.backgroundColor = Color.red;
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), string.Empty);
			
			int x = Screen.width / 2 - box_width / 2;
			int y = Screen.height / 2 - box_height / 2;
			
			// Only one panel is drawn per call. A set confirmation flag replaces the death panel
			// until its No button clears the flag.
			if (AreYouSureYouWantToMenu) {
				GUI.Box(new Rect(x, y, box_width, box_height), "Return to Main Menu?");
				
				if (GUI.Button(new Rect(x + spacer, y + spacer * 3, button_width, button_height), "Yes")) {
					Application.LoadLevel("MainMenu");
				}
	
				if (GUI.Button(new Rect(x + spacer, y + spacer * 3 + button_height, button_width, button_height), "No")) {
					AreYouSureYouWantToMenu = false;
				}
			} else if (AreYouSureYouWantToQuit) {
				GUI.Box(new Rect(x, y, box_width, box_height), "Quit Game?");
				
				if (GUI.Button(new Rect(x + spacer, y + spacer * 3, button_width, button_height), "Yes")) {
					Application.Quit();
				}
	
				if (GUI.Button(new Rect(x + spacer, y + spacer * 3 + button_height, button_width, button_height), "No")) {
					AreYouSureYouWantToQuit = false;
				}
			} else {
				GUI.Box(new Rect(x, y, box_width, box_height), "You have died.");
				GUI.Label(new Rect(x + 25, y + 30, box_width, box_height), "Level: " + inventory.GetLevel() + ", DPS: " + inventory.GetDPS() + _flavorText + "\nYou lost " + inventory.GetCreditsLost() + " bitcreds.");
					
				if (hardcore) {
					// Buttons start three spacers below the box top and step down one button
					// height each. At scale 2, New Game sits at y+140 and Quit ends at y+260,
					// inside the 280 pixel box.
					if (GUI.Button(new Rect(x + spacer, y + spacer * 3 + 2 * button_height, button_width, button_height), "New Game")) {
						Application.LoadLevel("main");
					}
				} else {
					if (GUI.Button(new Rect(x + spacer, y + spacer * 3 + 2 * button_height, button_width, button_height), "Continue")) {
						// Continue clears enemies, puts the player at a fixed point with no
						// rotation and resumes play. The switch to Running also makes the next
						// OnGUI discard this epitaph.
						GameStateMachine.instance.KillAllEnemies();
						GameObject player = GameObject.FindWithTag("Player");
						player.transform.position = new Vector3(1, 2.05f, 1);
						player.transform.rotation = Quaternion.identity;	
						GameStateMachine.instance.setstate_running();			
					}
				}
	
	
				if (GUI.Button(new Rect(x + spacer, y + spacer * 3 + 3 * button_height, button_width, button_height), "Main Menu")) {
					AreYouSureYouWantToMenu = true;
				}
				
				if (GUI.Button(new Rect(x + spacer, y + spacer * 3 + 4 * button_height, button_width, button_height), "Quit")) {
					AreYouSureYouWantToQuit = true;
				}
			}
		} else if (state == GameState.Running && _haveFlavorText) {
			// Clearing here lets the next death roll a fresh epitaph.
			_haveFlavorText = false;
			_flavorText = string.Empty;
		}
		
	}
	
	private string FlavorText(bool hardcore) {
		string epitaph = "\n\n";
		// The integer Range excludes its upper bound, so i is 0 to 4. Each of the first two lines
		// shows one time in five, and the default shows three times in five.
		int i = UnityEngine.Random.Range(0, 5);
		
		switch (i) {
		case 0:
			epitaph += "It's game over man!\nGame over!";
			break;
		case 1:
			epitaph += "Cyberwar.\nCyberwar never changes.";
			break;
		default:
			if (hardcore) {
				epitaph += "When you die in the game,\nyou die in real life.";
			} else {
				epitaph += "You can stop clicking now.\nIt's over.";
			}
			break;
		}
		
		epitaph += "\n";
		
		return epitaph;
	}
}
