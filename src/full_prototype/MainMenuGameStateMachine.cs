/*
 * Holds which main-menu page is active. Each setter only assigns the state, without the input,
 * cursor or time side effects that the in-game state machine applies. Awake publishes the scene's
 * instance as a static for other scripts to read.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuGameStateMachine : MonoBehaviour
{
	[System.NonSerialized]
	public static MainMenuGameStateMachine instance;

	public virtual void Awake() 
	{
		instance = FindObjectOfType(typeof(MainMenuGameStateMachine)) as MainMenuGameStateMachine;
		if (instance==null){ Debug.Log("Could not locate a MainMenuGameState object. \n"+"You have to have exactly one MainMenuGameState in the scene."); }
	}

	private MainMenuGameState state;
	public MainMenuGameStateMachine()
	{
		state = MainMenuGameState.Main; //Menu starts in Main state
	}
	
	public virtual MainMenuGameState getstate() 
	{
		return state;
	}
	
	public virtual void setstate_main() 
	{
		state = MainMenuGameState.Main;
	}
	
	public virtual void setstate_options() 
	{
		state = MainMenuGameState.Options;
	}
	
	public virtual void setstate_load() 
	{
		state = MainMenuGameState.Load;
	}
	
	public virtual void setstate_readme() 
	{
		state = MainMenuGameState.Readme;
	}
	
	public virtual void setstate_about() 
	{
		state = MainMenuGameState.About;
	}
}
