/// <summary>
/// The screens the main menu can show.
/// </summary>
public enum MainMenuGameState
{
	Main,
	Options,
	Load,
	Readme,
	About
}
