/*
 * Draws a centered 100-by-30 label box, starts an additive load of the main scene once, then
 * destroys its own object.
 */
using UnityEngine;

[System.Serializable]
public class LoadingScreen : MonoBehaviour
{
	public LoadingScreen()
	{	
	}
	
	private bool Loaded;
	
	public virtual void OnGUI()
	{
		var p = (Screen.height * 0.5f) - 15;
		var x = (Screen.width * 0.5f) - 50;
		GUI.Box(new Rect(x, p, 100, 30), "Jacking in...");
		
		if (!Loaded)
		{
			Application.LoadLevelAdditive("main");
			Loaded = true;
		}
		
		Destroy(gameObject);
	}
}
