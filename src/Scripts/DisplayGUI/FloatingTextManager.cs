/*
 * Turns text requests into floating label objects. Damage numbers and big text are spawned at
 * once. GUI and notification text is queued, and Update releases one item per 0.4-second cooldown
 * and empties the queue at game over. Every path builds a FloatingTextStorage record and passes it
 * to SpawnText, which instantiates the prefab under the Temporary Objects object.
 */
using UnityEngine;

//Used for spawning floating text, both monstar damage and GUI text
//Singleton class - one instance of this class must be in the scene
[System.Serializable]
public class FloatingTextManager : MonoBehaviour
{
	//Defaults used in functions not taking in font size and color
	private int DefaultTextSize = 24;
	private Color DefaultColor = Color.white;
	
	private GameObject FloatingTextPrefab;
	
	//Cooldown for text to help visibility issues
	private float _nextTextTime;
	private float _cooldown = 0.4f;

	//Que of text to display (Used to implement the cooldown)
	private UnityScript.Lang.Array FloatingTexts = new UnityScript.Lang.Array();
	
	//Singleton instance
	static public FloatingTextManager instance;
	
	virtual
	public void Awake()
	{
		instance = FindObjectOfType(typeof(FloatingTextManager)) as FloatingTextManager;	
		if(instance == null) Debug.Log("Could not locate a FloatingTextManager object. \nYou must have exactly one FloatingTextManager in the scene.");
	}

	virtual
	public void OnApplicationQuit()
	{
		instance = null;
	}
	
	virtual
	public void Update ()
	{
		if(GameStateMachine.instance.getstate() == GameState.GameOver){ FloatingTexts = new UnityScript.Lang.Array(); return;}
		
		CheckTextQueue();
	}
	
	private void CheckTextQueue()
	{
		// The cooldown window restarts even when the queue is empty, so newly queued text can wait
		// up to 0.4 seconds.
		if(Time.time < _nextTextTime) return;
		_nextTextTime = Time.time + _cooldown;
		
		// The prefab is fetched lazily from PrefabContainer on the first queue check.
		if(!FloatingTextPrefab) FloatingTextPrefab = PrefabContainer.instance.getFloatingText() as GameObject;
		if(FloatingTexts.length < 1) return;		
		// Shift removes the oldest entry, so queued texts appear in request order.
		var text = FloatingTexts.Shift() as FloatingTextStorage;
		
		SpawnText(text);
	}
	
	
	//Helper function for spawning the text object
	private void SpawnText(FloatingTextStorage text)
	{
		var newText = Object.Instantiate(FloatingTextPrefab, text.position, Quaternion.identity) as GameObject;
		newText.transform.parent = GameObject.Find("Temporary Objects").transform;		
		newText.guiText.text = text.text;
		newText.guiText.color = text.color;
		// A zero font size or duration means the record never set it, so the prefab's own values
		// stay. The four-argument record leaves duration at zero, so damage text keeps the
		// FloatingText defaults.
		if (text.fontSize != 0) newText.guiText.fontSize = text.fontSize;
		if(text.duration != 0)
		{
			var floater = newText.GetComponent(typeof(FloatingText)) as FloatingText;
			floater.duration = text.duration;
			floater.scroll = text.scrollSpeed;
		}
	}
	
	virtual
	public void SpawnBigText(string text, Vector2 location)
	{
		var input = new FloatingTextStorage(text, new Vector3(location.x, location.y, 0), DefaultColor, DefaultTextSize * 2);
		SpawnText(input);
	}
	
	virtual
	public void SpawnNotificationText(string text)
	{
		// Notifications sit near the left edge, about a third of the way up from the bottom.
		spawnGUIText(text, new Vector2(0.01f, 0.35f));
	}
	
	virtual
	public void spawnGUIText(string text, Vector2 location)
	{
		spawnGUIText(text, location, DefaultColor);
	}
	
	virtual
	public void spawnGUIText(string displayString, Vector2 location, Color color)
	{
		// Positions are viewport fractions, and clamping to at most 0.95 keeps the label's start
		// on screen.
		var x = Mathf.Clamp(location.x, 0f, 0.95f);
		var y = Mathf.Clamp(location.y, 0.01f, 0.95f);
		// GUI text lasts 2.5 seconds and rises 0.05 viewport units per second.
		var text = new FloatingTextStorage(displayString, new Vector3(x, y, 0), color, 2.5f, 0.05f);
		FloatingTexts.Add(text);
	}
	
	virtual
	public void spawnFloatingText(float points, Vector3 location)
	{
		spawnFloatingText(points, location, DefaultColor, DefaultTextSize);
	}
	
	virtual
	public void spawnCritText(float points, Vector3 location)
	{
		// Crit text is red at 24 * 1.5 = 36 points, against 24 for normal damage and 48 for big
		// text.
		spawnFloatingText(points, location, Color.red, (int)(DefaultTextSize*1.5f));
	}
	
	virtual
	public void spawnFloatingText(float points, Vector3 location, Color color, int fontSize)
	{
		var screen_position = Camera.main.WorldToViewportPoint(location);
		// Random jitter spreads repeated hits: a target at viewport (0.5, 0.5) gives x between 0.4
		// and 0.6 and y between 0.5 and 0.6 before clamping.
		screen_position.x = (screen_position.x + Random.Range(-0.1f,0.1f));
		screen_position.y = (screen_position.y + Random.Range(0,0.1f));

		var x = Mathf.Clamp(screen_position.x,0f,0.95f);
		var y = Mathf.Clamp(screen_position.y,0.01f,0.9f);
		
		var text = new FloatingTextStorage(points.ToString(), new Vector3(x, y, 0), color, fontSize);
		SpawnText(text);
	}
}

/* Simple stored class to hold text for display.
 */
[System.Serializable]
internal class FloatingTextStorage
{
	public string text;
	public Vector3 position;
	public Color color;
	public int fontSize;
	public float duration;
	public float scrollSpeed;
	
	public FloatingTextStorage(string textToDisplay, Vector3 pos, Color col, int size)
	{
		text = textToDisplay; position = pos; color = col; fontSize = size;
	}
	public FloatingTextStorage(string textToDisplay, Vector3 pos, Color col, float dur, float scroll)
	{
		text = textToDisplay; position = pos; color = col; duration = dur; scrollSpeed = scroll;
	}
}
