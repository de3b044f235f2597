/// <summary>
/// The game's top-level modes: play, menus, screens and end states.
/// </summary>
public enum GameState
{
	Running,
	Paused,
	Loading,
	EscapeMenu,
	Inventory,
	Shopping,
	Leveling,
	Readme,
	Options,
	Info,
	GameOver,
	GameWon
}
