/*
 * Draws a draggable About window with credits and contact link buttons. It appears only while a
 * main-menu state machine exists and reports the About state. OnGUI loads the solid skin lazily,
 * lays out the window through AboutWindow, and stores the clamped rectangle so the user's dragging
 * persists between frames. Link buttons go through OpenURL, and Return sends whichever state
 * machine instance is present back to its main or running state.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class AboutGUI : MonoBehaviour
{
	/// <summary>
	/// Fetched lazily in OnGUI rather than in Awake, so it stays null until the prefab container
	/// exists; the lookup is retried every frame until it succeeds.
	/// </summary>
	private GUISkin skin;

	private int WINDOW_ID = 1;
	private Rect windowRect;

	public virtual void Awake ()
	{
		// Centred once for a 500-wide window whose top sits 200 above the screen middle, so on
		// 1920 by 1080 it starts at (710, 340); GUILayout.Window grows the 100 height to fit the
		// content.
		windowRect  = new Rect(Screen.width * 0.5f - 250, Screen.height * 0.5f - 200, 500, 100);
	}

	public virtual void OnGUI ()
	{
		bool isMainMenu = false;
		// Stays false when no main-menu state machine exists, so the window never shows in a scene
		// without one.
		if (MainMenuGameStateMachine.instance) isMainMenu = isMainMenu || MainMenuGameStateMachine.instance.getstate() == MainMenuGameState.About;
		
		if (isMainMenu) {
			if (!skin && PrefabContainer.instance) skin = PrefabContainer.instance.getSolidSkin();
			if (skin) GUI.skin = skin;
			
			// Storing the returned rectangle keeps the window where the user dragged it; it passes
			// through GUIHelper.ClampToScreen before being stored.
			windowRect = GUIHelper.ClampToScreen(GUILayout.Window(WINDOW_ID, windowRect, AboutWindow, "About"));
		}
	}

	public virtual void AboutWindow(int id)
	{
		GUI.backgroundColor = Color.cyan;
		GUI.depth = 6;

		GUILayout.Label("Black Ice is an indie game made by a single developer in his free time after his day job.  He would like to thank his wife for being so patient while he codes.");

		GUILayout.Space(12);

		GUILayout.Label("Black Ice uses a few pieces of third part components, whose developers deserve much credit.  Many of these are packages from the Unity Asset Store.");
		GUILayout.Label("Unity Serializer - serializer.example");
		GUILayout.Label("8 Bit Retro Rampage - Red Button Audio");
		GUILayout.Label("8 Bit Sounds - Electrodynamics");
		GUILayout.Label("Pseudo Spider - ModelMaker");
		GUILayout.Label("NoScape - Cryonics Division");
		GUILayout.Label("Crosshairs - PixelCrafter");

		GUILayout.BeginHorizontal ();
		GUILayout.Label("Zero Gravity - ");
		if (GUILayout.Button("Sam Rivers")) OpenURL.open("http://composer.example/");
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();

		GUILayout.Label("Crosshairs - PixelCrafter");

		GUILayout.BeginHorizontal();
		GUILayout.Label("Neuropol x - ");
		if (GUILayout.Button("Typodermic")) OpenURL.open("http://typodermicfonts.com/");
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal();

		GUILayout.Label("Rebel Probe - Tiger Shark Studios");

		GUILayout.BeginHorizontal();
		GUILayout.Label("MeshMerger - ");
		if (GUILayout.Button("Human Powered Games")) OpenURL.open("http://humanpoweredgames.com/");
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal();

		GUILayout.Space(12);

		GUILayout.Label("I'd love to hear your feedback - you can contact me through the following:");
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace ();
		if (GUILayout.Button("Black Ice on Facebook")) OpenURL.open("https://social.example/facebook/game");
		if (GUILayout.Button("Black Ice on Twitter")) OpenURL.open("https://social.example/twitter/game");
		if (GUILayout.Button("Black Ice on IndieDB")) OpenURL.open("http://games.example/indiedb/game");
		if (GUILayout.Button("Email the Developer")) OpenURL.open("mailto:developer@game.example");
		GUILayout.EndHorizontal();

		GUILayout.Space(12);

		// OpenURL uses a window.open call on these web-player platforms, so the popup-blocker note
		// is shown only there.
		if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
			Application.platform == RuntimePlatform.OSXWebPlayer)
			GUILayout.Label("These links may be blocked by your popup blocker. You can trust me! I'm not really a hacker.");

		// Each state change runs only if its instance exists, so one button serves both the menu
		// scene and the game scene.
		if (GUILayout.Button ("Return")) {
			if (MainMenuGameStateMachine.instance) MainMenuGameStateMachine.instance.setstate_main();
			// If we're not in the main menu, then there's no instance either
			if (GameStateMachine.instance) GameStateMachine.instance.setstate_running();
		}

		// Only the top 20 pixels act as the drag handle; the very large width just spans the whole
		// title bar.
		GUI.DragWindow (new Rect(0, 0, 100000, 20));
	}

	public virtual void  Main () {}
}
