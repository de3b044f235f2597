/*
 * Drives the main menu, options, readme, about page, music, city layout and escape menu through
 * Play's scripted input. Each test checks what is shown, logged, stored in PlayerPrefs and applied
 * to the camera and audio. Tests begin either at the menu (Play.Start) or in a running game
 * (Play.Game). Slide finds a slider by its place in GUI.Drawn rather than by name, so it depends
 * on the drawing order of labels and sliders.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	// Clicks the slider drawn after the label that starts with the given text, at a fraction of its width.
	static void Slide(string label, float fraction)
	{
		int i = GUI.Drawn.FindIndex(e => e.Text.StartsWith(label));
		// Each slider must be the element drawn right after its label.
		Rect r = GUI.Drawn[i + 1].Rect;
		// Clicks at the given fraction across the slider's width, at its vertical middle; for
		// example, 0.5 on a rect at x 100 and width 200 clicks x 200.
		Play.Run("click " + (int)(r.x + fraction * r.width) + " " + (int)(r.y + r.height / 2));
	}

	/// <summary>
	/// Fully qualified because this method's own name hides the type.
	/// </summary>
	static Camera Camera() { return UnityEngine.Camera.main; }

	[Fact]
	public void QuitEndsTheProgram()
	{
		Play.Start();
		Play.Click("Quit");
		Assert.True(Host.QuitRequested);
		Assert.True(Play.Logged("Quit"));
	}

	[Fact]
	public void ReadmeOpensFromTheMainMenuAndTheEscapeMenu()
	{
		Play.Start();
		Play.Choose("Readme");
		Assert.NotNull(Play.Shown("Your goal is to find and hack the Finality, Inc. server"));
		Assert.Null(Play.Shown("New Game"));
		Play.Choose("Return");
		Assert.NotNull(Play.Shown("New Game"));

		Play.Game();
		Play.Run("press Escape");
		Play.Choose("Readme");
		// From the escape menu the readme is its own state, and Return goes straight back to
		// Running.
		Assert.Equal(GameState.Readme, GameStateMachine.instance.getstate());
		Assert.NotNull(Play.Shown("Try pressing T to open your talents"));
		Play.Choose("Return");
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());
		Assert.Null(Play.Shown("Your goal is"));
	}

	[Fact]
	public void OptionsSlidersAreKeptAndApplied()
	{
		Play.Start();
		Play.Choose("Options");
		Slide("Mouse Sensitivity X", 0.8f);
		Slide("View Distance", 0.5f);
		Slide("Field of View", 0.6f);
		Slide("Sound Volume", 0);
		Slide("Music Volume", 0.5f);
		Play.Choose("Return");
		Assert.NotNull(Play.Shown("New Game"));
		// Sensitivity is checked through PlayerPrefs; the other sliders are checked on the camera
		// and the music source.
		Assert.Equal(25, PlayerPrefs.GetFloat("Mouse Sensitivity X"));
		Assert.Equal(1050, Camera().farClipPlane);
		Assert.Equal(90, Camera().fieldOfView);
		Assert.Equal(0.5f, MusicPlayer.instance.audio.volume);

		Play.Choose("New Game");
		// Sound volume 0 is applied to the first sound the new game plays.
		Assert.Equal(0, AudioSource.PlayedVolumes.Last());
		Play.Run("seconds 1");
		Play.Run("look 2 0");
		// Looking 2 units at sensitivity 25 turns the yaw 2 × 25 = 50 degrees, checked to one
		// decimal place.
		Assert.Equal(50, Play.Player.transform.rotation.eulerAngles.y, 1);
		// View distance and field of view survive loading the level.
		Assert.Equal(1050, Camera().farClipPlane);
		Assert.Equal(90, Camera().fieldOfView);
		Play.Run("press Escape");
		Play.Choose("Options");
		Assert.Equal("1050", Play.Shown("View Distance").Text.Split(' ').Last());
		Slide("Field of View", 0);
		Play.Run("press Escape");
		Assert.Equal(GameState.EscapeMenu, GameStateMachine.instance.getstate());
		// Field of view changes at once, while the game is still in the escape menu; fraction 0
		// gives 45 and 0.6 gave 90.
		Assert.Equal(45, Camera().fieldOfView);
	}

	[Fact]
	public void TheGameHonoursTheOptionToggles()
	{
		Play.Start();
		// Each toggle is clicked once before returning to the menu.
		Play.Choose("Options", "Invert Mouse Vertical", "Skip Tutorial", "Hardcore", "Display Hints", "God Mode", "Spawn Buildings", "Return");
		Play.Choose("New Game");
		Play.Run("seconds 1");
		Assert.Null(Play.Shown("Now jack in"));
		Assert.Null(Play.Shown("Protip"));
		Play.Run("look 0 1");
		Assert.Equal(10, Camera().transform.localRotation.eulerAngles.x, 1);
		// No plain BuildingManager exists, which is the type the city test treats as a server.
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(BuildingManager)), b => b.GetType() == typeof(BuildingManager));
		Play.Inventory.TakeDamage(new DamagePacket(50, null));
		// Damage leaves health at its maximum.
		Assert.Equal(Play.Inventory.GetMaxHealth(), Play.Inventory.GetHealth());
		Play.Inventory.Die();
		Play.Run("frames 1");
		// Death sends the player to the menu with no Continue entry.
		Assert.NotNull(Play.Shown("New Game"));
		Assert.Null(Play.Shown("Continue"));
	}

	[Fact]
	public void AboutLinksOpenTheirAddresses()
	{
		Play.Start();
		Play.Choose("About");
		Assert.NotNull(Play.Shown("Unity Serializer"));
		Play.Choose("Typodermic", "Email the Developer");
		Assert.True(Play.Logged("OpenURL: http://typodermicfonts.com/"));
		Assert.True(Play.Logged("OpenURL: mailto:developer@game.example"));
		Play.Choose("Return");
		Assert.NotNull(Play.Shown("New Game"));
	}

	[Fact]
	public void MusicFollowsTheMenuAndTheGame()
	{
		Play.Start();
		// The sounds command logs each playing clip with its volume.
		Play.Run("sounds");
		Assert.True(Play.Logged("Menu Music at 1"));
		AudioSource music = MusicPlayer.instance.audio;
		Assert.Equal("Menu Music", music.clip.name);
		Assert.True(music.loop);
		Play.Choose("New Game");
		// The clip changes only after the level has loaded, and the same AudioSource is reused.
		Assert.Equal("Menu Music", music.clip.name);
		Play.Run("seconds 1");
		Assert.Same(music, MusicPlayer.instance.audio);
		Assert.Equal("Game Music 1", music.clip.name);
		Play.Run("sounds");
		Assert.True(Play.Logged("Game Music 1 at 1"));
		Assert.True(Play.Logged("Footstep"));
		Play.Run("press Escape");
		Play.Choose("Quit", "Yes");
		Assert.Equal("Menu Music", music.clip.name);
	}

	[Fact]
	public void TheCityIsLaidOutAroundThePlayer()
	{
		Play.Start();
		Play.Choose("New Game");
		Assert.True(Play.Logged("LoadLevel: main"));
		Assert.NotNull(Play.Shown("Jacking in..."));
		// While the level loads, only tutorial buildings exist.
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(BuildingManager)), b => !(b is TutorialBuilding));
		Play.Run("seconds 1");
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());
		var buildings = Object.FindObjectsOfType(typeof(BuildingManager)).Cast<BuildingManager>().ToList();
		Assert.Single(buildings.OfType<EndBuildingManager>());
		Assert.True(buildings.OfType<StoreBuilding>().Count() >= 3);
		Assert.True(buildings.Count(b => b.GetType() == typeof(BuildingManager)) > 20);
		foreach (BuildingManager b in buildings.Where(b => !(b is TutorialBuilding)))
		{
			Assert.False(string.IsNullOrEmpty(b.getName()));
			// Servers are plain BuildingManagers; only they carry an InfoTerminalManager.
			bool server = b.GetType() == typeof(BuildingManager), jump = b is JumpBuildingManager;
			Assert.Equal(server, b.GetComponentInChildren(typeof(InfoTerminalManager)) != null);
			// Loot ranges: servers 1 to 450, jump buildings exactly 50, all others 350 to 500.
			Assert.InRange(b.getLootLevel(), server ? 1 : jump ? 50 : 350, server ? 450 : jump ? 50 : 500);
		}

		// walking east onto the next terrain lays out the column beyond it, with its buildings
		Play.Run("goto 300 0", "seconds 1");
		var terrains = Object.FindObjectsOfType(typeof(Terrain)).Cast<Terrain>().Select(t => t.transform.position).ToList();
		// The city now spans 12 terrains, with a new column at x 384.
		Assert.Equal(12, terrains.Count);
		foreach (float z in new[] { -384f, -128, 128 })
			Assert.Contains(new Vector3(384, 0, z), terrains);
		Assert.Contains(Object.FindObjectsOfType(typeof(BuildingManager)), b => ((BuildingManager)b).transform.position.x > 384);
		Assert.False(Play.Logged("Exception"));
	}

	[Fact]
	public void EscapeMenuAsksBeforeLeavingAndQuitDoesNotSave()
	{
		Play.Game();
		PlayerPrefs.SetInt("UI_Scale", 1);
		Play.Run("press Escape");
		Assert.Equal(GameState.EscapeMenu, GameStateMachine.instance.getstate());
		// With UI_Scale 1, the Resume button is 80 wide.
		Assert.Equal(80, Play.Shown("Resume").Rect.width);
		// The escape menu pauses the game through timeScale.
		Assert.Equal(0, Time.timeScale);
		Play.Choose("Resume");
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());
		Assert.Equal(1, Time.timeScale);
		// Escape toggles the menu, so two presses leave the game running.
		Play.Run("press Escape", "press Escape");
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());

		Play.Run("press Escape");
		Play.Choose("Save & Quit");
		Assert.NotNull(Play.Shown("Character will be saved."));
		// Choosing No and then Quit switches the confirmation to the no-save message.
		Play.Choose("No", "Quit");
		Assert.NotNull(Play.Shown("Character will NOT be saved."));
		Play.Run("press Escape");
		Assert.NotNull(Play.Shown("Resume"));
		Play.Choose("Quit", "Yes");
		Assert.True(Play.Logged("LoadLevel: MainMenu"));
		Assert.NotNull(Play.Shown("New Game"));
		// Quitting without saving leaves nothing to load.
		Assert.False(PlayerSaveManager.instance.AbleToLoad());
	}
}
