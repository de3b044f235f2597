/*
 * Keeps one persistent, looping music source across scene loads and swaps clips by index. Slot 0
 * plays on start and for menus, slot 1 once the game state machine reports Running, and slot 4 for
 * hacking. Volume is re-read from player preferences before every clip.
 */
using UnityEngine;

[System.Serializable]
public class MusicPlayer : MonoBehaviour
{
	public AudioClip[] Music;
	
	private float _musicVolume = 1;
	private bool _gameStarted = false;
	
	static public MusicPlayer instance;
	
	virtual public void OnApplicationQuit()
	{
		MusicPlayer.instance = null;
	}
	
	/// <summary>
	/// The first instance survives scene loads and becomes the shared instance; any later copy
	/// destroys its whole object at once.
	/// </summary>
	virtual public void Awake()
	{
		if(instance)
			DestroyImmediate(this.gameObject);
		else
		{
			DontDestroyOnLoad(this.gameObject);
			MusicPlayer.instance = this;
		}
	}
	
	virtual public void Start()
	{
		SetVolume();
		Play(Music[0]);
	}
	
	virtual public void Update()
	{
		if(GameStateMachine.instance)
		{
			var state = GameStateMachine.instance.getstate();
			// The flag starts the game music only once per run. It resets while no state machine
			// exists, so the next run triggers it again.
			if(!_gameStarted && state == GameState.Running)
			{
				_gameStarted = true;
				PlayStandardGameMusic();
			}
		}
		else
			_gameStarted = false;
	}
	
	virtual public void SetVolume()
	{
		_musicVolume = PlayerPrefs.GetFloat("Music Volume", 1);
	 	audio.volume = _musicVolume;	
	}
	
	private void Play(AudioClip clip)
	{
		SetVolume();
		audio.volume = _musicVolume;
		audio.clip = clip;
		audio.loop = true;
		audio.Play();
	}
	
	virtual public void PlayMenuMusic()
	{
		Play(Music[0]);
	}
	
	virtual public void PlayHackMusic()
	{
		Play(Music[4]);
	}
	
	virtual public void PlayStandardGameMusic()
	{
		Play(Music[1]);
	}
	
	virtual public void Main()
	{
		instance = FindObjectOfType(typeof(MusicPlayer)) as MusicPlayer;
		
		if (instance == null)
			Debug.Log ("Could not locate a MusicPlayer object. \n" + "You must have exactly one MusicPlayer in the scene.");
	}
}
