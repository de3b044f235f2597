/*
 * Draws the main menu or the load screen, choosing between them on each OnGUI pass from the
 * main-menu state machine; other states draw nothing here. Awake scales all box and button sizes
 * by UI_Scale once, so a later change to UI_Scale does not affect the layout. Each button plays
 * MenuSound, then loads the main scene, quits, or moves the state machine to another menu state.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class MainMenuGUI : MonoBehaviour
{
	#pragma warning disable 219

	/// <summary>
	/// Multiplies the base sizes in Awake: at 2.0 the box is 200 by 400 and buttons are 160 by 40.
	/// </summary>
	public float  UI_Scale    = 2.0f;
	public AudioClip  MenuSound;

	private int button_width;
	private int button_height;
	private int box_width;
	private int box_height;
	private int spacer;

	public virtual void Awake ()
	{
		box_width     = (int) (100 * UI_Scale);
		box_height    = (int) (200 * UI_Scale);
		button_width  = (int) (80 * UI_Scale);
		button_height = (int) (20 * UI_Scale);
		spacer        = (int) (10 * UI_Scale);
	}

    public virtual void OnGUI ()
    {
        // Check state and call the appropriate method
        var thisMainMenuState = MainMenuGameStateMachine.instance.getstate ();
        switch (thisMainMenuState) {
            case MainMenuGameState.Main: MainMenu(); break;
            case MainMenuGameState.Load: LoadMenu(); break;
        }
    }

    public virtual void MainMenu ()
    {
		// Button k (from 0) sits at spacer*(3+k) + k*button_height below the box top; at scale 2
		// that puts New Game at 60 and Load Game at 120, and Quit ends at 400, the box's bottom
		// edge.
		int GUIPositionX = Screen.width / 2 - box_width / 2;
		int GUIPositionY = Screen.height / 2 - box_height / 2;

		// Display Game Title / Version
		GUI.Box( new Rect (GUIPositionX, GUIPositionY, box_width, box_height), "Main Menu");

		// START
		if (GUI.Button(
			new Rect(
				GUIPositionX + (spacer), 
				GUIPositionY + (spacer * 3), 
				button_width, button_height
			), 
			"New Game"
		)) {
			SoundManager.Play(MenuSound);
			Application.LoadLevel("main");
		}

		// Load Game
		if (GUI.Button(
			new Rect(
				GUIPositionX + (spacer), 
				GUIPositionY + (spacer * 4) + (button_height), 
				button_width, button_height
			), 
			"Load Game"
		)) {
			SoundManager.Play(MenuSound);
			MainMenuGameStateMachine.instance.setstate_load();
		}

		// Readme
		if (GUI.Button(
			new Rect(
				GUIPositionX + (spacer), 
				GUIPositionY + (spacer * 5) + (2 * button_height), 
				button_width, button_height
			), 
			"Readme"
		)) {
			SoundManager.Play(MenuSound);
			MainMenuGameStateMachine.instance.setstate_readme();
		}

		// Options
		if (GUI.Button(
			new Rect(
				GUIPositionX + (spacer), 
				GUIPositionY + (spacer * 6) + (3 * button_height), 
				button_width, button_height
			), 
			"Options"
		)) {
			SoundManager.Play(MenuSound);
			MainMenuGameStateMachine.instance.setstate_options();
		}

		// About
		if (GUI.Button(
			new Rect(
				GUIPositionX + (spacer), 
				GUIPositionY + (spacer * 7) + (4 * button_height), 
				button_width, button_height
			), 
			"About"
		)) {
			SoundManager.Play(MenuSound);
			MainMenuGameStateMachine.instance.setstate_about();
		}

		// Quit Game
		if (GUI.Button(
			new Rect(
				GUIPositionX + (spacer), 
				GUIPositionY + (spacer * 8) + (5 * button_height), 
				button_width, button_height
			), 
			"Quit"
		)) {
			SoundManager.Play(MenuSound);
			Application.Quit();
		}
	}

    public virtual void  LoadMenu ()
    {			
		// The string converts implicitly to the skin's box style, which draws the area's
		// background.
		GUIStyle skin = "box";
		// A 400 by 700 area centred on the screen.
		GUILayout.BeginArea(new Rect(Screen.width / 2 - 200, Screen.height / 2 - 350, 400, 700), skin);
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUILayout.Space(60);

		if (PlayerSaveManager.instance.AbleToLoad()) {
			if (GUILayout.Button("Load Game")) {
                // New Game loads the same scene without setting this flag, so the flag is the only
                // difference between the two paths here.
                PlayerPrefsX.SetBool("Load", true);
				SoundManager.Play(MenuSound);
				Application.LoadLevel("main");
			}
		}
		else GUILayout.Box("No Save Games Detected");

		if (GUILayout.Button("Return")) {
			SoundManager.Play(MenuSound);
			MainMenuGameStateMachine.instance.setstate_main();
		}

		GUILayout.FlexibleSpace();		
		GUILayout.EndVertical();
		GUILayout.EndArea();
    }

    public virtual void Main () {}
}
