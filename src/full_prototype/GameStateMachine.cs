/*
 * Tracks which mode the game is in and applies each mode's side effects when that mode is entered.
 * Every setter clears the input axes and sets the cursor lock, and all but the game-won setter
 * also freeze or unfreeze time and the two mouse-look scripts through pause and resume. Other
 * scripts reach the mode through the static instance, which Awake fills by searching the scene.
 * Start switches straight to Loading, so the game stays frozen with a free cursor until something
 * calls setstate_running.
 */
using UnityEngine;

[System.Serializable]
public class GameStateMachine : MonoBehaviour
{
	[System.NonSerialized]
	public static GameStateMachine instance;
	
	/// <summary>
	/// Both mouse-look fields must be assigned, since pause and resume dereference them without a
	/// check.
	/// </summary>
	public MouseLook MouseLookScriptX;
	public MouseLook MouseLookScriptY;
	
	private GameState State;
	public GameStateMachine()
	{
		State = GameState.Running; //Game starts in the Running state
	}
	
	public virtual void OnApplicationQuit()
	{
		instance = null;
	}
	
	public virtual void Awake() 
	{
		// FindObjectOfType returns the first active match, which need not be this component if the
		// scene holds several.
		instance = FindObjectOfType(typeof(GameStateMachine)) as GameStateMachine;
		if (instance==null){ Debug.Log("Could not locate a GameStateMachine object. \n"+"You have to have exactly one GameStateMachine in the scene."); }
	}
	
	public virtual void Start()
	{
		// This replaces the constructor's Running state, so play begins paused in Loading.
		setstate_loading();
	}
	
	public virtual void setstate_running()
	{
		Input.ResetInputAxes();
		resume();
		State = GameState.Running;
		Screen.lockCursor = true;
	}
	
	public virtual void setstate_escapemenu()
	{
		Input.ResetInputAxes();
		Screen.lockCursor = false;
		pause();
		State = GameState.EscapeMenu;
	}
	
	public virtual GameState getstate() 
	{
		return State;
	}
	
	public virtual void setstate_inventory()
	{
		Input.ResetInputAxes();
		Screen.lockCursor = false;
		pause();
		State = GameState.Inventory;
	}
	
	public virtual void setstate_shopping()
	{
		Input.ResetInputAxes();
		Screen.lockCursor = false;
		pause();
		State = GameState.Shopping;
	}
	
	public virtual void setstate_paused()
	{
		Input.ResetInputAxes();
		pause();
		Screen.lockCursor = false;
		State = GameState.Paused;
	}
	
	public virtual void setstate_loading()
	{
		Input.ResetInputAxes();
		pause();
		Screen.lockCursor = false;
		State = GameState.Loading;
	}
	
	public virtual void setstate_gamewon()
	{
		Input.ResetInputAxes();
		Screen.lockCursor = false;
		// Unlike the other non-running setters, this one does not call pause, so time scale and
		// mouse look stay as they were.
		KillAllEnemies();
		State = GameState.GameWon;
	}
	
	public virtual void setstate_gameover()
	{
		Input.ResetInputAxes();
		Screen.lockCursor = false;
		pause();
		State = GameState.GameOver;
	}
	
	public virtual void setstate_leveling()
	{
		Input.ResetInputAxes();
		Screen.lockCursor = false;
		pause();
		State = GameState.Leveling;
	}
	
	public virtual void setstate_readme()
	{
		Input.ResetInputAxes();
		Screen.lockCursor = false;
		pause();
		State = GameState.Readme;
	}
	
	public virtual void setstate_options()
	{
		Input.ResetInputAxes();
		Screen.lockCursor = false;
		pause();
		State = GameState.Options;
	}
	
	public virtual void setstate_info()
	{
		Input.ResetInputAxes();
		Screen.lockCursor = false;
		pause();
		State = GameState.Info;
	}
	
	public virtual void KillAllEnemies()
	{
		var Enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// Die is sent with DontRequireReceiver, so tagged objects that lack that method are
		// skipped without error.
		for(int k = 0, count = Enemies.Length; k < count; ++k) {
			Enemies[k].SendMessage("Die", SendMessageOptions.DontRequireReceiver);
		}
		var TemporaryObjects = GameObject.Find("Temporary Objects");
		Destroy(TemporaryObjects);
		// A new empty object with the same name replaces the destroyed one, so later lookups by
		// that name still find a container.
		var NewTemporaryObjects = new GameObject("Temporary Objects");
	}
	
	private void pause()
	{
		Screen.lockCursor = false;
		// A time scale of zero stops time-scaled updates and physics until resume sets it back to
		// one.
		Time.timeScale = 0;
		MouseLookScriptX.enabled = false;
		MouseLookScriptY.enabled = false;
	}
	
	private void resume()
	{
		Screen.lockCursor = true;
		Time.timeScale = 1;
		MouseLookScriptX.enabled = true;
		MouseLookScriptY.enabled = true;
	}
}
