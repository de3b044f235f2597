/*
 * Shows a draggable Options window whenever the main-menu or in-game state machine is in its
 * Options state, and keeps settings in local fields. Start loads each field from PlayerPrefs with
 * a default, and the window's toggles and sliders in OnGUI change the fields. While the window can
 * display, Update writes every field back to PlayerPrefs each frame and asks the mouse, camera and
 * sound components to apply them. PlayerPrefs.Save runs only when the window is left through the
 * Menu or Jump buttons or the Return button. Both state machines are optional singletons and are
 * null-checked before each use.
 */
using UnityEngine;

[System.Serializable]
public class OptionsGUI : MonoBehaviour
{
	private GUISkin skin;
	
	/// <summary>
	/// Window id 2; ReadmeGUI uses 1, so the two GUILayout windows stay distinct.
	/// </summary>
	private int OPTIONS_WINDOW_ID;
	private Rect optionsWindowRect;
	
	private bool _skipTutorial;
	private bool hardcore;
	private bool hints;
	private bool _invertMouseX;
	private bool _invertMouseY;
	private float _mouseSensitivityX;
	private float _mouseSensitivityY;
	private float _cameraFarClipPlane;
	private float _cameraFieldOfView;
	private float _soundVolume;
	private float _musicVolume;
	private bool _windowed;
	
	private bool godMode;
	private bool godBreaker;
	private bool spawnBuildings;

	public void Awake()
	{
		OPTIONS_WINDOW_ID = 2;
		// Centred on a 400-wide window; for 1280x720 this gives x 440, y 310, and GUILayout.Window
		// grows the height to fit the content.
		optionsWindowRect = new Rect(Screen.width*0.5f-200,Screen.height*0.5f-50,400,100);
	}

	public void Start()
	{
		// Defaults apply when a key is absent, for example sensitivity 10, view distance 500,
		// field of view 80 and volumes 1.
		_skipTutorial = PlayerPrefsX.GetBool("Skip Tutorial",false);
		hardcore = PlayerPrefsX.GetBool("Hardcore",false);
		hints = PlayerPrefsX.GetBool("Hints",true);
		_invertMouseX = PlayerPrefsX.GetBool("Invert Mouse Horizontal",false);
		_invertMouseY = PlayerPrefsX.GetBool("Invert Mouse Vertical",false);
		_mouseSensitivityX = PlayerPrefs.GetFloat("Mouse Sensitivity X",10f);
		_mouseSensitivityY = PlayerPrefs.GetFloat("Mouse Sensitivity Y",10f);
		_cameraFarClipPlane = PlayerPrefs.GetFloat("Camera Far Clip Plane",500f);
		_cameraFieldOfView = PlayerPrefs.GetFloat("Camera Field Of View",80f);
		_soundVolume = PlayerPrefs.GetFloat("Sound Volume",1f);
		_musicVolume = PlayerPrefs.GetFloat("Music Volume",1f);
		_windowed = PlayerPrefsX.GetBool("Windowed Mode",true);
		
		godMode = PlayerPrefsX.GetBool("God Mode",false);
		godBreaker = PlayerPrefsX.GetBool("Godbreaker",false);
		spawnBuildings = PlayerPrefsX.GetBool("Spawn Buildings",true);
	}
	
	public void OnGUI()
	{
		if (CanDisplay())
		{
			// Exit options window
			if (Input.GetButtonDown("Menu") || Input.GetButtonDown("Jump"))
			{
				// Saved before the state changes. This exit leads to the escape menu in game,
				// while the Return button leads back to running.
				PlayerPrefs.Save();
				if (MainMenuGameStateMachine.instance) MainMenuGameStateMachine.instance.setstate_main();
				if (GameStateMachine.instance) GameStateMachine.instance.setstate_escapemenu();
			}
			
			if (!skin && PrefabContainer.instance) skin = PrefabContainer.instance.getSolidSkin();
			if (skin) GUI.skin = skin;
			// Storing the rect returned by GUILayout.Window keeps drag moves across frames; it
			// passes through GUIHelper.ClampToScreen first.
			optionsWindowRect=GUIHelper.ClampToScreen(GUILayout.Window(OPTIONS_WINDOW_ID,optionsWindowRect,OptionsWindow,"Options"));
		}
	}
	
	public void Update()
	{
		if (CanDisplay())
		{
			// Set the options values in PlayerPrefs
			PlayerPrefsX.SetBool("Skip Tutorial",_skipTutorial);
			// Writing every frame keeps PlayerPrefs in step with the controls; disk persistence
			// still waits for PlayerPrefs.Save.
			PlayerPrefsX.SetBool("Hardcore",hardcore);
			PlayerPrefsX.SetBool("Hints",hints);
			PlayerPrefsX.SetBool("Invert Mouse Horizontal",_invertMouseX);
			PlayerPrefsX.SetBool("Invert Mouse Vertical",_invertMouseY);
			PlayerPrefs.SetFloat("Mouse Sensitivity X",_mouseSensitivityX);
			PlayerPrefs.SetFloat("Mouse Sensitivity Y",_mouseSensitivityY);
			// Called only after both sensitivity keys are written this frame.
			SetSensitivity();
			PlayerPrefs.SetFloat("Camera Far Clip Plane",_cameraFarClipPlane);
			PlayerPrefs.SetFloat("Camera Field Of View",_cameraFieldOfView);
			PlayerPrefs.SetFloat("Sound Volume",_soundVolume);
			PlayerPrefs.SetFloat("Music Volume",_musicVolume);
			PlayerPrefsX.SetBool("Windowed Mode",_windowed);
			// Called after the camera and volume keys are written, and before the debug keys.
			SetCameraOptions();
			
			PlayerPrefsX.SetBool("God Mode",godMode);
			PlayerPrefsX.SetBool("Godbreaker",godBreaker);
			PlayerPrefsX.SetBool("Spawn Buildings",spawnBuildings);
		}
	}

	public bool CanDisplay()
	{
		// True if either machine is in its Options state; if both singletons are missing, nothing
		// displays.
		if (MainMenuGameStateMachine.instance) if (MainMenuGameStateMachine.instance.getstate()==MainMenuGameState.Options) return true;
		if (GameStateMachine.instance) if (GameStateMachine.instance.getstate()==GameState.Options) return true;
		return false;
	}

	public void OptionsWindow(int id)
	{
		GUI.backgroundColor = Color.cyan;
		// Set inside the window function on each call.
		GUI.depth = 6;
		
		GameOptionsWindow();
		GUILayout.Space(12);
			
		ControlOptionsWindow();
		GUILayout.Space(12);
		
		CameraOptionsWindow();
		GUILayout.Space(12);
		
		DebugOptionsWindow();

		if (GUILayout.Button("Return"))
		{
			PlayerPrefs.Save();
			if (MainMenuGameStateMachine.instance) MainMenuGameStateMachine.instance.setstate_main();
			if (GameStateMachine.instance) GameStateMachine.instance.setstate_running();
		}
		
		// The title strip, 20 px tall and the window's full width, is the drag handle.
		GUI.DragWindow(new Rect(0,0,100000,20));
	}
	
	public void GameOptionsWindow()
	{
		GUILayout.Label("Game Options");
		_skipTutorial = GUILayout.Toggle(_skipTutorial,"Skip Tutorial");
		hardcore = GUILayout.Toggle(hardcore,"Hardcore Mode (YOLO)");
		hints = GUILayout.Toggle(hints,"Display Hints");
	}
	
	public void ControlOptionsWindow()
	{
		GUILayout.Label("Control Options");
		_invertMouseY = GUILayout.Toggle(_invertMouseY,"Invert Mouse Vertical");
		_invertMouseX = GUILayout.Toggle(_invertMouseX,"Invert Mouse Horizontal");
		GUILayout.BeginHorizontal();
		// Rounding is for display only, e.g. 12.3456 shows as 12.35; the field keeps its full
		// value.
		var trimmedMouseSensitivityX = Mathf.Round(_mouseSensitivityX*100f)/100f;
		GUILayout.Label("Mouse Sensitivity X: "+trimmedMouseSensitivityX);
		_mouseSensitivityX = GUILayout.HorizontalSlider(_mouseSensitivityX,5,30,GUILayout.Width(150));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		var trimmedMouseSensitivityY = Mathf.Round(_mouseSensitivityY*100f)/100f;
		GUILayout.Label("Mouse Sensitivity Y: "+trimmedMouseSensitivityY);
		_mouseSensitivityY = GUILayout.HorizontalSlider(_mouseSensitivityY,5,30,GUILayout.Width(150));
		GUILayout.EndHorizontal();
	}
	
	public void CameraOptionsWindow()
	{
		GUILayout.Label("Camera Options");
		GUILayout.BeginHorizontal();
		// View distance is shown as a whole number; the volumes below are shown as 0 to 100, e.g.
		// 0.756 → 76.
		var trimmedCameraFarClipPlane = Mathf.Round(_cameraFarClipPlane);
		GUILayout.Label("View Distance: "+trimmedCameraFarClipPlane);
		_cameraFarClipPlane = GUILayout.HorizontalSlider(_cameraFarClipPlane,100,2000,GUILayout.Width(150));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		var trimmedCameraFieldOfView = Mathf.Round(_cameraFieldOfView*100f)/100f;
		GUILayout.Label("Field of View: "+trimmedCameraFieldOfView);
		_cameraFieldOfView = GUILayout.HorizontalSlider(_cameraFieldOfView,45,120,GUILayout.Width(150));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		var trimmedSoundVolume = Mathf.Round(_soundVolume*100f);
		GUILayout.Label("Sound Volume: "+trimmedSoundVolume);
		_soundVolume = GUILayout.HorizontalSlider(_soundVolume,0f,1f,GUILayout.Width(150));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		var trimmedMusicVolume = Mathf.Round(_musicVolume*100f);
		GUILayout.Label("Music Volume: "+trimmedMusicVolume);
		_musicVolume = GUILayout.HorizontalSlider(_musicVolume,0f,1f,GUILayout.Width(150));
		GUILayout.EndHorizontal();
		_windowed = GUILayout.Toggle(_windowed,("Windowed Mode"));
	}
	
	public void DebugOptionsWindow()
	{
		GUILayout.Label("Debug Options");
		godMode = GUILayout.Toggle(godMode,("God Mode (Invulnerability)"));
		godBreaker = GUILayout.Toggle(godBreaker,("Godbreaker  (Icebreaker with all stats)"));
		spawnBuildings = GUILayout.Toggle(spawnBuildings,("Spawn Buildings"));
	}

	public void SetSensitivity()
	{
		// The player is looked up by name on each call, and ApplyMouseOptions runs only if the
		// component exists.
		MouseOptions mouseOptions = GameObject.Find("Player").GetComponent(typeof(MouseOptions)) as MouseOptions;
		if (mouseOptions) mouseOptions.ApplyMouseOptions();
	}
	
	public void SetCameraOptions()
	{
		// Each component on the main camera, and the MusicPlayer singleton, is applied only if
		// present.
		CameraOptions cameraOptions = Camera.main.GetComponent(typeof(CameraOptions)) as CameraOptions;
		if (cameraOptions) cameraOptions.ApplyCameraOptions();
		
		SoundManager soundManager = Camera.main.GetComponent(typeof(SoundManager)) as SoundManager;
		if (soundManager) soundManager.SetVolume();
		if (MusicPlayer.instance) MusicPlayer.instance.SetVolume();
	}
}
