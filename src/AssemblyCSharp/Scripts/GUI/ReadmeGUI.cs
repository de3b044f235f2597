/*
 * Shows a draggable Readme window with fixed gameplay text whenever either the main-menu or
 * in-game state machine is in its Readme state. The skin is fetched from PrefabContainer the first
 * time it is available. The Return button sends the main menu back to its main state and the game
 * back to running.
 */
using UnityEngine;

[System.Serializable]
public class ReadmeGUI : MonoBehaviour
{
	private GUISkin skin;
	
	private int WINDOW_ID;
	private Rect windowRect;
	
	public void Awake()
	{
		WINDOW_ID = 1;
		// Horizontally centred at 500 wide; the height grows to fit the labels.
		windowRect = new Rect(Screen.width*0.5f-250,Screen.height*0.5f-200,500,100);
	}
	
	public void OnGUI()
	{
		bool canDisplay = false;
		// Either machine can enable the window; both checks only ever set the flag to true.
		if (MainMenuGameStateMachine.instance) if (MainMenuGameStateMachine.instance.getstate()==MainMenuGameState.Readme) canDisplay = true;
		if (GameStateMachine.instance) if (GameStateMachine.instance.getstate()==GameState.Readme) canDisplay = true;
		
		if (canDisplay)
		{
			if (!skin && PrefabContainer.instance) skin = PrefabContainer.instance.getSolidSkin();
			if (skin) GUI.skin = skin;
			windowRect=GUIHelper.ClampToScreen(GUILayout.Window(WINDOW_ID,windowRect,TutorialWindow,"Readme"));
		}
	}
	
	public void TutorialWindow(int id)
	{
		GUI.backgroundColor = Color.cyan;
		GUI.depth = 6;

		GUILayout.Label("Black Ice is a game about hacking set in cyberspace.  Your goal is to find and hack the Finality, Inc. server to release an imprisoned AI - but there's a catch.");
		GUILayout.Label("You're not strong enough yet.  In fact, you're not really strong enough to hack anything yet.  You need to look for a small server to hack (just get close and right click it) but there's another catch! The servers will protect themselves by sending out Black Ice - lethal countermeasures - to kill you.");
		GUILayout.Label("The good news is, you're an elite console jockey and you came prepared.  Try pressing E or I to open your inventory. WASD will move you.  Use the mouse to look around.");
		GUILayout.Label("You can map pieces of software (Ware) to your left and right click, shift, space, and 1-5 keys.  These may deliver a damaging payload (usually a laser), or they may have other utility.");
		GUILayout.Label("Be aware that all of your software items, even jumping, consume RAM while you're using them.  After all, in the neon hallucination that is cyberspace, you are launching programs.  RAM will come back as soon as the ability has taken effect or reaches maximum range.");
		GUILayout.Label("When you've destroyed enough ice and hacked enough servers, you may learn a few tricks.  Try pressing T to open your talents.  One last catch - there are no refunds.");
		GUILayout.Label("Now jack in.  You've got biz to attend to.");
		GUILayout.Space(12);
		
		if (GUILayout.Button("Return"))
		{
			// Unlike OptionsGUI, nothing is saved to PlayerPrefs here.
			if (MainMenuGameStateMachine.instance) MainMenuGameStateMachine.instance.setstate_main();
			if (GameStateMachine.instance) GameStateMachine.instance.setstate_running();
		}
		
		// The top 20 px strip across the window is the drag handle.
		GUI.DragWindow(new Rect(0,0,100000,20));
	}
}
