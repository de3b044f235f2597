/*
 * Drives whole game runs to check combat. Each test calls Play.Game, places enemies, items or the
 * player, then feeds Play.Run step strings ("hold Fire1", "seconds 2", "goto x z" and the like).
 * It then asserts on health, RAM, XP, shields, clone counts and played sounds. The helpers build
 * tutorial-server enemies, deal damage by message, search the played clips and count transforms by
 * name. State is reached only through the game's singletons (Play, EnemySpawner, PrefabContainer,
 * SpawnManager, EnemyAffixManager), read afresh on each use.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	/// <summary>
	/// The getter reads Play.Inventory on every access, so it follows the inventory of whichever
	/// game Play.Game last started.
	/// </summary>
	static InventoryControl Inv { get { return Play.Inventory; } }
	/// <summary>
	/// Found by name on each use, so it only works in a game whose scene holds an object with
	/// exactly this name.
	/// </summary>
	static Transform Server { get { return GameObject.Find("Tutorial Server").transform; } }

	// An enemy (0 crawler, 1 aimbot) of the tutorial server at (x, z), after the player, placed as EnemySpawner does.
	static EnemyAI Enemy(int kind, float x, float z, int health, Color color)
	{
		GameObject go = (GameObject)Object.Instantiate(EnemySpawner.instance.Enemies[kind], new Vector3(x, 1, z), Quaternion.identity);
		// The parent setter keeps world position, so the enemy stays at (x, 1, z) under the
		// spawner.
		go.transform.parent = EnemySpawner.instance.transform;
		EnemyAI ai = go.GetComponent<EnemyAI>();
		// The tests give enemies red or cyan and then check how affixes treat enemies of the same
		// colour and of the other one.
		ai.SetupHostileEnemy(Server, Play.Player.transform, health, color);
		return ai;
	}

	static void Hurt(int damage)
	{
		// Damage goes to the player as a message carrying a DamagePacket with a null second
		// argument, the same shape the shield test passes to TakeDamage.
		Play.Player.SendMessage("TakeDamage", new DamagePacket(damage, null));
	}

	static bool Heard(string clip)
	{
		// Clip names are matched by prefix. The c && test drops null or destroyed entries through
		// UnityEngine.Object's bool conversion.
		return AudioSource.Played.Exists(c => c && c.name.StartsWith(clip));
	}

	static int Count(string name)
	{
		// Exact name match, so a clone's "(Clone)" suffix must be part of the name.
		return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name);
	}

	[Fact]
	public void ShotsFlyHitAndKillACrawlerForXp()
	{
		Play.Game();
		EnemyAI crawler = Enemy(0, 0, 6, 3, Color.red);
		// Three frames with Fire1 held give exactly one laser and already take some of the 60 RAM.
		Play.Run("hold Fire1", "frames 3");
		Assert.Equal(1, Count("Laser(Clone)"));
		Assert.True(Inv.GetRAM() < 60);
		Play.Run("seconds 1", "release Fire1", "seconds 2.5");
		// Assert.False on a component passes once it is destroyed, through UnityEngine.Object's
		// bool conversion. The crawler had 3 health, and the player ends with 3 XP.
		Assert.False(crawler);
		Assert.Equal(3, Inv.GetXP());
		Assert.Equal(0, Count("Laser(Clone)"));
		Assert.Equal(60, Inv.GetRAM());
	}

	[Fact]
	public void ShotgunFiresItsCountAndLasgunBurnsUntilReleased()
	{
		Play.Game();
		EnemyAI crawler = Enemy(0, 0, 5, 500, Color.red);
		// Disabling the EnemyAI stops its frame messages, so the 500-health crawler only serves as
		// a target.
		crawler.enabled = false;
		Shotgun shotgun = new Shotgun(RarityType.Common, new MissilePayload(RarityType.Common));
		Inv.Equipment[0] = shotgun;
		Play.Run("hold Fire1", "frames 2");
		// One trigger press spends the RAM cost once per projectile. For example, 5 projectiles at
		// 2 RAM each would take 60 down to 50.
		Assert.Equal(shotgun.getProjectileCount(), Count("Missile(Clone)"));
		Assert.Equal(60 - shotgun.getProjectileCount() * shotgun.getRamConsumed(), Inv.GetRAM());
		Play.Run("release Fire1", "seconds 1");
		Assert.True(crawler.GetCurrentHealth() < 500);

		Lasgun lasgun = new Lasgun(RarityType.Common);
		Inv.Equipment[0] = lasgun;
		int health = crawler.GetCurrentHealth();
		float ram = Inv.GetRAM();
		Play.Run("hold Fire1", "frames 1");
		Assert.Equal(1, Count("LasgunLaser(Clone)"));
		// The lasgun charges its cost once when the beam starts. Half a second of burning must
		// then take between 4 and 6 health.
		Assert.Equal(ram - lasgun.getRamConsumed(), Inv.GetRAM());
		Play.Run("seconds 0.5");
		Assert.InRange(health - crawler.GetCurrentHealth(), 4, 6);
		Play.Run("release Fire1", "frames 2");
		Assert.Equal(0, Count("LasgunLaser(Clone)"));
		health = crawler.GetCurrentHealth();
		Play.Run("seconds 0.5");
		// After release no beam is left and a further half second deals no damage.
		Assert.Equal(health, crawler.GetCurrentHealth());
	}

	[Fact]
	public void PierceAndRangeDecideWhatAShotHits()
	{
		Play.Game();
		EnemyAI near = Enemy(0, 0, 4, 9, Color.red), far = Enemy(0, 0, 8, 9, Color.red);
		near.enabled = far.enabled = false;
		Inv.Equipment[0].addAffix(Affix.Accuracy, 8); // no random spread: a shot a little high passes over both
		Play.Run("press Fire1", "seconds 0.5");
		Assert.True(near.GetCurrentHealth() < 9);
		Assert.Equal(9, far.GetCurrentHealth());

		// Certain pierce carries the shot through the near crawler at z 4. Range cut by 23 ends it
		// before the far one at z 8, with no laser left over. Adding 5 range back lets it reach
		// the far one.
		Inv.Equipment[0].addAffix(Affix.ChanceToPierce, 100);
		Inv.Equipment[0].addAffix(Affix.WeaponRange, -23);
		int health = near.GetCurrentHealth();
		Play.Run("press Fire1", "seconds 0.5");
		Assert.True(near.GetCurrentHealth() < health);
		Assert.Equal(9, far.GetCurrentHealth());
		Assert.Equal(0, Count("Laser(Clone)"));
		Inv.Equipment[0].addAffix(Affix.WeaponRange, 5);
		Play.Run("press Fire1", "seconds 0.5");
		Assert.True(far.GetCurrentHealth() < 9);
	}

	[Fact]
	public void MineArmsExplodesKnocksBackAndReturnsRam()
	{
		Play.Game();
		PlayerPrefsX.SetBool("God Mode", true);
		// Faster RAM return (200) is there so the spent RAM is back to 60 within the test's waits.
		Inv.AddTalent(Affix.FasterRAMReturn, 200);
		Mine mine = new Mine(RarityType.Common);
		Inv.Equipment[(int)EquipmentSlot.Button3] = mine;
		// Laying the mine costs its RAM at once, and the player then moves to z -8, away from it.
		Play.Run("press 3", "goto 0 -8");
		Transform laid = GameObject.Find("Mine(Clone)").transform;
		Assert.Equal(60 - mine.getRamConsumed(), Inv.GetRAM());
		EnemyAI crawler = Enemy(0, 0, 3, 100, Color.red);
		Play.Run("seconds 1.4");
		// Within 1.4 s the crawler placed at z 3 is past z -3, heading for the player, and the
		// mine is still there.
		Assert.True(crawler.transform.position.z < -3);
		Assert.True(laid);

		// armed now: the crawler comes back over it
		Vector3 at = laid.position;
		Play.Run("goto 0 8");
		float distance = 0;
		// Steps one frame at a time, at most 100 frames, until the mine is gone. The crawler's
		// distance to the mine is read before each step, so the last value comes from just before
		// the blast.
		for (int i = 0; i < 100 && laid; i++)
		{
			distance = Vector3.Distance(crawler.transform.position, at);
			Play.Run("frames 1");
		}
		Assert.False(laid);
		Assert.True(crawler.GetCurrentHealth() < 100);
		Play.Run("frames 10");
		// Ten frames later the crawler is more than 0.3 farther from the mine than it was just
		// before the blast.
		Assert.True(Vector3.Distance(crawler.transform.position, at) > distance + 0.3f);
		Play.Run("seconds 1.5");
		Assert.Equal(60, Inv.GetRAM());
		Inv.Equipment[(int)EquipmentSlot.Button3] = new SpiderMine();
		Play.Run("press 3");
		// Swapping in a SpiderMine and pressing 3 again lays one SpiderMine clone.
		Assert.Equal(1, Count("SpiderMine(Clone)"));
	}

	[Fact]
	public void SprintJumpHealAndMinionSpendRamThatComesBack()
	{
		Play.Game();
		Inv.AddTalent(Affix.FasterRAMReturn, 200);
		CharacterMotor motor = Play.Player.GetComponent<CharacterMotor>();
		Item sprint = Inv.Equipment[(int)EquipmentSlot.Shift];
		Play.Run("hold LeftShift", "frames 2");
		// Holding LeftShift raises maxForwardSpeed from 6 to 9 and charges the sprint item's RAM.
		// Release drops it back to 6.
		Assert.Equal(9, motor.movement.maxForwardSpeed);
		Assert.Equal(60 - sprint.getRamConsumed(), Inv.GetRAM());
		Play.Run("release LeftShift", "frames 1");
		Assert.Equal(6, motor.movement.maxForwardSpeed);

		Play.Run("press Space", "frames 5");
		Assert.True(Play.Player.transform.position.y > 1.3f);

		Heal heal = new Heal(RarityType.Common);
		Inv.Equipment[(int)EquipmentSlot.Button1] = heal;
		Hurt(30);
		Play.Run("seconds 1", "hold 1", "seconds 1.1");
		Assert.NotNull(Play.Player.GetComponentInChildren(typeof(HealObject)));
		// 30 damage takes the player from 100 to 70. Holding the heal for 1.1 s adds twice
		// getEffect, and the total stays after release even though the HealObject is gone.
		Assert.Equal(70 + 2 * heal.getEffect(), Inv.GetHealth());
		Play.Run("release 1", "seconds 1");
		Assert.Null(Play.Player.GetComponentInChildren(typeof(HealObject)));
		Assert.Equal(70 + 2 * heal.getEffect(), Inv.GetHealth());

		Minion minion = new Minion(RarityType.Common);
		Inv.Equipment[(int)EquipmentSlot.Button2] = minion;
		float ram = Inv.GetRAM();
		Play.Run("press 2");
		// The spawned minion is looked for under Temporary Objects. It must be friendly, have the
		// player as its originator and cost the minion's RAM.
		EnemyAI spider = GameObject.Find("Temporary Objects").GetComponentInChildren(typeof(EnemyAI)) as EnemyAI;
		Assert.True(spider.GetFriendly());
		Assert.Equal(Play.Player.transform, spider.GetOriginator());
		Assert.Equal(ram - minion.getRamConsumed(), Inv.GetRAM());
		spider.SendMessage("DieNoXP");
		Play.Run("seconds 3");
		Assert.Equal(60, Inv.GetRAM());
		// a minion drops no powerup when it dies
		for (int i = 0; i < 30; i++)
		{
			// Thirty minions are set up far off at (40, 40) and killed at once. None of them may
			// leave a HealthPowerup.
			EnemyAI ai = (EnemyAI)((GameObject)Object.Instantiate(PrefabContainer.instance.getSpiderEnemy(), new Vector3(40, 1, 40), Quaternion.identity)).GetComponent(typeof(EnemyAI));
			ai.SetupMinion(Play.Player.transform, 10, Color.cyan, 0, 40, 1);
			ai.SendMessage("DieNoXP");
		}
		Play.Run("seconds 3");
		Assert.Null(Object.FindObjectOfType(typeof(HealthPowerup)));

		// walking for 2 s, then sprinting
		Play.Run("goto 0 -20", "hold W", "seconds 2", "release W", "frames 1");
		// From z -20, two seconds at 6 per second move 12, ending near z -8. Sprinting at 9 moves
		// 18, ending near z -2.
		Assert.InRange(Play.Player.transform.position.z, -8.5f, -7.5f);
		Play.Run("goto 0 -20", "hold LeftShift", "hold W", "seconds 2", "release W", "release LeftShift", "frames 1");
		Assert.InRange(Play.Player.transform.position.z, -2.5f, -1.5f);
	}

	[Fact]
	public void CrawlerSensesChasesBitesAndWalksWithFootsteps()
	{
		Play.Game();
		AudioSource.Played.Clear();
		// Instantiated with no SetupHostileEnemy call, 6 in front of the player.
		GameObject crawler = (GameObject)Object.Instantiate(EnemySpawner.instance.Enemies[0], new Vector3(0, 1, 6), Quaternion.identity);
		Play.Run("seconds 1");
		Assert.True(crawler.transform.position.z < 5);
		Assert.True(Heard("Enemy Step"));
		Assert.True(Heard("Footstep"));
		Play.Run("seconds 1.5");
		// 88 is 12 under the 100 the player starts with in these runs. The bite also plays the
		// player-damaged clip.
		Assert.Equal(88, Inv.GetHealth());
		Assert.True(Heard("PlayerDamaged"));
	}

	[Fact]
	public void AimbotShootsThePlayerFromRange()
	{
		Play.Game();
		GameObject aimbot = (GameObject)Object.Instantiate(EnemySpawner.instance.Enemies[1], new Vector3(12, 1, 0), Quaternion.identity);
		Play.Run("seconds 1");
		Assert.Equal(1, Count("GreenLaser(Clone)"));
		Play.Run("seconds 0.5");
		Assert.Equal(88, Inv.GetHealth());
		// The third argument is decimal precision, so the aimbot must still be at x 12 to one
		// decimal place while it shoots.
		Assert.Equal(12, aimbot.transform.position.x, 1);
	}

	[Fact]
	public void ShieldsAbsorbDamageBeforeHealth()
	{
		Play.Game();
		EnemyAI crawler = Enemy(0, 0, 30, 50, Color.red);
		ShieldManager shield = crawler.GetComponent<ShieldManager>();
		shield.AddShield(10);
		crawler.TakeDamage(new DamagePacket(4, null));
		// The shield takes all of the first 4 damage, 10 to 6.
		Assert.Equal(6, shield.getCurrentShield());
		Assert.Equal(50, crawler.GetCurrentHealth());
		crawler.TakeDamage(new DamagePacket(15, null));
		Assert.Equal(0, shield.getCurrentShield());
		// The 15 damage uses up the 6 shield left, and the other 9 come off health, 50 to 41.
		// Within 2.5 s the shield regains 1.
		Assert.Equal(41, crawler.GetCurrentHealth());
		Play.Run("seconds 2.5");
		Assert.Equal(1, shield.getCurrentShield());
	}

	[Fact]
	public void BubbleShieldGuardsEnemiesOfItsColour()
	{
		Play.Game();
		EnemyAI bearer = Enemy(0, 20, 30, 40, Color.red), ally = Enemy(0, 22, 30, 40, Color.red), other = Enemy(0, 20, 32, 40, Color.cyan);
		EnemyAffixManager.instance.SetupAffix(EnemyAffixes.BubbleShield, bearer.gameObject);
		Play.Run("frames 3");
		// After three frames the bearer's red ally holds 40 shield and the cyan enemy none.
		Assert.Equal(40, ally.GetComponent<ShieldManager>().getCurrentShield());
		Assert.Equal(0, other.GetComponent<ShieldManager>().getCurrentShield());
		bearer.DieNoXP();
		// The bearer's death clears the ally's max shield at once, before any frame runs.
		Assert.Equal(0, ally.GetComponent<ShieldManager>().getMaxShield());
	}

	[Fact]
	public void MinelayerMinesSpareItsSideAndBlowUpThePlayer()
	{
		Play.Game();
		EnemyAI layer = Enemy(0, 10, 10, 40, Color.red);
		layer.enabled = false;
		EnemyAffixManager.instance.SetupAffix(EnemyAffixes.Minelayer, layer.gameObject);
		Play.Run("seconds 2.2");
		Assert.Equal(1, Count("Mine(Clone)"));
		EnemyAI friend = Enemy(0, 10, 10.5f, 40, Color.cyan);
		friend.enabled = false;
		Play.Run("frames 2");
		// A cyan enemy placed 0.5 from the layer leaves the mine in place.
		Assert.Equal(1, Count("Mine(Clone)"));
		Play.Run("goto 10 9");
		Play.Run("frames 2");
		Assert.Equal(0, Count("Mine(Clone)"));
		// The player at (10, 9) sets it off and drops to 60 health, while the cyan enemy keeps all
		// 40.
		Assert.Equal(60, Inv.GetHealth());
		Assert.Equal(40, friend.GetCurrentHealth());

		// shots on the affix's hit box wear it down, not its bearer
		Play.Run("goto 10 2", "aim 10 3.1 10", "hold Fire1", "seconds 3", "release Fire1");
		// Three seconds of fire at the affix's height destroy the Minelayer clone and leave the
		// bearer at 40.
		Assert.Equal(0, Count("Minelayer(Clone)"));
		Assert.Equal(40, layer.GetCurrentHealth());
	}

	[Fact]
	public void AcidSpitterLobsAPoolThatBurnsThePlayer()
	{
		Play.Game();
		EnemyAI spitter = Enemy(0, 8, 0, 40, Color.red);
		spitter.enabled = false;
		EnemyAffixManager.instance.SetupAffix(EnemyAffixes.AcidSpitter, spitter.gameObject);
		// Waits up to 50 frames for the spitter's first pool.
		for (int i = 0; i < 50 && !GameObject.Find("AcidPool(Clone)"); i++)
			Play.Run("frames 1");
		Assert.Equal(1, Count("AcidPool(Clone)"));
		// it lands up to 4 off the player on each axis, maybe out of reach: stand in it
		Vector3 pool = GameObject.Find("AcidPool(Clone)").transform.position;
		Assert.InRange(pool.x, -4, 4);
		Assert.InRange(pool.z, -4, 4);
		Play.Player.transform.position = new Vector3(pool.x, 1, pool.z);
		Play.Run("seconds 1.2");
		// Standing in the pool for 1.2 s takes 20 health.
		Assert.Equal(80, Inv.GetHealth());
	}

	[Fact]
	public void KilledEnemiesSometimesDropHealth()
	{
		Play.Game();
		for (int i = 0; i < 90; i++)
			Enemy(0, 3 * i, 40, 10, Color.red).DieNoXP();
		Play.Run("seconds 2.1");
		Assert.Empty(Object.FindObjectsOfType(typeof(EnemyAI)));
		// Ninety enemies die 3 apart along z 40. Since drops are chance-based, only a range of 1
		// to 15 health powerups is asserted.
		Assert.InRange(Count("Health Powerup(Clone)"), 1, 15);
	}

	[Fact]
	public void LootCubeAndHealthPowerupArePickedUpNearby()
	{
		Play.Game();
		GameObject health = SpawnManager.instance.Spawn(PrefabContainer.instance.getPowerup(1), new Vector3(0, 1, 6), 0, 0);
		health.SendMessage("SetHealth", 20);
		Play.Run("goto 0 4", "frames 2");
		// At full health the player 2 away does not take the 20-health powerup. After 30 damage it
		// is taken, giving 70 + 20 = 90.
		Assert.True(health);
		Hurt(30);
		Play.Run("frames 2");
		Assert.False(health);
		Assert.Equal(90, Inv.GetHealth());

		// a hacked store drops its own stock
		StoreBuilding store = (StoreBuilding)Object.FindObjectOfType(typeof(StoreBuilding));
		Item[] stock = store.getInventory().Where(i => i != null).ToArray();
		store.EndHack();
		Play.Run("frames 2");
		// Ending the hack drops one loot cube per non-null stock item.
		Assert.Equal(stock.Length, Count("Loot Cube(Clone)"));
		Play.Run("goto " + store.transform.position.x + " " + store.transform.position.z, "frames 2");
		Assert.Equal(0, Count("Loot Cube(Clone)"));
		// Both sides are ordered by hash code, so the check is that the same items arrived, in any
		// order.
		Assert.Equal(stock.OrderBy(i => i.GetHashCode()), Inv.MainInventory.Where(i => i != null).OrderBy(i => i.GetHashCode()));
		// Credits end at 5 plus one per stock item.
		Assert.Equal(5 + stock.Length, Inv.GetCredits());
	}

	[Fact]
	public void ClickingATileSwapsItWithItsSlotOneApart()
	{
		Play.Game();
		Transform tile = GameObject.Find("Tile").transform, slot = GameObject.Find("Tile Slot").transform;
		Play.Run("goto -5 3", "aim -5 0.05 5", "click 512 384");
		Assert.Equal(new Vector3(-6, 0.05f, 5), tile.position);
		// A click at screen centre while aiming at the tile swaps it with the slot one unit away:
		// tile to x -6, slot to x -5.
		Assert.Equal(new Vector3(-5, 0.05f, 5), slot.position);
		slot.position = new Vector3(-8, 0.05f, 5);
		Play.Run("goto -6 3", "aim -6 0.05 5", "click 512 384");
		// With the slot moved 2 away to x -8, a second click leaves the tile where it was.
		Assert.Equal(new Vector3(-6, 0.05f, 5), tile.position);
	}
}
