using UnityEngine;

/*
 * This method is for displaying a FPS counter in
 * the top left hand corner of the screen.
 */
[System.Serializable]
public class FPSGUI : MonoBehaviour
{
	//Used for scaling the display
	public int UI_Scale = 2; //Default to 'medium'
	
	//bounds of the FPS display
	private int box_width;
	private int box_height;
	private int spacer;
	private float bar_width;
	private int bar_height;
	
	//FPSGUI Skin
	private GUISkin skin;
	
	private float updateInterval = 0.5f;
	private float accum;
	private int frames;
	private float timeleft;
	
	private string _fpsText = string.Empty;
	
	virtual public void Awake()
	{
		box_width = 110 * UI_Scale;
		box_height = 40 * UI_Scale;
		spacer = 10 * UI_Scale;
		bar_width = box_width - 2.5f * spacer;
		bar_height = 15 * UI_Scale;
	}
	
	virtual
	public void Start()
	{
		timeleft = updateInterval;
	}

	virtual
	public void Update()
	{
		if(!skin) skin =  PrefabContainer.instance.getSolidSkin();
		if(PlayerPrefsX.GetBool("Display FPS",false)) UpdateFPS();
	}
	
	
	virtual
	public void OnGUI()
	{
		if(!GameStateMachine.instance) return;
		GUI.depth = 10;
		if(skin) GUI.skin = skin;
		GUI.backgroundColor = Color.cyan;
			
		if(PlayerPrefsX.GetBool("Display FPS", false)) 	
		{
			DisplayFPS();
		}
	}
	
	virtual
	public void DisplayFPS()
	{
		var top_bound = spacer;
		var left_bound = spacer;
		
		GUI.Box(new Rect(left_bound, top_bound, box_width, spacer + 5), _fpsText);
	}
	
	virtual
	public void UpdateFPS()
	{
		timeleft -= Time.deltaTime;
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
        	// display two fractional digits (f2 format)
            _fpsText = "FPS: " + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
	}
}
