/*
 * Shows an info terminal's text in a draggable, screen-clamped window while the game state is
 * Info. Two Return buttons and the Menu or Jump input all set the state back to Running.
 * setInfoTerminal loads the text and centres the window before the state is switched.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class InfoGUI : MonoBehaviour
{
	
	[NonSerialized] public static InfoGUI instance;
	
	private InfoTerminalManager info;
	private string _description;
	
	private GUISkin skin;
	
	private int WINDOW_ID = 2;
	private Rect _windowRect = new Rect(900, 500, 250, 100);
	
	public virtual void OnApplicationQuit()
	{
		instance = null;
	}
	
	public virtual void setInfoTerminal(InfoTerminalManager newInfo)
	{
		info = newInfo;
		_description = info.getText();
		
		// The offsets are half of the 250 by 100 window size, which centres the window on screen.
		_windowRect.x = (Screen.width * 0.5f) - 125;
		_windowRect.y = (Screen.height * 0.5f) - 50;
	}
	
	public virtual void OnGUI()
	{
		InfoGUI self;
		self = this;
		if (GameStateMachine.instance.getstate() == GameState.Info) {
			skin = PrefabContainer.instance.getSolidSkin();
			if ((bool)(skin)) {
				GUI.skin = skin;
			}
			if (Input.GetButtonDown("Menu") || Input.GetButtonDown("Jump")) {
				GameStateMachine.instance.setstate_running();
			}
			self.ReturnButton();
			GUI.backgroundColor = Color.cyan;
			_windowRect = GUIHelper.ClampToScreen(GUILayout.Window(WINDOW_ID, _windowRect, InfoWindow, "Information"));
		}
	}
	
	private void InfoWindow(int id)
	{
		if ((bool)(skin)) {
			GUI.skin = skin;
		}
		GUI.backgroundColor = Color.cyan;
		GUI.depth = 6;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUILayout.Label(_description);
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		if (GUILayout.Button("Return")) {
			GameStateMachine.instance.setstate_running();
		}
		// Only the top 20 pixels, across the full width, act as the drag handle.
		GUI.DragWindow(new Rect(0, 0, 100000, 20));
	}
	
	private void ReturnButton()
	{
		int button_width = 85;
		int button_height = 25;
		if ((bool)(skin)) {
			GUI.skin = skin;
		}
		GUI.backgroundColor = Color.cyan;
		GUI.depth = 10;
		if (GUI.Button(new Rect(Screen.width - button_width, 0, button_width, button_height), "Return")) {
			GameStateMachine.instance.setstate_running();
		}
	}
	
	public virtual void Main()
	{
		// Finds the scene's InfoGUI for the static instance and logs a message when none exists.
		instance = ((InfoGUI)(UnityEngine.Object.FindObjectOfType(typeof(InfoGUI))));
		if (instance == null) {
			UnityEngine.Debug.Log("Could not locate a InfoGUI object. \n" + "You have to have exactly one InfoGUI in the scene.");
		}
	}
}
