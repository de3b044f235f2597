// The example's scenes: Black Ice's MainMenu and main scenes and their prefabs, built in code with the
// objects, names, tags, components and inspector values the game's scripts look up. Art is blank placeholders.
using System;
using UnityEngine;

/// <summary>
/// Builds each scene by making objects with new GameObject and setting their components and
/// inspector fields by hand. Templates, such as the Heal object that Heal.TryAbility instantiates,
/// go through Prefab; the other objects stay in the scene.
/// </summary>
public static class Scenes
{
	// One-call setup: Application.LoadLevel builds through Build, PlayerPrefs live in prefsFile (null: memory only).
	public static void Install(string prefsFile = null)
	{
		// Program calls Install before Host.Load("MainMenu"), so even the first scene is made by
		// Build.
		Host.LoadScene = Build;
		PlayerPrefs.FilePath = prefsFile;
	}

	/// <summary>
	/// Names must match exactly, so "MainMenu" and "main" are the only scenes; any other name,
	/// including a different case, throws.
	/// </summary>
	public static void Build(string name)
	{
		if (name == "MainMenu") MainMenu();
		else if (name == "main") Game();
		else throw new ArgumentException("No scene named " + name);
	}

	/// <summary>
	/// In the menu scene, one Menu object carries the state machine and all four menu GUIs, beside
	/// the save manager, music player and camera.
	/// </summary>
	static void MainMenu()
	{
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<MainMenuGameStateMachine>();
		menu.AddComponent<MainMenuGUI>().MenuSound = Clip("MenuSound");
		menu.AddComponent<OptionsGUI>();
		menu.AddComponent<ReadmeGUI>();
		menu.AddComponent<AboutGUI>();
		new GameObject("PlayerSaveManager").AddComponent<PlayerSaveManager>();
		GameObject music = new GameObject("MusicPlayer");
		music.AddComponent<AudioSource>();
		// The music clips go in this order, with the menu music first and the hack music last.
		music.AddComponent<MusicPlayer>().Music = new[] { Clip("Menu Music"), Clip("Game Music 1"), Clip("Game Music 2"), Clip("Game Music 3"), Clip("Hack Music") };
		// This Player object has only an AudioSource, but Commands finds it by name, so goto, aim
		// and world run in the menu too.
		new GameObject("Player").AddComponent<AudioSource>();
		// There is no parent, so (0, 1, -10) is a world position: one metre up and ten metres
		// behind the origin.
		GameObject cam = Obj("Main Camera", null, 0, 1, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraOptions>();
		cam.AddComponent<SoundManager>();
	}

	/// <summary>
	/// The game scene is built where one object feeds another: the death particle comes before the
	/// enemies, and the shared building templates come before the buildings that use them.
	/// </summary>
	static void Game()
	{
		GameObject gameState = new GameObject("GameState");
		GameStateMachine gsm = gameState.AddComponent<GameStateMachine>();
		// These two empty roots are among the categories Commands.World looks under, so things
		// parented to them are listed by it.
		new GameObject("Temporary Objects");
		new GameObject("Buildings");

		// The player starts at (0, 1, 0), over the middle of the terrain made below.
		GameObject player = Obj("Player", null, 0, 1, 0);
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		CharacterMotor motor = player.AddComponent<CharacterMotor>();
		// One chained assignment gives forward, sideways and backward movement the same top speed
		// of 6.
		motor.movement.maxForwardSpeed = motor.movement.maxSidewaysSpeed = motor.movement.maxBackwardsSpeed = 6;
		player.AddComponent<AudioSource>();
		player.AddComponent<InventoryControl>();
		player.AddComponent<AbilitiesManager>();
		player.AddComponent<PlayerInputControl>();
		player.AddComponent<MouseOptions>();
		// Looking is split between two scripts: the player's MouseLook turns on mouse X and the
		// camera's turns on mouse Y, and GameStateMachine keeps both. Commands.Aim turns these
		// same two transforms.
		gsm.MouseLookScriptX = player.AddComponent<MouseLook>();
		gsm.MouseLookScriptX.axes = MouseLook.RotationAxes.MouseX;
		player.AddComponent<FootstepHandler>().FootStepSounds = new[] { Clip("Footstep 1"), Clip("Footstep 2") };
		Animation walk = player.AddComponent<Animation>();
		Walking(walk, "walk");
		// Walking has just added the only clip, so clips[0] is "walk", and it becomes the default
		// clip.
		walk.clip = walk.clips[0];
		// The offset is local to the player, so with the player at y 1 the camera sits at world
		// height 1.9.
		GameObject cam = Obj("Main Camera", player, 0, 0.9f, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		gsm.MouseLookScriptY = cam.AddComponent<MouseLook>();
		gsm.MouseLookScriptY.axes = MouseLook.RotationAxes.MouseY;
		cam.AddComponent<CameraOptions>();
		cam.AddComponent<SoundManager>();
		// The weapon slot sits 0.3 right, 0.3 down and 0.3 ahead of the camera, and it turns with
		// the view.
		Obj("WeaponSlot", cam, 0.3f, -0.3f, 0.3f);
		GameObject stars = Obj("StarField", cam, 0, 0, 0);
		stars.AddComponent<ParticleSystem>();
		stars.AddComponent<MeshRenderer>();
		stars.AddComponent<StarField>();

		PrefabContainer prefabs = new GameObject("PrefabContainer").AddComponent<PrefabContainer>();
		prefabs.Payloads = new[] { Payload("Laser"), Payload("LasgunLaser"), Payload("Missile"), Payload("PlasmaBall"), Payload("GreenLaser") };
		prefabs.Powerups = new[] { Powerup<LootCubeManager>("Loot Cube"), Powerup<HealthPowerup>("Health Powerup") };
		GameObject link = Prefab("HackLink");
		link.AddComponent<LinkController>();
		prefabs.HackLink = link.transform;
		prefabs.EndGameExplosionEffect = Prefab("EndGameExplosion");
		GameObject floating = Prefab("FloatingText");
		floating.AddComponent<GUIText>();
		floating.AddComponent<FloatingText>();
		prefabs.FloatingText = floating;
		prefabs.LevelUpParticle = Prefab("LevelUpParticle");
		GameObject deathParticle = Prefab("DeathParticle");
		// The crawler is built once and used twice: as PrefabContainer's SpiderEnemy and as the
		// first of the spawner's enemies.
		GameObject crawler = Crawler(deathParticle);
		prefabs.SpiderEnemy = crawler;
		prefabs.BulletHole = Prefab("BulletHole");
		prefabs.Heal = Prefab("Heal");
		prefabs.Heal.AddComponent<HealObject>();
		prefabs.HackedBuildingMaterial = Mat("Hacked Building");
		prefabs.PremiumLaserSounds = new[] { Clip("Laser 1"), Clip("Laser 2"), Clip("Laser 3") };
		prefabs.BuildingHackedSound = Clip("BuildingHacked");
		prefabs.InventoryMoveSound = Clip("InventoryMove");
		prefabs.GUIErrorSound = Clip("GUIError");
		prefabs.CoinSound = Clip("Coin");
		prefabs.LevelUpSound = Clip("LevelUp");
		prefabs.PlayerDamagedSound = Clip("PlayerDamaged");
		prefabs.PackageSound = Clip("Package");
		prefabs.ExplosionSound = Clip("Explosion");
		prefabs.ClickSound = Clip("Click");
		prefabs.DeleteSound = Clip("Delete");
		prefabs.EnemySpawnSound = Clip("EnemySpawn");
		// This makes one blank texture per IconIndex name, in the enum's order, so
		// Icons[(int)icon] is that icon's texture, which is how Ability.getIcon reads it.
		prefabs.Icons = Array.ConvertAll(Enum.GetNames(typeof(IconIndex)), Tex);
		prefabs.DamageFlashTexture = Tex("DamageFlash");
		prefabs.SolidSkin = Skin("SolidSkin");

		GameObject explosion = Prefab("Explosion");
		GameObject mine = Mine("Mine", explosion);
		GameObject spiderMine = Mine("SpiderMine", explosion);
		AbilityContainer abilities = new GameObject("AbilityContainer").AddComponent<AbilityContainer>();
		// Indexes 0 and 1 are left null, and 2 and 3 hold the two mines.
		abilities.AbilityParticles = new[] { null, null, mine, spiderMine };

		EffectContainer effects = new GameObject("EffectContainer").AddComponent<EffectContainer>();
		GameObject inAir = Prefab("AcidProjectile");
		inAir.AddComponent<MeshRenderer>();
		inAir.AddComponent<AcidProjectile>();
		effects.EffectProjectiles = new[] { inAir };
		GameObject pool = Prefab("AcidPool");
		pool.tag = "Effect";
		Child("Quad", pool).AddComponent<MeshRenderer>();
		pool.AddComponent<AcidPoolManager>();
		effects.EffectParticles = new[] { pool };
		GameObject lob = Prefab("LobProjectile");
		lob.AddComponent<LobProjectile>();
		effects.EffectHelpers = new[] { lob };

		EnemySpawner spawner = new GameObject("EnemySpawner").AddComponent<EnemySpawner>();
		spawner.Enemies = new[] { crawler, Aimbot(deathParticle) };
		spawner.SpawnIndicator = Prefab("SpawnIndicator");
		spawner.SpawnIndicator.AddComponent<MeshRenderer>();
		EnemyAffixManager affixes = new GameObject("EnemyAffixManager").AddComponent<EnemyAffixManager>();
		// BubbleShield gets no hit box and no HealthManager. Minelayer's hit box is a Cube beside
		// a Sphere child, and AcidSpitter's hit box is the Sphere itself.
		affixes.Affixes = new[] { Affix<BubbleShield>("BubbleShield", null), Affix<Minelayer>("Minelayer", "Cube", "Sphere"), Affix<AcidSpitter>("AcidSpitter", "Sphere") };
		new GameObject("SpawnManager").AddComponent<SpawnManager>();

		GameObject spawnPoint = Prefab("SpawnPoint");
		Child("Quad", spawnPoint).AddComponent<MeshRenderer>();
		// Cube gives this piece a renderer and collider, and it is then handed to Host.Prefab by
		// hand; every building gets this one piece as its BuildingComponent.
		GameObject component = Cube("BuildingComponent", null, 0, 0, 0, 1, 1, 1);
		component.tag = "Hackable";
		Host.Prefab(component);
		GameObject terminal = Prefab("InfoTerminal");
		// The terminal is a 0.5 by 2 by 0.5 post with a thin screen 0.5 up and 0.3 forward, and
		// both parts are Hackable.
		Cube("Terminal", terminal, 0, 0, 0, 0.5f, 2, 0.5f).tag = "Hackable";
		Cube("Screen", terminal, 0, 0.5f, 0.3f, 0.4f, 0.4f, 0.05f).tag = "Hackable";
		terminal.AddComponent<InfoTerminalManager>();

		TerrainManager terrainManager = new GameObject("TerrainManager").AddComponent<TerrainManager>();
		// Placed at (-128, 0, -128) with a size of 256, the ground runs from -128 to 128 on x and
		// z, centred on the player's start.
		GameObject ground = Obj("Terrain", null, -128, 0, -128);
		terrainManager.StartingTerrain = ground.AddComponent<Terrain>();
		terrainManager.StartingTerrain.terrainData = new TerrainData();
		terrainManager.StartingTerrain.terrainData.size = new Vector3(256, 100, 256);
		// These are the four building prefabs, and all of them share the same component, terminal
		// and spawn point templates.
		terrainManager.Buildings = new[]
		{
			Building<BuildingManager>("Building", component, terminal, spawnPoint),
			Building<EndBuildingManager>("End", component, terminal, spawnPoint),
			Building<StoreBuilding>("Store", component, terminal, spawnPoint),
			Jump(component, terminal, spawnPoint)
		};
		terrainManager.PlayerSave = Prefab("PlayerSave");
		terrainManager.PlayerSave.AddComponent<PlayerSaveManager>();

		GameObject gui = new GameObject("GUI");
		gui.AddComponent<FloatingTextManager>();
		gui.AddComponent<DamageFlashManager>();
		gui.AddComponent<HintGUI>().HintSound = Clip("Hint");
		gui.AddComponent<TutorialGUI>();
		gui.AddComponent<InventoryGUI>();
		gui.AddComponent<ShopGUI>();
		gui.AddComponent<LevelingGUI>();
		gui.AddComponent<EscapeMenuGUI>();
		gui.AddComponent<OptionsGUI>();
		gui.AddComponent<ReadmeGUI>();
		gui.AddComponent<InfoGUI>();
		gui.AddComponent<GameOverGUI>();
		gui.AddComponent<EndGameGUI>();
		gui.AddComponent<FPSGUI>();
		RamDisplay ram = gui.AddComponent<RamDisplay>();
		ram.RAM_Bar_Texture = Tex("RAM Bar");
		ram.HealthBarTexture = Tex("Health Bar");
		gui.AddComponent<MouseoverGUI>().CrosshairTexture = new[] { Tex("Crosshair"), Tex("Crosshair Hack"), Tex("Crosshair Store"), Tex("Crosshair Info") };
		gui.AddComponent<LoadingLevel>();

		// The tutorial server, a small green one just ahead of the start.
		GameObject tutorial = Obj("Tutorial Server", null, 0, 0.01f, 15);
		tutorial.AddComponent<AudioSource>();
		// These are two Hackable blocks on the server's base: a 3 by 4 by 3 block centred at
		// height 2, and a 2 by 6 by 2 block shifted 1.5 on x and z and centred at height 3.
		Cube("BuildingComponent", tutorial, 0, 2, 0, 3, 4, 3).tag = "Hackable";
		Cube("BuildingComponent", tutorial, 1.5f, 3, 1.5f, 2, 6, 2).tag = "Hackable";
		TutorialBuilding tutorialBuilding = tutorial.AddComponent<TutorialBuilding>();
		// The server is wired like the building prefabs, but it is a scene object and not a
		// prefab.
		Wire(tutorialBuilding, component, terminal, spawnPoint);
		// This colours every renderer on the server and its children, including both blocks.
		foreach (Renderer r in tutorial.GetComponentsInChildren(typeof(Renderer)))
			r.material.color = Color.green;

		// The tile puzzle: a tile next to its slot.
		GameObject slot = Obj("Tile Slot", null, -6, 0.05f, 5);
		// The tile lies at x -5, one metre from the slot at x -6, and both are at z 5.
		GameObject tile = Cube("Tile", null, -5, 0.05f, 5, 1, 0.1f, 1);
		tile.tag = "Tile";
		tile.AddComponent<segment1_testswap>().slot = slot.transform;

		GameObject globe = Prefab("GlowGlobe");
		globe.AddComponent<MeshRenderer>();
		// The glow globe is a prefab, and GlowGrid holds it in its glowglobe field.
		new GameObject("GlowGrid").AddComponent<GlowGrid>().glowglobe = globe;
	}

	// The crawler: a spider that walks, leaps at its target and dies by its animations' events.
	static GameObject Crawler(GameObject deathParticle)
	{
		GameObject crawler = Enemy("Cyberweb Crawler");
		Animation anim = crawler.AddComponent<Animation>();
		Walking(anim, "walk");
		anim.AddClip(new AnimationClip { name = "idle", length = 1, wrapMode = WrapMode.Loop }, "idle");
		// Attack fires halfway through the one-second leap.
		anim.AddClip(Clip("attack_leap", 1, "Attack", 0.5f), "attack_leap");
		// Die fires at the very end of the one-second death clip.
		anim.AddClip(Clip("death", 1, "Die", 1), "death");
		crawler.AddComponent<EnemyAI>();
		// Wire reads EnemyAI back with GetComponent, so it has to come after the AI is added.
		return Wire(crawler, deathParticle);
	}

	static GameObject Aimbot(GameObject deathParticle)
	{
		GameObject aimbot = Enemy("Aimbot");
		// A capsule 4.5 high centred at 2.25 reaches from 0 to 4.5, so the Aimbot stands on its
		// own origin.
		aimbot.GetComponent<CharacterController>().height = 4.5f;
		aimbot.GetComponent<CharacterController>().center = new Vector3(0, 2.25f, 0);
		// With Animate off, this prefab gets no Animation component, unlike the crawler.
		aimbot.AddComponent<RangedEnemyAI>().Animate = false;
		return Wire(aimbot, deathParticle);
	}

	static GameObject Enemy(string name)
	{
		// Every enemy prefab gets the Enemy tag, a controller, audio, a shield manager and a Body
		// child with a renderer.
		GameObject enemy = Prefab(name);
		enemy.tag = "Enemy";
		enemy.AddComponent<CharacterController>();
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<ShieldManager>();
		Child("Body", enemy).AddComponent<MeshRenderer>();
		return enemy;
	}

	static GameObject Wire(GameObject enemy, GameObject deathParticle)
	{
		EnemyAI ai = enemy.GetComponent<EnemyAI>();
		// The five sounds go in this order: step, step, attack, hurt, death. Each enemy gets fresh
		// clips.
		ai.Sounds = new[] { Clip("Enemy Step 1"), Clip("Enemy Step 2"), Clip("Enemy Attack"), Clip("Enemy Hurt"), Clip("Enemy Death") };
		ai.deathParticle = deathParticle;
		return enemy;
	}

	// A walk clip that sends OnFootstep twice a cycle.
	static void Walking(Animation anim, string name)
	{
		// This is a 0.8 s loop with footsteps at 0.2 s and 0.6 s, so a step comes every 0.4 s.
		AnimationClip walk = Clip(name, 0.8f, "OnFootstep", 0.2f);
		walk.wrapMode = WrapMode.Loop;
		walk.AddEvent(new AnimationEvent { functionName = "OnFootstep", time = 0.6f });
		anim.AddClip(walk, name);
	}

	/// <summary>
	/// With a null event name the clip gets no event. This overload makes animation clips, while
	/// the one-argument Clip makes audio clips.
	/// </summary>
	static AnimationClip Clip(string name, float length, string eventName, float eventTime)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		if (eventName != null)
			clip.AddEvent(new AnimationEvent { functionName = eventName, time = eventTime });
		return clip;
	}

	// An enemy's affix; a hit box child lets shots wear down its HealthManager.
	static GameObject Affix<T>(string name, string hitBox, params string[] children) where T : EnemyAffix
	{
		GameObject affix = Prefab(name);
		affix.AddComponent<MeshRenderer>();
		foreach (string child in children)
			Child(child, affix).AddComponent<MeshRenderer>();
		if (hitBox != null)
		{
			// The hit box sits 1.2 up, half a metre on each side, and carries PassDamageUp. The
			// HealthManager it feeds is on the affix root.
			Cube(hitBox, affix, 0, 1.2f, 0, 0.5f, 0.5f, 0.5f).AddComponent<PassDamageUp>();
			affix.AddComponent<HealthManager>();
		}
		// The affix script goes on last, once its renderers, hit box and HealthManager are in
		// place.
		affix.AddComponent<T>();
		return affix;
	}

	static GameObject Mine(string name, GameObject explosion)
	{
		GameObject mine = Prefab(name);
		mine.tag = "Effect";
		// The SphereCollider is a trigger, so the mine reports overlaps without blocking movement.
		mine.AddComponent<SphereCollider>().isTrigger = true;
		Child("Cube", mine).AddComponent<MeshRenderer>();
		Child("Sphere", mine).AddComponent<MeshRenderer>();
		mine.AddComponent<MineManager>().ExplosionParticle = explosion;
		return mine;
	}

	static GameObject Payload(string name)
	{
		GameObject payload = Prefab(name);
		payload.AddComponent<MeshRenderer>();
		// Each payload carries its own flight sound named after it, such as "Laser Flight".
		payload.AddComponent<AudioSource>().clip = Clip(name + " Flight");
		payload.AddComponent<Projectile>();
		return payload;
	}

	static GameObject Powerup<T>(string name) where T : Powerup
	{
		GameObject powerup = Prefab(name);
		powerup.AddComponent<MeshRenderer>();
		powerup.AddComponent<BoxCollider>();
		powerup.AddComponent<T>();
		return powerup;
	}

	static GameObject Building<T>(string name, GameObject component, GameObject terminal, GameObject spawnPoint) where T : BuildingManager
	{
		// The manager type T sets the kind of building; the object itself is the same empty prefab
		// with audio.
		GameObject building = Prefab(name);
		building.AddComponent<AudioSource>();
		Wire(building.AddComponent<T>(), component, terminal, spawnPoint);
		return building;
	}

	// The jump building: its steps come with it.
	static GameObject Jump(GameObject component, GameObject terminal, GameObject spawnPoint)
	{
		GameObject jump = Prefab("Jump");
		jump.AddComponent<AudioSource>();
		// These are four steps side by side, each 3 wide. Step i is centred at x 3i-4.5 and height
		// i+0.5 and is 2i+1 tall, so every step's bottom is at 0 and the tops rise to 1, 3, 5 and
		// 7 across x from -6 to 6.
		for (int i = 0; i < 4; i++)
			Cube("BuildingComponent", jump, 3 * i - 4.5f, i + 0.5f, 0, 3, 2 * i + 1, 3).tag = "Hackable";
		Wire(jump.AddComponent<JumpBuildingManager>(), component, terminal, spawnPoint);
		return jump;
	}

	static void Wire(BuildingManager building, GameObject component, GameObject terminal, GameObject spawnPoint)
	{
		// All buildings share these templates; only the ambience clip is new for each one.
		building.BuildingComponent = component;
		building.InfoTerminal = terminal;
		building.SpawnPoint = spawnPoint;
		building.AmbientSounds = new[] { Clip("Server Ambience") };
	}

	/// <summary>
	/// With a parent, (x, y, z) is local to that parent; without one, it is a world position.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
		}
		else
			go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Child(string name, GameObject parent)
	{
		return Obj(name, parent, 0, 0, 0);
	}

	static GameObject Cube(string name, GameObject parent, float x, float y, float z, float sx, float sy, float sz)
	{
		GameObject cube = Obj(name, parent, x, y, z);
		// The scale is the size, so the cube measures (sx, sy, sz) and is centred at (x, y, z).
		cube.transform.localScale = new Vector3(sx, sy, sz);
		cube.AddComponent<MeshRenderer>();
		cube.AddComponent<BoxCollider>();
		return cube;
	}

	/// <summary>
	/// Templates are handed to Host.Prefab as soon as they are made; all other objects are plain
	/// scene objects.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Host.Prefab(go);
		return go;
	}

	/// <summary>
	/// Each call makes a new asset, so two calls with one name give two separate objects that share
	/// only the name.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	/// <summary>
	/// Every texture is a blank 1 by 1, named as given.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
	static Material Mat(string name) { return new Material { name = name }; }
	static GUISkin Skin(string name) { return new GUISkin { name = name }; }
}
