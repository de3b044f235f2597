/*
 * Shows one tutorial hint at a time, picked by _state. Update moves _state along from what the
 * player does, and SetState4 and SetStateDone set it directly. Start must find the player by the
 * Player tag and read its InventoryControl and starting point before Update runs. Update goes from
 * moving away to hacking, switches between steps 2 and 3 as hacking starts and stops, and finishes
 * once the game enters Leveling from step 4. OnGUI draws the hint only while the game is Running
 * and the options neither skip the tutorial nor hide the GUI.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialGUI : MonoBehaviour
{
	
	[NonSerialized] public static TutorialGUI instance;
	
	// 1 move, 2 hack a server, 3 fight the Black Ice, 4 talents, 0 done
	private int _state = 1;
	
	private Transform Player;
	private InventoryControl inventory;
	private Vector3 _startPosition;
	
	private GUISkin skin;
	
	private int box_width = 300;
	private int box_height = 75;
	
	public virtual void Awake()
	{
		instance = ((TutorialGUI)(UnityEngine.Object.FindObjectOfType(typeof(TutorialGUI))));
		if (instance == null) {
			UnityEngine.Debug.Log("Could not locate a TutorialGUI object. \n" + "You must have exactly one TutorialGUI in the scene.");
		}
	}
	
	public virtual void OnApplicationQuit()
	{
		instance = null;
	}
	
	public virtual void Start()
	{
		Player = GameObject.FindWithTag("Player").transform;
		inventory = (InventoryControl)Player.GetComponent(typeof(InventoryControl));
		_startPosition = Player.position;
	}
	
	public virtual void Update()
	{
		// The branches exclude each other, so at most one step changes per frame: moving away and
		// starting a hack on the same frame goes from 1 to 2 now and from 2 to 3 on the next
		// frame.
		if (_state == 1 && Vector3.Distance(Player.position, _startPosition) > 5) {
			_state = 2;
		} else if ((_state == 1 || _state == 2) && inventory.IsHacking) {
			_state = 3;
		} else if (_state == 3 && !inventory.IsHacking) {
			_state = 2;
		} else if (_state == 4 && GameStateMachine.instance.getstate() == GameState.Leveling) {
			SetStateDone();
		}
	}
	
	public virtual void OnGUI()
	{
		if (_state == 0 || GameStateMachine.instance.getstate() != GameState.Running) {
			return;
		}
		if (PlayerPrefsX.GetBool("Skip Tutorial", false) || !PlayerPrefsX.GetBool("Display GUI", true)) {
			return;
		}
		if (!(bool)(skin)) {
			skin = PrefabContainer.instance.getSolidSkin();
		}
		if ((bool)(skin)) {
			GUI.skin = skin;
		}
		GUI.backgroundColor = Color.cyan;
		GUI.skin.box.wordWrap = true;
		GUI.Box(new Rect(5, 40, box_width, box_height), StepText());
	}
	
	private string StepText()
	{
		switch (_state) {
			case 1:
				return "Now jack in.  WASD will move you.  Use the mouse to look around.";
			case 2:
				return "Look for a small server to hack (just get close and right click it).";
			case 3:
				return "The servers will protect themselves by sending out Black Ice - lethal countermeasures - to kill you.  Shoot at them to disable them.";
			default:
				return "You've hacked a server, and you may learn a few tricks.  Try pressing T to open your talents.  One last catch - there are no refunds.";
		}
	}
	
	// The tutorial server has fallen
	public virtual void SetState4()
	{
		// Once the tutorial is done, it stays done.
		if (_state != 0) {
			_state = 4;
		}
	}
	
	public virtual void SetStateDone()
	{
		_state = 0;
	}
}
