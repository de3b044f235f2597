/*
 * Tests the in-game HUD by reading GUI.Drawn, the list of elements drawn on the last frame.
 * Play.Shown matches text by substring, while Drawn here needs the exact kind and text. Each test
 * sets up state through the player's InventoryControl or input commands, then advances frames
 * before checking what was drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests
{
	static bool Drawn(string kind, string text)
	{
		return GUI.Drawn.Exists(e => e.Kind == kind && e.Text == text);
	}

	[Fact]
	public void HudShowsThePlayersState()
	{
		Play.Game();
		InventoryControl player = Play.Inventory;
		Assert.NotNull(Play.Shown("RAM: 60 / 60"));
		Assert.NotNull(Play.Shown("Health: 100 / 100"));
		Assert.NotNull(Play.Shown("Level: 1    Experience: 0 / 50"));
		Assert.NotNull(Play.Shown("Location: (0,1,0)"));
		Assert.Null(Play.Shown("Level Up!"));

		// Firing uses RAM. "RAM: 5" is matched as a substring, so any reading that starts with 5
		// passes.
		Play.Run("goto 10 -20", "aim 10 1 -40", "press Fire1");
		Assert.NotNull(Play.Shown("Location: (10,1,-20)"));
		Assert.Null(Play.Shown("RAM: 60 / 60"));
		Assert.NotNull(Play.Shown("RAM: 5"));
		player.TakeDamage(new DamagePacket(10, null));
		Play.Run("frames 1");
		Assert.NotNull(Play.Shown("Health: 90 / 100"));
		// On the first frame after damage, a full-screen-width flash is drawn; by 0.5 s it is gone
		// while the "-10 Health" text still floats, and by 3.5 s that is gone too.
		Assert.Contains(GUI.Drawn, e => e.Text == "[DamageFlash]" && e.Rect.width == Screen.width);
		Play.Run("seconds 0.5");
		Assert.True(Drawn("Text", "-10 Health"));
		Assert.Null(Play.Shown("[DamageFlash]"));
		Play.Run("seconds 3");
		Assert.False(Drawn("Text", "-10 Health"));

		player.AddXP(20);
		Play.Run("frames 1");
		Assert.NotNull(Play.Shown("Level: 1    Experience: 20 / 50"));
		player.AddXP(40);
		Play.Run("frames 1");
		// 20 + 40 = 60 XP passes level 1's 50, leaving 10 toward level 2's 65, and max health
		// rises by 5.
		Assert.NotNull(Play.Shown("Level: 2    Experience: 10 / 65"));
		Assert.NotNull(Play.Shown("Health: 105 / 105"));
		Assert.True(Drawn("Text", "LEVEL UP!"));
		Assert.NotNull(Play.Shown("Level Up!"));
		Play.Choose("1");
		Assert.Equal(GameState.Leveling, GameStateMachine.instance.getstate());
	}

	[Fact]
	public void MouseoverShowsWhatTheCrosshairIsOn()
	{
		Play.Game();
		Play.Run("aim 0 2 15", "frames 1");
		Assert.NotNull(Play.Shown("Easy Target Manufacturers"));
		Assert.NotNull(Play.Shown("Hack Difficulty: 1"));
		Assert.True(Drawn("Label", "[Crosshair Hack]"));

		// out of the icebreaker's range the server is named but not hackable
		Play.Run("goto 0 -30", "aim 0 2 15", "frames 1");
		Assert.NotNull(Play.Shown("Easy Target Manufacturers"));
		Assert.True(Drawn("Label", "[Crosshair]"));

		// Puts the first enemy prefab 6 m in front of the player standing at z -30.
		GameObject crawler = (GameObject)Object.Instantiate(EnemySpawner.instance.Enemies[0], new Vector3(0, 0, -24), Quaternion.identity);
		EnemyAI enemy = (EnemyAI)crawler.GetComponent(typeof(EnemyAI));
		Play.Run("aim 0 0.5 -24", "frames 1");
		Assert.NotNull(Play.Shown(enemy.GetName()));
		Assert.NotNull(Play.Shown(enemy.GetCurrentHealth() + " / " + enemy.GetMaxHealth()));
		Assert.Null(Play.Shown("Hack Difficulty"));
		Assert.True(Drawn("Label", "[Crosshair]"));
		// The Black Ice hint only appears on the frame after the enemy is moused over.
		Play.Run("frames 1");
		Assert.NotNull(Play.Shown("The server is launching Black Ice"));

		// Aiming up at empty sky clears both labels, and no exception may have been logged.
		Play.Run("aim 0 50 -29", "frames 1");
		Assert.Null(Play.Shown(enemy.GetName()));
		Assert.Null(Play.Shown("Easy Target Manufacturers"));
		Assert.False(Play.Logged("Exception"));
	}

	[Fact]
	public void HintsCloseOnlyOutsideThePlay()
	{
		Play.Game();
		Assert.NotNull(Play.Shown("All around you are servers"));
		// The hint's close button is not drawn while playing.
		Assert.False(Drawn("Button", "x"));
		Play.Inventory.AddXP(60);
		// Levelling up queues the Congratulations hint; the x buttons can only be clicked on the
		// Escape pause screen.
		Play.Run("press Escape");
		Play.Choose("x");
		Assert.Null(Play.Shown("All around you are servers"));
		Assert.NotNull(Play.Shown("Congratulations!"));
		Play.Choose("x");
		Assert.Null(Play.Shown("Congratulations!"));
		Play.Choose("Resume");
		Play.Run("aim 0 2 15", "seconds 1");
		Assert.Null(Play.Shown("Protip"));
	}

	[Fact]
	public void F1HidesTheGuiAndF3ShowsFps()
	{
		Play.Game();
		Play.Run("press F1");
		Play.Inventory.PickupCredits(5);
		Play.Run("seconds 0.5");
		// With the GUI hidden nothing at all is drawn, even the credit pickup.
		Assert.Empty(GUI.Drawn);
		Play.Run("press F1");
		Assert.NotNull(Play.Shown("RAM: 60 / 60"));
		Play.Run("press F3", "seconds 0.5");
		// Under the test host the FPS readout shows 50.00.
		Assert.NotNull(Play.Shown("FPS: 50.00"));
		Play.Run("press F3");
		Assert.Null(Play.Shown("FPS"));
	}
}
