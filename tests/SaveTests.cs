/*
 * Tests saving and loading. NextRun imitates a later launch of the program on the same prefs file,
 * so only what was written to that file survives. Describe flattens the player's level, XP,
 * talents, credits, health and every slot into one string, so one equality check compares the
 * whole player before and after.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
	static string Describe(Item item)
	{
		// Empty slots print "-" so the positions of the later items still line up.
		if (item == null)
			return "-";
		// Affixes are sorted so the string does not depend on the dictionary's order.
		var affixes = item.getAffixes().Keys.Cast<Affix>().OrderBy(a => a).Select(a => a + "=" + item.getAffix(a));
		return item.GetType().Name + " " + item.getName() + " " + item.getRarity() + " " + item.getValue() + " " + string.Join(",", affixes);
	}

	static string Describe(InventoryControl p)
	{
		return p.GetLevel() + " " + p.GetXP() + "/" + p.GetNextLevelXP() + " " + p.GetTalentPoints() + " " + p.GetTalent(Affix.RAM) + " " + p.GetTalent(Affix.CritChance)
			+ " " + p.GetCredits() + " " + p.GetMaxHealth() + " | " + string.Join(" | ", p.Equipment.Concat(p.MainInventory).Select(Describe));
	}

	// A later run of the program on the same prefs file, at the main menu.
	static void NextRun(string prefs)
	{
		Host.Reset();
		Scenes.Install(prefs);
		Host.Load("MainMenu");
		Play.Run("frames 2");
	}

	[Fact]
	public void SaveAndQuitThenLoadGameRestoresThePlayer()
	{
		// Only the file name is kept; deleting it means the first run finds no prefs at all.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Play.Start();
		NextRun(prefs);
		Play.Choose("Load Game");
		Assert.NotNull(Play.Shown("No Save Games Detected"));
		Play.Choose("Return", "New Game");
		Play.Run("seconds 1");

		InventoryControl player = Play.Inventory;
		// 60 XP reaches level 2, which grants a talent point; one point is then taken back.
		player.AddXP(60);
		player.SetTalentPoints(player.GetTalentPoints() - 1);
		player.AddTalent(Affix.RAM, 5);
		player.AddTalent(Affix.CritChance, 2);
		player.AddCredits(120);
		for (int i = 0; i < 6; i++)
			player.AddItem(ItemGenerator.CreateItem(RarityType.Rare));
		player.Equipment[2] = ItemGenerator.CreateItem(RarityType.Unique);
		player.Equipment[(int)EquipmentSlot.Button2] = new Mine(RarityType.Common);
		string saved = Describe(player);
		Play.Run("press Escape");
		Play.Choose("Save & Quit", "Yes");
		Assert.True(Play.Logged("LoadLevel: MainMenu"));

		NextRun(prefs);
		// The first Load Game opens the load screen; the second loads the save.
		Play.Choose("Load Game", "Load Game");
		Play.Run("seconds 1");
		Assert.True(Play.Logged("LoadLevel: main"));
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());
		Assert.Equal(saved, Describe(Play.Inventory));
		Assert.Equal(2, Play.Inventory.GetLevel());
		// Loading puts the player at x 1, z 1, the same place Continue uses after death.
		Assert.Equal(new Vector2(1, 1), new Vector2(Play.Player.transform.position.x, Play.Player.transform.position.z));

		// the restored ware works: the weapon fires, the mine is laid and the tooltips read the player's stats
		Play.Run("aim 0 1 -50", "hold Fire1", "frames 3", "release Fire1", "press 2");
		Assert.NotNull(GameObject.Find("Temporary Objects").GetComponentInChildren(typeof(Projectile)));
		Assert.NotNull(GameObject.Find("Mine(Clone)"));
		foreach (Item item in Play.Inventory.Equipment.Concat(Play.Inventory.MainInventory).Where(i => i is Weapon))
			Assert.Contains("DPS", item.ToolTip());
		Assert.False(Play.Logged("Exception"));
		File.Delete(prefs);
	}

	[Fact]
	public void PlayerPrefsXKeepsBoolsVectorsAndArraysBetweenRuns()
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Play.Start();
		NextRun(prefs);
		PlayerPrefsX.SetBool("Flag", true);
		PlayerPrefsX.SetBool("Off", false);
		Assert.True(PlayerPrefsX.SetVector3("Spot", new Vector3(1.5f, -2, 0.25f)));
		Assert.True(PlayerPrefsX.SetIntArray("Ints", new[] { 3, -1, 40 }));
		Assert.True(PlayerPrefsX.SetStringArray("Names", new[] { "a b", "c" }));
		// Storing an empty array returns false and stores nothing, so reading "Empty" later gives
		// the default 7 repeated to length 2.
		Assert.False(PlayerPrefsX.SetIntArray("Empty", new int[0]));

		NextRun(prefs);
		Assert.True(PlayerPrefsX.GetBool("Flag", false));
		Assert.False(PlayerPrefsX.GetBool("Off", true));
		// A missing key returns the given default; a missing vector reads as zero.
		Assert.True(PlayerPrefsX.GetBool("Missing", true));
		Assert.Equal(new Vector3(1.5f, -2, 0.25f), PlayerPrefsX.GetVector3("Spot"));
		Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("Missing"));
		Assert.Equal(new[] { 3, -1, 40 }, PlayerPrefsX.GetIntArray("Ints", 7, 2));
		Assert.Equal(new[] { 7, 7 }, PlayerPrefsX.GetIntArray("Empty", 7, 2));
		Assert.Equal(new[] { "a b", "c" }, PlayerPrefsX.GetStringArray("Names"));
		Assert.Equal(new[] { "-", "-" }, PlayerPrefsX.GetStringArray("Missing", "-", 2));
		File.Delete(prefs);
	}
}
