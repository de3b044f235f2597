using UnityEngine;

/*
 * This class is for displaying the options menu
 */
[System.Serializable]
public class EscapeMenuGUI : MonoBehaviour{
	/*
	 * how large are the elements
	 * the menu is resized sometimes, so we need these "constants"
	 */
	private int UI_Scale = 2;
	private int spacer;
	private int button_width;
	private int button_height;
	
	/*
	 * The bounds of the menu, automagically calculated
	 */
	private int box_width;
	private int box_height;
	private int box_left_bound;
	private int box_top_bound;
	
	//skin used for rendering options above the game
	private GUISkin skin;
	
	/*
	 * Quit option stuff
	 */
	private bool AreYouSureYouWantToQuit;
	
	/*
	 * Quit to main menu stuff
	 */
	private bool AreYouSureYouWantToMainMenu;
	
	private string ReadMeText = "Readme";
	
	virtual public void Awake()
	{
		//Set the default size of the menu
		spacer = 10 * UI_Scale;
		button_width = 80 * UI_Scale;
		button_height = 20 * UI_Scale;
		
		//Determine the total size of the menu
		box_width = 2 * spacer + button_width;
		box_height = 3 * spacer + button_height;
		
		//Calculate the center of the screen for the box
		box_left_bound = Screen.width / 2 - (box_width / 2);
		box_top_bound = Screen.height/2 - (box_height / 2);
	}
	virtual public void Start()
	{
		//Easter Egg here
		int isReadMe = Random.Range(0, 20);
		if(isReadMe == 0)
			ReadMeText = "Reamde";
	}


	virtual public void OnGUI()
	{
		if(GameStateMachine.instance.getstate() == GameState.EscapeMenu)
		{
			UI_Scale = PlayerPrefs.GetInt("UI_Scale", 2);
			Awake();
			if(!skin) skin = PrefabContainer.instance.getSolidSkin();
			if(skin) GUI.skin = skin;
			GUI.backgroundColor = Color.cyan;
			/*
			 * Display the Quiting Menu
			 */
			if(AreYouSureYouWantToQuit)
			{
				//Update the menu size
				SizeMenu(2);
				//Display the window
				GUI.Box(new Rect(box_left_bound, box_top_bound, box_width, box_height),
						"Are you sure you want to quit?\nCharacter will NOT be saved.");
				//Display buttons
				if(GUI.Button(new Rect(box_left_bound + spacer, box_top_bound + ( 2 * spacer) , button_width, button_height), "Yes"))
				{
					Screen.lockCursor = false;
					if(MusicPlayer.instance)MusicPlayer.instance.PlayMenuMusic();
					
					Application.LoadLevel("MainMenu");
				}
				else if(GUI.Button(new Rect(box_left_bound + spacer, box_top_bound + (3 * spacer) + button_height, button_width, button_height), "No"))
				{
					AreYouSureYouWantToQuit = false;
				}
				if(Input.GetButtonDown("Menu") || Input.GetButtonDown("Jump"))
				{
					AreYouSureYouWantToQuit = false;
				}
			}
				
			/*
			 * Display the Quit to Main Menu menu
			 */
			else if(AreYouSureYouWantToMainMenu)
			{
				//Update the menu size
				SizeMenu(2);
				//Display the window
				GUI.Box(new Rect(box_left_bound, box_top_bound, box_width, box_height),
						"Return to the Main Menu?\nCharacter will be saved.");
				//Display buttons
				if(GUI.Button(new Rect(box_left_bound + spacer, box_top_bound + ( 2 * spacer) , button_width, button_height), "Yes"))
				{
					PlayerSaveManager.instance.SaveGame();
					Screen.lockCursor = false;
					Application.LoadLevel("MainMenu");
				}
				else if(GUI.Button(new Rect(box_left_bound + spacer, box_top_bound + (3 * spacer) + button_height, button_width, button_height), "No"))
				{
					AreYouSureYouWantToMainMenu = false;
				}
				if(Input.GetButtonDown("Menu") || Input.GetButtonDown("Jump"))
				{
					AreYouSureYouWantToMainMenu = false;
				}
			}
			
			/*
			 * The main Menu
			 */
			else
			{
				//Update the menu size
				SizeMenu(5);
				
				//Display the window
				GUI.Box(new Rect(box_left_bound, box_top_bound, box_width, box_height),"Menu");
				
				//Display buttons
				if(GUI.Button (new Rect(box_left_bound + spacer,box_top_bound + ( 2 * spacer) , button_width, button_height),"Resume"))
				{
					GameStateMachine.instance.setstate_running();
				}
				else if(GUI.Button(new Rect(box_left_bound + spacer, box_top_bound + (3 * spacer) + button_height, button_width, button_height),ReadMeText))
				{
					GameStateMachine.instance.setstate_readme();
				}
				else if(GUI.Button(new Rect(box_left_bound + spacer, box_top_bound + (4 * spacer) + 2 * button_height, button_width, button_height),"Options"))
				{
					GameStateMachine.instance.setstate_options();
				}
				else if(GUI.Button(new Rect(box_left_bound + spacer, box_top_bound + (5 * spacer) + 3 * button_height, button_width, button_height),"Save & Quit"))
				{
					AreYouSureYouWantToMainMenu = true;
				}
				else if(GUI.Button(new Rect(box_left_bound + spacer, box_top_bound + (6 * spacer) + 4 * button_height, button_width, button_height),"Quit"))
				{
					AreYouSureYouWantToQuit = true;
				}
				if(Input.GetButtonDown("Menu") || Input.GetButtonDown("Jump"))
				{
					GameStateMachine.instance.setstate_running();
				}
			}
		}
	}

	//Helper function for determining the size of the menu
	private void SizeMenu(int NumButtons)
	{
		box_width = 2 * spacer + button_width;
		box_height = (2 + NumButtons) * spacer + (button_height * NumButtons);
		
		box_left_bound = Screen.width / 2 - (box_width / 2);
		box_top_bound = Screen.height / 2 - (box_height / 2);
	}
	
}
