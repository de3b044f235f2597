using UnityEngine;

/*
 * This class displays the gui elements for displaying
 * end game conditions.
 */
[System.Serializable]
public class EndGameGUI : MonoBehaviour
{
	public float UI_Scale = 2;
	private int box_width;
	private int box_height;
	private int button_width;
	private int button_height;
	private int spacer;
	
	virtual public void Awake()
	{
		box_width = (int)(100 * UI_Scale);
		box_height = (int)(100 * UI_Scale);
		button_width = (int)(80 * UI_Scale);
		button_height = (int)(20 * UI_Scale);
		spacer = (int)(10 * UI_Scale);
	}
	
	virtual 
	public void OnGUI()
	{
		if(!GameStateMachine.instance) return;
		
		//We win, show end game text
		if(GameStateMachine.instance.getstate() == GameState.GameWon)
		{
			PlayerSaveManager.instance.SaveGame();
			
			//Initialize the skin
			var skin = PrefabContainer.instance.getSolidSkin();
			if(skin) GUI.skin = skin;
			GUI.backgroundColor = Color.cyan;
			
			//Determine the placement of the box
			var left_bound = Screen.width/2 - box_width/2;
			var top_bound = Screen.height/2 - box_height/2;
			
			//Draw the box
			GUI.Box(new Rect(left_bound, top_bound, box_width, box_height), "A Winner is You!\n\nGame Saved.");
			if(GUI.Button(new Rect(left_bound + spacer, top_bound + (3 * spacer)  + button_height, button_width, button_height), "Main Menu"))
				Application.LoadLevel("MainMenu");
			
			if(GUI.Button(new Rect(left_bound + spacer, top_bound + (3 * spacer)+ (2*button_height), button_width, button_height), "Quit"))
				Application.Quit();
		}
	}	
}
