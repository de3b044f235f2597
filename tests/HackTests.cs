/*
 * Tests hacking in the game scene. Each test starts from Play.Game and drives the player with
 * Play.Run commands such as goto, aim, rclick, frames and seconds. The getters at the top look up
 * the inventory, the tutorial server and the link again on every read. Hack state is judged
 * through InventoryControl.IsHacking and the presence of a LinkController, and results through
 * scene object counts and what the HUD draws. The tests cover XP, loot, enemy waves, hack range
 * and speed, the winning building, info terminals and lot layout.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HackTests
{
	static InventoryControl Inv { get { return Play.Inventory; } }
	static BuildingManager Tutorial { get { return GameObject.Find("Tutorial Server").GetComponent<BuildingManager>(); } }
	/// <summary>
	/// Found again on each read, so it reads null once no LinkController is left in the scene; the
	/// tests use that to tell that a hack has ended.
	/// </summary>
	static LinkController Link { get { return (LinkController)Object.FindObjectOfType(typeof(LinkController)); } }

	static int Count(string name)
	{
		// Counts every object with this exact name, one Transform per GameObject; instantiated
		// prefabs carry Unity's "(Clone)" suffix, which is why callers pass it.
		return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name);
	}

	// Right clicks the tutorial server from (0, z).
	static void HackTutorial(float z)
	{
		Play.Run("goto 0 " + z, "aim 0 2 15", "rclick 512 384");
	}

	[Fact]
	public void HackingTheTutorialServerGivesXpLootAndTheNextStep()
	{
		Play.Game();
		HackTutorial(8);
		Assert.True(Inv.IsHacking);
		// With the default loot level of 1 and no HackSpeed affix, the hack lasts 1 second;
		// compare the 30 / 1.5² case further down.
		Assert.Equal(1, Link.GetHackLength());
		// RAM drops from the full 60 by what the equipped icebreaker consumes while the hack runs.
		Assert.Equal(60 - Inv.GetIcebreaker().getRamConsumed(), Inv.GetRAM());
		// Spawn points are created under the server as soon as the hack starts.
		Assert.True(Tutorial.GetComponentsInChildren(typeof(Transform)).Count(t => t.name == "SpawnPoint(Clone)") > 0);
		// The countdown text only appears once a frame has been drawn.
		Play.Run("frames 1");
		Assert.NotNull(Play.Shown("Hack Time Remaining"));
		Play.Run("seconds 1");
		Assert.False(Inv.IsHacking);
		Assert.Null(Link);
		// The HUD tests show level 1 needs 50 XP, so ending on level 2 with 0 XP means this hack
		// gave exactly 50.
		Assert.Equal(2, Inv.GetLevel());
		Assert.Equal(0, Inv.GetXP());
		Assert.Equal(1, Count("Loot Cube(Clone)"));
		Assert.Equal(0, Count("SpawnPoint(Clone)"));
		// The hacked server's colliders are all disabled, which is why the right click at the end
		// starts no new hack.
		Assert.All(Tutorial.GetComponentsInChildren(typeof(Collider)), c => Assert.False(((Collider)c).enabled));
		Assert.NotNull(Play.Shown("Try pressing T to open your talents"));
		HackTutorial(8);
		Assert.False(Inv.IsHacking);
	}

	[Fact]
	public void WavesComeKillsShortenTheHackAndLeavingRangeCancels()
	{
		Play.Game();
		PlayerPrefsX.SetBool("God Mode", true);
		// Sets the server's loot level to 20, which the next assertion shows becoming a 20 second
		// hack.
		Tutorial.getLootLevel(20);
		HackTutorial(8);
		Assert.Equal(20, Link.GetHackLength());
		// Four seconds in, a wave has spawned under the EnemySpawner.
		Play.Run("seconds 4");
		// Sorted by max health, so wave[0] is the enemy with the least.
		EnemyAI[] wave = EnemySpawner.instance.GetComponentsInChildren(typeof(EnemyAI)).Cast<EnemyAI>().OrderBy(e => e.GetMaxHealth()).ToArray();
		Assert.NotEmpty(wave);
		Assert.All(wave, e => Assert.Equal(Tutorial.transform, e.GetOriginator()));
		float left = Link.GetTimeRemaining();
		wave[0].TakeDamage(new DamagePacket(10000, Play.Player.transform));
		// Each kill takes exactly one second off the remaining hack time (to 3 decimals).
		Assert.Equal(left - 1, Link.GetTimeRemaining(), 3);
		Play.Run("frames 1");
		Assert.NotNull(Play.Shown("Gained " + wave[0].GetMaxHealth() + " XP!"));

		// (5, 5) is still within range so the hack goes on; (0, -20) is out of range and cancels
		// it within a frame.
		Play.Run("goto 5 5", "frames 1");
		Assert.True(Inv.IsHacking);
		Play.Run("goto 0 -20", "frames 1");
		Assert.False(Inv.IsHacking);
		Assert.Null(Link);
		// After about two seconds the cancelled hack's enemies and spawn points are gone and the
		// colliders are back on, so the server can be hacked again.
		Play.Run("seconds 2.1");
		Assert.Empty(EnemySpawner.instance.GetComponentsInChildren(typeof(EnemyAI)));
		Assert.Equal(0, Count("SpawnPoint(Clone)"));
		Assert.All(Tutorial.GetComponentsInChildren(typeof(Collider)), c => Assert.True(((Collider)c).enabled));
	}

	[Fact]
	public void HackLengthComesFromLootLevelAndSpeedWithinRange()
	{
		Play.Game();
		Icebreaker breaker = new Icebreaker(RarityType.Rare);
		breaker.addAffix(Affix.HackSpeed, 50);
		Inv.Equipment[1] = breaker;
		Tutorial.getLootLevel(30);
		// Range is checked against z 13.5. Standing 1 m beyond the icebreaker's range starts no
		// hack; after the HackRange affix, standing 1 m inside it does.
		HackTutorial(13.5f - breaker.getRange() - 1);
		Assert.False(Inv.IsHacking);
		breaker.addAffix(Affix.HackRange, 2);
		Play.Run("seconds 1");
		HackTutorial(13.5f - breaker.getRange() + 1);
		Assert.True(Inv.IsHacking);
		// HackSpeed 50 divides the loot level by 1.5 twice: 30 / 2.25 ≈ 13.333.
		Assert.Equal(30 / (1.5f * 1.5f), Link.GetHackLength(), 3);
	}

	[Fact]
	public void LootCountFollowsLootLevel()
	{
		Play.Game();
		// The exact type match leaves out subclasses such as EndBuildingManager.
		BuildingManager[] buildings = GameObject.Find("Buildings").GetComponentsInChildren(typeof(BuildingManager)).Cast<BuildingManager>().Where(b => b.GetType() == typeof(BuildingManager)).ToArray();
		buildings[0].getLootLevel(400);
		// EndHack is called with no hack running and still drops loot: loot level 400 gives 10 to
		// 19 cubes.
		buildings[0].EndHack();
		Assert.InRange(Count("Loot Cube(Clone)"), 10, 19);
	}

	[Fact]
	public void HackingFinalityIncWinsTheGameAndSaves()
	{
		Play.Game();
		BuildingManager end = (BuildingManager)Object.FindObjectOfType(typeof(EndBuildingManager));
		Assert.Equal("Finality, Incorporated", end.getName());
		end.getLootLevel(1);
		// Merges the bounds of every collider on the building into one box; Bounds is a struct, so
		// the lambda changes and returns its own copy.
		Bounds box = end.GetComponentsInChildren(typeof(Collider)).Cast<Collider>().Select(c => c.bounds).Aggregate((a, b) => { a.Encapsulate(b); return a; });
		Vector3 at = box.center;
		// Stands 5 m in front of the box's near z face and aims at its centre. At loot level 1 the
		// hack finishes within the 1.5 seconds.
		Play.Run("goto " + at.x + " " + (box.min.z - 5), "aim " + at.x + " 2 " + at.z, "rclick 512 384", "seconds 1.5");
		Assert.Equal(GameState.GameWon, GameStateMachine.instance.getstate());
		Assert.NotNull(Play.Shown("A Winner is You!"));
		// Winning writes the save under the PlayerData key.
		Assert.True(PlayerPrefs.HasKey("PlayerData"));
	}

	[Fact]
	public void ClickingAnInfoTerminalTellsItsStory()
	{
		Play.Game();
		InfoTerminalManager terminal = (InfoTerminalManager)Object.FindObjectOfType(typeof(InfoTerminalManager));
		// The flattened direction from the building's centre to the terminal puts the player 3 m
		// out on the terminal's open side.
		Vector3 at = terminal.transform.position, outward = at - terminal.getParentBuilding().transform.position;
		outward.y = 0;
		Vector3 stand = at + outward.normalized * 3;
		Play.Run("goto " + stand.x + " " + stand.z, "aim " + at.x + " 1 " + at.z, "click 512 384");
		Assert.Equal(GameState.Info, GameStateMachine.instance.getstate());
		Assert.Contains(terminal.getParentBuilding().getName() + " specializes in ", terminal.getText());
		Play.Run("frames 1");
		Assert.NotNull(Play.Shown(terminal.getText()));
		Play.Click("Return");
		Assert.Equal(GameState.Running, GameStateMachine.instance.getstate());
	}

	[Fact]
	public void LotMakerSplitsATerrainIntoLotsAlongRoads()
	{
		Play.Game();
		Terrain terrain = GameObject.Find("Terrain").GetComponent<Terrain>();
		Rect[] lots = new GameObject("Lots").AddComponent<LotMaker>().CreateLotsOnTerrain(terrain).Cast<Rect>().ToArray();
		Assert.True(lots.Length > 4);
		Assert.All(lots, l => Assert.True(l.xMin >= -128 && l.yMin >= -128 && l.xMax <= 128 && l.yMax <= 128 && l.width >= 5 && l.height >= 5));
		// any two lots lie a road (10 m) apart along x or z
		for (int i = 0; i < lots.Length; i++)
			for (int j = i + 1; j < lots.Length; j++)
			{
				Rect a = lots[i], b = lots[j];
				Assert.True(b.xMin >= a.xMax + 10 || a.xMin >= b.xMax + 10 || b.yMin >= a.yMax + 10 || a.yMin >= b.yMax + 10);
			}
		// Lots cover less than 80% of the 256 × 256 terrain, i.e. under 52428.8 square metres.
		Assert.True(lots.Sum(l => l.width * l.height) < 0.8f * 256 * 256);
	}
}
