/*
 * Keeps a list of timed screen flashes. Callers add either a full-screen flash or a flash over a
 * RAM bar rect. Update counts each timer down and drops the flash once its timer falls below zero,
 * and OnGUI draws the damage texture over every live flash's rect.
 */
using UnityEngine;

//Helper class for flashing the screen
[System.Serializable]
internal class Flash
{
	public Rect rect;
	/// <summary>
	/// Seconds a flash stays on screen.
	/// </summary>
	public float timer = 0.5f;
	/// <summary>
	/// GUI depth: the full-screen flash keeps 50 and RAM flashes use 1, which Unity draws above
	/// higher depths.
	/// </summary>
	public int depth = 50;
	
	public Flash(Rect rectParam){ rect = rectParam; }
	public Flash(Rect rectParam, int depthParam){ rect = rectParam; depth = depthParam; }
}

[System.Serializable]
public class DamageFlashManager : MonoBehaviour
{
	private Texture2D DamageTexture;
	static public DamageFlashManager instance;
	
	private UnityScript.Lang.Array _flashes = new UnityScript.Lang.Array();
	
	virtual
	public void Awake()
	{
		instance = FindObjectOfType(typeof(DamageFlashManager)) as DamageFlashManager;
		if(instance == null)  Debug.Log("Could not locate a DamageFlashManager object. \nYou must have exactly one DamageFlashManager in the scene.");			
	}

	virtual
	public void OnApplicationQuit()
	{
		instance = null;
	}
	
	virtual
	public void OnGUI()
	{
		for(var i = 0; i < _flashes.length; i++)
		{
			Flash current = _flashes[i] as Flash;
			if(current.timer <= 0) continue;
			
			// The texture is fetched lazily on the first draw.
			if(!DamageTexture) DamageTexture = PrefabContainer.instance.getDamageFlashTexture() as Texture2D;
			GUI.depth = current.depth;
			GUI.DrawTexture(current.rect, DamageTexture);
		}
	}
	
	virtual
	public void Update()
	{
		for(var i = 0; i < _flashes.length; i++){
			Flash current = _flashes[i] as Flash;
			if(current.timer <= 0) continue;
			
			current.timer -= Time.deltaTime;
			if(current.timer >= 0) continue;
			_flashes.RemoveAt(i);
			// Step back so the entry that RemoveAt shifts into slot i is not skipped.
			i--;
		}
	}
	
	virtual public void FlashDamage()
	{
		_flashes.Add(new Flash(new Rect(0,0,Screen.width,Screen.height)));
	}
	
	virtual
	public void FlashHackTime()
	{
		//Calculate the screen rect of the ram bar
		Rect r = RamDisplay.instance.GetHackRect();
		//Spawn a flash rect at that location
		_flashes.Add(new Flash(r, 1));
	}
	
	virtual
	public void FlashRam()
	{
		Rect r= RamDisplay.instance.GetEmptyRamRect();
		_flashes.Add(new Flash(r,1));
	}
}
