/*
 * Tests the inventory, talent and game-over screens through the drawn GUI. Slots turns the deck
 * window's 45-point buttons into "x y" centres that can be passed straight to the drag, click and
 * rclick commands. Plus finds a talent row by its label's y position. Each test opens a screen
 * with a key, acts through clicks, then checks both the drawn labels and the inventory arrays.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	// Centres ("x y") of the 45-point item slots drawn inside the window whose title holds the text, in drawing order.
	public static List<string> Slots(string window)
	{
		// The window is found by a substring of its title; a button belongs to it when its centre
		// lies inside the window's rect.
		Rect w = GUI.Drawn.Find(e => e.Kind == "Window" && e.Text.Contains(window)).Rect;
		return GUI.Drawn.Where(e => e.Kind == "Button" && e.Rect.width == 45 && w.Contains(e.Rect.center))
			.Select(e => (int)e.Rect.center.x + " " + (int)e.Rect.center.y).ToList();
	}

	static bool Label(string text)
	{
		return GUI.Drawn.Exists(e => e.Kind == "Label" && e.Text == text);
	}

	[Fact]
	public void InventoryScreenEquipsByDragSwapsAndUnequipsByRightClick()
	{
		Play.Game();
		InventoryControl inv = Play.Inventory;
		Item cannon = inv.Equipment[0];
		Item gun = ItemGenerator.CreateItem(false, true, false, false, false, RarityType.Rare);
		gun.addAffix(Affix.CritChance, 7);
		inv.PickupItem(gun);
		Play.Run("press I");
		Assert.Equal(GameState.Inventory, GameStateMachine.instance.getstate());
		Assert.True(Label("CritChance: 0"));
		Assert.False(Label("LootFind: 0"));
		Rect stats = GUI.Drawn.Find(e => e.Text == "CritChance: 0").Rect;
		// Scrolling the wheel over the stats list moves it on to later stats such as LootFind.
		Play.Run("wheel " + stats.x + " " + stats.y + " 100");
		Assert.True(Label("LootFind: 0"));
		Assert.False(Label("WeaponDamageFlat: 0"));
		List<string> slots = Slots("Deck");
		// The 9 equipment slots come first in drawing order, then the 45 inventory slots, so
		// inventory slot i is slots[9 + i].
		Assert.Equal(9 + 45, slots.Count);

		// Inventory slot 0 onto the left click slot: the cannon there comes back to slot 0.
		Play.Run("drag " + slots[9] + " " + slots[0], "frames 2");
		Assert.Same(gun, inv.Equipment[0]);
		Assert.Same(cannon, inv.MainInventory[0]);
		Assert.True(Label("CritChance: " + gun.getAffix(Affix.CritChance)));
		Assert.True(Label("Left Click DPS: " + gun.getDPSFinal()));
		Assert.Contains(GUI.Drawn, e => e.Kind == "Box" && e.Text == gun.ToolTip());

		// Right clicking unequips into the first free inventory slot, index 1, because the cannon
		// took index 0.
		Play.Run("rclick " + slots[0]);
		Assert.Null(inv.Equipment[0]);
		Assert.Same(gun, inv.MainInventory[1]);
		Assert.True(Label("Equip an Item to Left Click to see stats here!"));

		// Deck onto deck swaps too.
		Item icebreaker = inv.Equipment[1], sprint = inv.Equipment[7];
		// Dragging between deck slots swaps the two items.
		Play.Run("drag " + slots[1] + " " + slots[7]);
		Assert.Same(icebreaker, inv.Equipment[7]);
		Assert.Same(sprint, inv.Equipment[1]);

		Play.Click("View Talents");
		Assert.Equal(GameState.Leveling, GameStateMachine.instance.getstate());
		Play.Run("press I", "frames 1");
		Assert.Equal(GameState.Inventory, GameStateMachine.instance.getstate());
		Play.Choose("Return");
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());
		Assert.False(Play.Logged("Exception"));
	}

	[Fact]
	public void UnequippingIsRefusedWhileTheItemsHealthWouldKillThePlayer()
	{
		Play.Game();
		InventoryControl inv = Play.Inventory;
		Mod heart = new Mod(RarityType.Rare);
		heart.addAffix(Affix.MaxHealth, 50);
		inv.PickupItem(heart);
		Play.Run("press I");
		List<string> slots = Slots("Deck");
		Play.Run("drag " + slots[9] + " " + slots[2]);
		Assert.Same(heart, inv.Equipment[2]);
		// The mod's 50 MaxHealth lifts the maximum from 100 to 150.
		Assert.Equal(150, inv.GetMaxHealth());

		// At 50 health, removing the mod's 50 would leave 0, so both the right click and the drag
		// are refused.
		inv.TakeDamage(new DamagePacket(100, null));
		Play.Run("rclick " + slots[2], "drag " + slots[2] + " " + slots[9]);
		Assert.Same(heart, inv.Equipment[2]);
		Assert.Null(inv.MainInventory[0]);

		// Negative damage heals 1 point to 51, so unequipping now leaves 1 health.
		inv.TakeDamage(new DamagePacket(-1, null));
		Play.Run("rclick " + slots[2]);
		Assert.Null(inv.Equipment[2]);
		Assert.Same(heart, inv.MainInventory[0]);
		Assert.Equal(1, inv.GetHealth());
	}

	[Fact]
	public void DeleteModeDeletesClickedItemsAndSortPutsRarerThenDearerFirst()
	{
		Play.Game();
		InventoryControl inv = Play.Inventory;
		Item common = new Mod(RarityType.Common), junk = new Mod(RarityType.Set), cheapRare = new Mod(RarityType.Rare),
			unique = new Mod(RarityType.Unique), dearRare = new Mod(RarityType.Rare);
		common.setValue(1000);
		cheapRare.setValue(10);
		unique.setValue(1);
		dearRare.setValue(500);
		foreach (Item item in new[] { common, junk, cheapRare, unique, dearRare })
			inv.PickupItem(item);
		Play.Run("press I");
		List<string> slots = Slots("Deck");

		Play.Choose("Delete Items");
		// In delete mode, clicking inventory slot 1 deletes junk. After leaving the mode, clicking
		// slot 2 deletes nothing.
		Play.Run("click " + slots[9 + 1]);
		Play.Choose("Deleting! Click to return");
		Play.Run("click " + slots[9 + 2]);
		Assert.Equal(new[] { common, null, cheapRare, unique, dearRare }, inv.MainInventory.Take(5));

		Play.Choose("Sort Inventory");
		// Rarity sorts before value: the Unique worth 1 leads, the Rare worth 500 beats the Rare
		// worth 10, the Common worth 1000 comes last and the empty slot goes to the end.
		Assert.Equal(new[] { unique, dearRare, cheapRare, common, null }, inv.MainInventory.Take(5));
	}

	[Fact]
	public void LevelUpGivesATalentPointThatTheTalentsScreenSpendsForGood()
	{
		Play.Game();
		InventoryControl inv = Play.Inventory;
		inv.TakeDamage(new DamagePacket(30, null));
		// The level-up goes through SendMessage; after it health is back to the full 105 despite
		// the 30 damage.
		Play.Player.SendMessage("AddXP", 60);
		Play.Run("frames 1");
		Assert.NotNull(Play.Shown("LEVEL UP!"));
		Assert.NotNull(Play.Player.transform.Find("LevelUpParticle(Clone)"));
		Play.Run("seconds 2");
		Assert.Equal(2, inv.GetLevel());
		Assert.Equal(1, inv.GetTalentPoints());
		Assert.Equal(105, inv.GetMaxHealth());
		Assert.Equal(105, inv.GetHealth());
		Assert.Equal(10, inv.GetXP());
		foreach (string text in new[] { "Level up!", "+1 Talent Point!", "+5 Health!", "Press T to spend your talent points", "Level: 2" })
			Assert.NotNull(Play.Shown(text));

		// + then leaving without confirming spends nothing.
		Play.Run("press T");
		Assert.True(Label("Talent points to spend: 1"));
		// + takes a point from the pending pool; leaving with T instead of confirming throws it
		// away.
		Plus("15 Maximum Health", " + ");
		Assert.True(Label("Talent points to spend: 0"));
		Play.Run("press T");
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());
		Assert.Equal(0f, inv.GetTalent(Affix.MaxHealth));

		// The HUD's Level Up! button opens the screen again; a second + has no point to spend, - gives it back.
		Rect box = Play.Shown("Level Up!").Rect;
		// The HUD's Level Up! button sits 35 points below the top of that text's rect.
		Play.Run("click " + (int)box.center.x + " " + (int)(box.y + 35), "frames 1");
		Assert.Equal(GameState.Leveling, GameStateMachine.instance.getstate());
		Plus("5 Hack Range", " + ");
		Plus("15 Maximum Health", " + ");
		Plus("5 Hack Range", " - ");
		Assert.True(Label("Talent points to spend: 1"));
		Plus("15 Maximum Health", " + ");
		Assert.True(Label("Talent points to spend: 0"));
		Play.Choose("Confirm Talents & Return");
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());
		Assert.Equal(0, inv.GetTalentPoints());
		Assert.Equal(15f, inv.GetTalent(Affix.MaxHealth));
		Assert.Equal(0f, inv.GetTalent(Affix.HackRange));
		Assert.Equal(120, inv.GetMaxHealth());

		Play.Run("press T");
		Assert.True(Label("MaxHealth: 15"));
		Assert.True(Label("Points spent: 1"));
		Assert.Null(Play.Shown("Level Up!"));
	}

	// Clicks the button with that text in the talent's row.
	static void Plus(string talent, string button)
	{
		// The row is found by the label's y position; the button must share that exact y.
		float y = GUI.Drawn.Find(e => e.Text == talent).Rect.y;
		Rect r = GUI.Drawn.Find(e => e.Kind == "Button" && e.Text == button && e.Rect.y == y).Rect;
		Play.Run("click " + (int)r.center.x + " " + (int)r.center.y, "frames 1");
	}

	[Fact]
	public void GameOverContinueCostsAQuarterOfTheBitcredsAndEachButtonAsksFirst()
	{
		Play.Game();
		InventoryControl inv = Play.Inventory;
		// The player dies with 100 credits, so a quarter, 25, is lost, leaving 75.
		inv.AddCredits(95);
		Play.Run("goto 40 40");
		inv.TakeDamage(new DamagePacket(100, null));
		Play.Run("frames 1");
		Assert.Equal(GameState.GameOver, GameStateMachine.instance.getstate());
		Assert.Equal(75, inv.GetCredits());
		// The two messages may be separate elements, so their texts are joined before the check.
		Assert.Contains("You lost 25 bitcreds.", Play.Shown("You have died.").Text + Play.Shown("You lost").Text);
		// A normal game over offers no New Game.
		Assert.Null(Play.Shown("New Game"));

		Play.Choose("Main Menu");
		Assert.NotNull(Play.Shown("Return to Main Menu?"));
		Play.Choose("No");
		Play.Choose("Quit");
		Assert.NotNull(Play.Shown("Quit Game?"));
		Play.Choose("No");
		Assert.False(Host.QuitRequested);
		Play.Choose("Continue");
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());
		// Continue restores full health at x 1, z 1.
		Assert.Equal(new Vector2(1, 1), new Vector2(Play.Player.transform.position.x, Play.Player.transform.position.z));
		Assert.Equal(100, inv.GetHealth());

		inv.Die();
		Play.Run("frames 1");
		// The second death takes 75 / 4 = 18.75, rounded down to 18, leaving 57.
		Assert.Equal(57, inv.GetCredits());
		Play.Choose("Main Menu");
		Play.Choose("Yes");
		Assert.True(Play.Logged("LoadLevel: MainMenu"));
	}

	[Fact]
	public void HardcoreGameOverOffersOnlyANewGameAndQuitEndsTheProgram()
	{
		Play.Game();
		// The Hardcore pref is set mid-game and applies to the next game over, which offers New
		// Game instead of Continue.
		PlayerPrefsX.SetBool("Hardcore", true);
		Play.Inventory.Die();
		Play.Run("frames 1");
		Play.Choose("New Game");
		Play.Run("seconds 1");
		Assert.True(Play.Logged("LoadLevel: main"));
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());

		Play.Inventory.Die();
		Play.Run("frames 1");
		Play.Choose("Quit");
		Play.Choose("Yes");
		// Confirming Quit only sets Host.QuitRequested.
		Assert.True(Host.QuitRequested);
	}
}
