/*
 * Runs one procedurally generated building in a Unity scene: its block geometry, color, generated
 * company name, loot level and the enemy waves during a hack. CreateRectBuildingGeometry sizes
 * random child blocks and stores their combined bounds, which CreateSpawnPoints later reads to
 * keep spawn points outside the building. StartHack must come before waves start, because it
 * stores the hack point and range that spawn placement reads and switches Update into spawning
 * mode. CancelHack resets the building for another try, while EndHack pays XP, kills the enemies,
 * marks the building dead and drops powerups.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Subclasses, tested with type checks during geometry building, swap in fixed height ranges and
/// loot levels; stores also override the inventory stubs further down.
/// </summary>
[Serializable]
public class BuildingManager : MonoBehaviour
{
    /// <summary>
    /// A hack start plays one clip picked at random; an empty array plays nothing.
    /// </summary>
    public AudioClip[] AmbientSounds;
    /// <summary>
    /// Prefab instantiated once per child block; every descendant transform is then scaled into a
    /// box of the building.
    /// </summary>
    public GameObject BuildingComponent;

    /// <summary>
    /// Prefab placed on one face of the bounds by AddInfoTerminal, for plain buildings only.
    /// </summary>
    public GameObject InfoTerminal;
    /// <summary>
    /// Prefab for spawn markers; it needs a child named "Quad", which CreateSpawnPoints tints.
    /// </summary>
    public GameObject SpawnPoint;
    /// <summary>
    /// Set from building volume or by subclass type in CreateModularBuildingGeometry; it scales the
    /// hack XP and the number of powerups dropped.
    /// </summary>
    protected int LootLevel = 1;
    protected string Name = "Loots 'R Us";
    /// <summary>
    /// Meaning tags of every name part in order, duplicates kept, filled by RandomName.
    /// </summary>
    protected UnityScript.Lang.Array _nameMeanings = new UnityScript.Lang.Array();
    protected bool _nameIsPlural;
    /// <summary>
    /// Default 10 until StartHack replaces it; it caps how far spawn points may be from the hack
    /// point.
    /// </summary>
    protected float _hackRange = 10;
    protected Vector3 _hackPoint;
    /// <summary>
    /// Set by CreateModularBuildingGeometry; before that it is a default zero-size box, so spawn
    /// placement gives correct results only after geometry exists.
    /// </summary>
    protected Bounds _boundingBox;

    protected Transform Player;
    protected BuildingState State = BuildingState.Idle;
    protected Color BuildingColor;

    protected float MinDistanceToPlayer = 5;
    /// <summary>
    /// Seconds between regular waves while being hacked.
    /// </summary>
    protected float EnemySpawnTime = 10;
    protected float EnemySpawnTimer;
    /// <summary>
    /// Checked before each wave, so one wave can push the count past this cap.
    /// </summary>
    protected int MaxSpawnedEnemies = 25;
    protected UnityScript.Lang.Array SpawnedEnemies = new UnityScript.Lang.Array();
    protected bool HaveSpawnedEnemies;
    /// <summary>
    /// Spawn marker objects; an empty array means they must be generated again.
    /// </summary>
    protected UnityScript.Lang.Array SpawnPoints = new UnityScript.Lang.Array();

    public BuildingManager()
    {
        // Starts 2 seconds short of the interval, so the first wave arrives 2 seconds after a hack
        // begins.
        EnemySpawnTimer = EnemySpawnTime - 2;
    }

    public virtual void Awake()
    {
        // Throws if no object is tagged "Player" when this awakes.
        Player = GameObject.FindWithTag("Player").transform;

        // Colors whatever renderers exist yet and picks a name; geometry made later is recolored
        // by CreateRectBuildingGeometry.
        Randomize();
    }

    public virtual void Update()
    {
        // Waves run only while being hacked; idle or dead buildings do nothing per frame.
        if (State == BuildingState.BeingHacked)
        {
            EnemySpawnTimer += Time.deltaTime;

            // Prunes destroyed enemies first, so the empty-list test below sees only living ones.
            RemoveDeadEnemies();

            // A wave comes every 10 seconds, or early once a wave has gone out, over 2 seconds
            // have passed and every enemy from it is dead.
            if (EnemySpawnTimer >= EnemySpawnTime || (HaveSpawnedEnemies && (EnemySpawnTimer > 2) && SpawnedEnemies.length == 0))
            {
                // Reset before the call, so the timer restarts even when the cap blocks the wave.
                EnemySpawnTimer = 0;

                SpawnEnemyWave();
            }

        }
    }

    protected virtual UnityScript.Lang.Array SpawnEnemyWave()
    {
        // Returns null at the cap, with no spawning.
        if (SpawnedEnemies.length >= MaxSpawnedEnemies) return null;

        HaveSpawnedEnemies = true;

        // EnemySpawner picks the enemies; this passes the building transform and the current
        // marker positions, making markers first if none exist.
        var justSpawned = EnemySpawner.instance.SpawnEnemyWave(transform, SpawnPointPositions());

        for (int i = 0; i < justSpawned.length; i++)
        {
            GameObject enemy = (GameObject)justSpawned[i];

            SpawnedEnemies.Add(enemy);
        }

        return SpawnedEnemies;
    }

    protected virtual void KillAllSpawnedEnemies()
    {
        foreach (GameObject enemy in SpawnedEnemies)
        {
            if (enemy)
            {
                enemy.transform.active = true;

                enemy.SendMessage("DieNoXP", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    protected virtual void DestroySpawnPoints()
    {
        foreach (var spawnPoint in SpawnPoints)
        {
            // Destroying each marker, then swapping in a fresh empty array, makes the next hack
            // build a new set around its own hack point.
            Destroy((UnityEngine.Object)spawnPoint);
        }

        SpawnPoints = new UnityScript.Lang.Array();
    }

    /// <summary>
    /// Unity's overloaded equality treats destroyed objects as null, which is how killed enemies
    /// are found.
    /// </summary>
    protected virtual void RemoveDeadEnemies()
    {
        for (int i = 0; i < SpawnedEnemies.length; i++)
        {
            if ((GameObject)SpawnedEnemies[i] == null)
            {
                SpawnedEnemies.RemoveAt(i);
                // Steps back so the element shifted into slot i by RemoveAt is checked too.
                i--;
            }
        }
    }

    protected virtual UnityScript.Lang.Array SpawnPointPositions()
    {
        // Markers are made lazily on first need.
        if (SpawnPoints.length == 0)
            CreateSpawnPoints();

        UnityScript.Lang.Array positions = new UnityScript.Lang.Array();
        for (int i = 0; i < SpawnPoints.length; i++)
        {
            var spawnPoint = (GameObject)SpawnPoints[i];
            positions.Add(spawnPoint.transform.position);
        }
        return positions;
    }

    /// <summary>
    /// Places up to 8 markers: one at the building origin, then up to 100 random tries on a
    /// half-unit grid around the hack point.
    /// </summary>
    protected virtual void CreateSpawnPoints()
    {
        var firstSpawnPoint = (GameObject)Instantiate(SpawnPoint, transform.position, Quaternion.identity);
        SpawnPoints.Add(firstSpawnPoint);

        for (int x = 0; x < 100; x++)
        {
            // Ring bounds: at least the horizontal half-diagonal of the bounds (minimum 5), at
            // most 3 times that and 2 under the hack range. Example: extents 6 and 8 give 10;
            // range 10 caps the maximum at 8, so both become 8.
            float minRightAngle = Mathf.Max(5, new Vector2(_boundingBox.extents.x, _boundingBox.extents.z).magnitude);
            float maxRightAngle = Mathf.Min(_hackRange - 2, minRightAngle * 3);
            if (maxRightAngle < minRightAngle)
                minRightAngle = maxRightAngle;

            // A random direction inside the unit circle times a radius drawn between the bounds,
            // so an offset may land closer than the lower bound.
            var we = (Vector2)(Random.insideUnitCircle * Random.Range(minRightAngle, maxRightAngle));
            // Rounding and adding 0.5 snaps the candidate to cell centers on the ground plane.
            var randomHackPointPosition = new Vector3(Mathf.RoundToInt(_hackPoint.x + we.x) + .5f, 0, Mathf.RoundToInt(_hackPoint.z + we.y) + .5f);
            // Candidates inside the building bounds are rejected.
            if(_boundingBox.Contains(randomHackPointPosition)) continue;

            var hit = new RaycastHit();
            var ray = new Ray(randomHackPointPosition + new Vector3(0, 500, 0), Vector3.down);
            // A radius-2 sphere swept down from 500 units over 497 units rejects any spot with
            // colliders over it that reach within about one unit of the ground.
            if (Physics.SphereCast(ray, 2, out hit, 497))
            {
                continue;
            }

            var tooCloseToAnotherSpawnPoint = false;
            for (int i = 0; i < SpawnPoints.length; i++)
            {
                GameObject spawnPoint = (GameObject)SpawnPoints[i];
                // Markers must be at least 7 units apart.
                if (Vector3.Distance(spawnPoint.transform.position, randomHackPointPosition) < 7)
                {
                    tooCloseToAnotherSpawnPoint = true;
                    break;
                }
            }

            if(tooCloseToAnotherSpawnPoint) continue;

            var newSpawnPoint = (GameObject)Instantiate(SpawnPoint, randomHackPointPosition, Quaternion.identity);
            SpawnPoints.Add(newSpawnPoint);

            // Stops at 8 markers, counting the one at the origin.
            if(SpawnPoints.length == 8)
                break;
        }

        for (int i = 0; i < SpawnPoints.length; i++)
        {
            var spawnPoint = (GameObject)SpawnPoints[i];

            // Tints each marker with the building color and parents it to the building.
            spawnPoint.transform.Find("Quad").renderer.material.SetColor("_Color", getColor());
            spawnPoint.transform.parent = transform;
        }
    }

    public virtual void StartHack(Vector3 point, float range)
    {
        // Stored before spawn placement, which reads both values.
        _hackPoint = point;
        _hackRange = range;
        if(SpawnPoints.length == 0)
            CreateSpawnPoints();

        State = BuildingState.BeingHacked;

        // Plays on this object's audio component through SoundManager.
        if(AmbientSounds.Length > 0) SoundManager.Play(audio, AmbientSounds[Random.Range(0, AmbientSounds.Length)]);
    }

    public virtual void CancelHack()
    {
        // Cleared so the early-wave rule in Update waits for a new first wave.
        HaveSpawnedEnemies = false;

        KillAllSpawnedEnemies();
        DestroySpawnPoints();

        State = BuildingState.Idle;

        // The next hack's first wave comes half a second after it starts.
        EnemySpawnTimer = EnemySpawnTime - 0.5f;
    }

    public virtual void EndHack()
    {
        // XP is 10 per loot level, so a level-30 building gives 300.
        if (Player) Player.SendMessage("AddXP", LootLevel * 10, SendMessageOptions.DontRequireReceiver);

        SoundManager.Play(audio, PrefabContainer.instance.getBuildingHackedSound());

        State = BuildingState.Idle;

        // Enemies die with no XP and markers go before the building is marked dead and loot drops;
        // Die leaves the state Dead.
        KillAllSpawnedEnemies();
        DestroySpawnPoints();
        Die();
        DropLoot();
    }

    protected virtual void Die()
    {
        // Swaps every child material for the hacked one and disables all child colliders.
        State = BuildingState.Dead;

        var renderers = GetComponentsInChildren(typeof(Renderer));
        foreach (Renderer r in renderers) r.material = PrefabContainer.instance.getHackedBuildingMaterial();
       
        var colliders = GetComponentsInChildren(typeof(Collider));
        foreach (Collider c in colliders) c.enabled = false;
    }

    public virtual int getLootLevel() { return LootLevel; }
    public virtual void getLootLevel(int value) { LootLevel = value; }
    public virtual string getName() { return Name; }
    public virtual void setName(string value) { Name = value; }
    public virtual UnityScript.Lang.Array getNameMeanings() { return _nameMeanings; }
    public virtual bool getNameIsPlural() { return _nameIsPlural; }
    public virtual Color getColor() { return BuildingColor; }

    // A plain building has no stock; stores override these
    public virtual Item[] getInventory() { return null; }
    public virtual bool AddItem(Item item) { return false; }
    public virtual bool AddItem(Item item, ItemPosition ItemLastPosition) { return false; }
    public virtual Item PickUpItem(int index) { return null; }
    public virtual void RemoveItemAtIndex(int index) { }
    // Sent to whatever building the player clicks
    public virtual void OpenStore() { }
    /// <summary>
    /// The base version only names; overrides may also choose a type.
    /// </summary>
    protected virtual void RandomNameAndType() { RandomName(); }

    protected virtual void DropLoot()
    {
        // At least one powerup, and one more minimum per 40 levels. Example: level 100 gives
        // minimum 2 and exclusive upper bound 5, so 2 to 4 powerups.
        var minNumberOfPowerups = Mathf.Max(LootLevel / 40, 1);
        var numberOfPowerups = Random.Range(minNumberOfPowerups, (LootLevel / 20));

        for (int i = 0; i < numberOfPowerups; i++)
        {
            var deathPosition = transform.position;
            deathPosition.y = 1;

            // Each drop appears at the building origin at height 1, then gets the loot level
            // through a Randomize message.
            var powerup = SpawnManager.instance.Spawn(PrefabContainer.instance.getPowerup(0), deathPosition, 2, 0);
            powerup.SendMessage("Randomize", LootLevel);
        }
    }

    protected virtual void Randomize()
    {
        ColorizeBuilding();
        RandomName();
    }

    public virtual void CreateRectBuildingGeometry(Rect rect)
    {
        // Example rect 20 wide by 30 high: this is (1, 3), the second vector (11, 20), the third
        // (10, 10..50) and the count vector (21, 30).
        var xcoords = new Vector2(1, Mathf.Max(1, Mathf.Round(0.15f * Mathf.Min(rect.width, rect.height))));
        var ycoords = new Vector2(Mathf.Max(5, (rect.width - (xcoords.y * 3))), rect.width);
        var zcoords = new Vector2(10, Random.Range(.5f, 2.5f) * Mathf.Min(rect.width, rect.height));

	// The end and store buildings swap the random height range for fixed ones.
	if (this is EndBuildingManager)
            zcoords = new Vector2(100, 150);
    else if(this is StoreBuilding)
            zcoords = new Vector2(20, 25);
        // Only x and y are given; the Vector3 becomes a Vector2 at the call, dropping z.
        var numChildren = new Vector3(Mathf.Max(5, rect.height - (xcoords.y * 3)), rect.height);

        // The arguments fill parameters by position: the first sets the child count, the second x
        // widths, the third heights, and the last z depths. In the example that means 1 to 3
        // children, 11 to 20 wide, 10 to 50 high, 21 to 30 deep.
        CreateModularBuildingGeometry(xcoords, ycoords, zcoords,numChildren);

        // The end building keeps its Awake color; all other types repaint the new blocks.
        if(GetType() != typeof(EndBuildingManager))
            ColorizeBuilding();
    }

    protected virtual void CreateModularBuildingGeometry(Vector2 numChildren, Vector2 xcoords, Vector2 ycoords, Vector2 zcoords)
    {
        var instance = this;

        // Each range's upper end is raised to at least its lower end; the height range also gets 0
        // to 2 added to its top.
        xcoords.y = Mathf.Max(xcoords.x, xcoords.y);
        ycoords.y = Mathf.Max((ycoords.x), (ycoords.y));
        ycoords.y = ycoords.y + Random.Range(0, 3);
        zcoords.y = Mathf.Max(zcoords.x, zcoords.y);

        // Adding 1 to the float upper bound and truncating gives whole counts from the lower to
        // the upper end.
        var childcount = (int)(Random.Range(numChildren.x, numChildren.y + 1));
        // Decrements counts of 2 or more that are under twice the smaller of the x and z minimums.
        // Example: minimums 11 and 21 give 22, so draws 1, 2, 3 become 1, 1, 2.
        if (childcount >= 2 && !( childcount >= 2 *  (Mathf.Min (xcoords.x, zcoords.x))))
            childcount--;

        for (var i = 0; i < childcount; i++)
        {
            var child = (GameObject)Instantiate(BuildingComponent, transform.position, Quaternion.identity);
            child.transform.parent = transform;
        }

        var xsizes = new Hashtable();
        var ysizes = new Hashtable();
        var zsizes = new Hashtable();

        // Zero-size bounds at the origin, so the final box always includes the building position.
        var ba = new Bounds(transform.position, Vector3.zero);

        // Every descendant transform is resized here, not only the blocks just added.
        var children = GetComponentsInChildren(typeof(Transform));
        for (var i = 0; i < children.Length; i++)
        {
            var child = (Transform)children[i];
            if (child == transform) continue;

            var x = 1;
            var shuffledListFromVectorX = instance.CreateShuffledListFromVector2(xcoords);
            for (var j = 0; j < shuffledListFromVectorX.Length; j++)
            {
                x = shuffledListFromVectorX[j];
                // Takes the first shuffled size that neither matches nor sits next to one already
                // used, so blocks differ by at least 2 when possible. If none fits, the last
                // shuffled value is used.
                if (!xsizes.ContainsKey(x) && !xsizes.ContainsKey(x - 1) && !xsizes.ContainsKey(x + 1))
                    break;
            }
            if (!xsizes.ContainsKey(x))
                xsizes.Add(x, 1);

            var y = 1;
            var shuffledListFromVectorY = instance.CreateShuffledListFromVector2(ycoords);
            for (var j = 0; j < shuffledListFromVectorY.Length; j++)
            {
                y = shuffledListFromVectorY[j];
                if (!ysizes.ContainsKey(y) && !ysizes.ContainsKey(y - 1) && !ysizes.ContainsKey(y + 1))
                    break;
            }
            if (!ysizes.ContainsKey(y))
                ysizes.Add(y, 1);

            var z = 1;
            var shuffledListFromVectorZ = instance.CreateShuffledListFromVector2(zcoords);
            for (var j = 0; j < shuffledListFromVectorZ.Length; j++)
            {
                z = shuffledListFromVectorZ[j];
                if (!zsizes.ContainsKey(z) && !zsizes.ContainsKey(z - 1) && !zsizes.ContainsKey(z + 1))
                    break;
            }
            if (!zsizes.ContainsKey(z))
                zsizes.Add(z, 1);

            child.localScale = new Vector3(x, y, z);
            // Lifts the block by half its height plus 0.001; a height of 6 puts its center at
            // 3.001.
            var posY = (y * .5f) + 0.001f;
            child.position = new Vector3(child.position.x, posY, child.position.z);

            // Odd widths centered on a whole-unit position have edges on half-unit lines; shifting
            // even widths by 0.5 puts their edges on those lines too.
            if (x % 2 == 0)
                child.position = new Vector3(child.position.x + .5f, child.position.y, child.position.z);
            if (z % 2 == 0)
                child.position = new Vector3(child.position.x, child.position.y, child.position.z + .5f);

            // Uses renderer world bounds, taken after scaling and moving.
            ba.Encapsulate(child.renderer.bounds);
        }

        _boundingBox = ba;

    // Fixed loot levels for the store, end and tutorial types; only other buildings get a terminal
    // and a volume-based level.
    if (this is StoreBuilding)
            LootLevel = 350;
    else if (this is EndBuildingManager)
            LootLevel = 500;
    else if (this is TutorialBuilding)
            LootLevel = 1;
    else
    {
            AddInfoTerminal(ba);

        // Bounds volume over 100, clamped to 1 through 450. Example: 10 by 20 by 15 gives 3000, so
        // level 30.
        LootLevel = (int)( (ba.size.x * ba.size.y * ba.size.z) / (100));
        LootLevel = Mathf.Max(1, LootLevel);
        LootLevel = Mathf.Min(LootLevel, 450);
    }
    }

    /// <summary>
    /// Returns the whole numbers from x to y inclusive in random order; if x is above y, x drops to
    /// y and one value remains. Example: (11, 20) gives ten values.
    /// </summary>
    private int[] CreateShuffledListFromVector2(Vector2 vec)
    {
        if (vec.x > vec.y)
            vec.x = vec.y;

        var coordList = new int[(int)(vec.y - vec.x + 1)];
        var s = 0;
        for (var i = (int)vec.x; i <= vec.y; i++)
        {
            coordList[s] = i;
            s++;
        }
        Shuffle(coordList);
        return coordList;
    }

    private void Shuffle(int[] list)
    {
        // Swaps each slot with a random slot anywhere in the array.
        for (var i = 0; i < list.Length; i++)
        {
            var tmp = list[i];
            var r = Random.Range(0, list.Length);
            list[i] = list[r];
            list[r] = tmp;
        }
    }

    protected virtual void ColorizeBuilding()
    {
        // Six cases, each with one channel at 1, one at 0 and one random, always fully opaque.
        var choice = Random.Range(0, 6);
        switch (choice)
        {
            case 0:
                BuildingColor = new Color(1, Random.value, 0, 1);
                break;
            case 1:
                BuildingColor = new Color(Random.value, 1, 0, 1);
                break;
            case 2:
                BuildingColor = new Color(1, 0, Random.value, 1);
                break;
            case 3:
                BuildingColor = new Color(Random.value, 0, 1, 1);
                break;
            case 4:
                BuildingColor = new Color(0, 1, Random.value, 1);
                break;
            default:
                BuildingColor = new Color(0, Random.value, 1, 1);
                break;
        }

        // On one hard-coded calendar day the color is replaced by one with high red, middling
        // green and little blue.
        var halloween = Convert.ToDateTime("2013-10-31");
        if (DateTime.Today == halloween)
            BuildingColor = new Color(Random.Range(.75f, 1), Random.Range(.35f, .6f), Random.Range(0f, .2f));

        var renderers = GetComponentsInChildren(typeof(Renderer));
        // Colors all renderers present now; blocks added later need another call.
        foreach (Renderer r in renderers) r.material.color = getColor();
    }

    protected virtual void AddInfoTerminal(Bounds BoundingBox)
    {
        // Keeps the building origin along the other axis, at height 1.
        var infoTerPos = transform.position;
        infoTerPos.y = 1;
        var terminalRotation = Quaternion.identity;

        // Picks one of four bounds faces; terminals on the z faces turn 90 degrees about y.
        var choice = Random.Range(0, 4);
        switch (choice)
        {
            case 0:
                infoTerPos.x = BoundingBox.min.x;
                break;
            case 1:
                infoTerPos.x = BoundingBox.max.x;
                break;
            case 2:
                infoTerPos.z = BoundingBox.min.z;
                terminalRotation.eulerAngles = new Vector3(0, 90, 0);
                break;
            case 3:
                infoTerPos.z = BoundingBox.max.z;
                terminalRotation.eulerAngles = new Vector3(0, 90, 0);
                break;
        }


        var infoTerminalInstance = (GameObject)Instantiate(InfoTerminal, infoTerPos, terminalRotation);
        infoTerminalInstance.transform.parent = transform;
    }

    /// <summary>
    /// Joins a prefix, suffix, optional second word and postfix, for example "Nano" + "tech" + "
    /// Silicon" + " Inc" gives "Nanotech Silicon Inc" with meanings small, tech, tech, nothing.
    /// </summary>
    protected virtual void RandomName()
    {
        var namePrefixes = CreateNamePrefixes();
        var nameSuffixes = CreateNameSuffixes();
        var nameSecondWords = CreateNameSecondWords();
        var namePostfixes = CreateNamePostfixes();

        var nameMeanings = new UnityScript.Lang.Array();

        var name = string.Empty;

        var prefix = (NameMeaning)namePrefixes[Random.Range(0, namePrefixes.length)];
        name = name + prefix.text;
        nameMeanings = nameMeanings.Concat((ICollection)prefix.meanings);

        var suffix = (NameMeaning)nameSuffixes[Random.Range(0, nameSuffixes.length)];
        name = name + suffix.text;
        nameMeanings = nameMeanings.Concat((ICollection)suffix.meanings);

        var secondWord = (NameMeaning)nameSecondWords[Random.Range(0, nameSecondWords.length)];
        name = name + secondWord.text;
        nameMeanings = nameMeanings.Concat((ICollection)secondWord.meanings);

        var postfix = (NameMeaning)namePostfixes[Random.Range(0, namePostfixes.length)];
        name = name + postfix.text;
        nameMeanings = nameMeanings.Concat((ICollection)postfix.meanings);

        // Plural comes only from the postfix entry's flag.
        if(postfix.plural) _nameIsPlural = true;

        _nameMeanings = nameMeanings;
        Name = name;
    }

    /// <summary>
    /// Lists are rebuilt on every call; each entry is text plus one or two meanings.
    /// </summary>
    protected virtual UnityScript.Lang.Array CreateNamePrefixes()
    {
        var namePrefixes = new UnityScript.Lang.Array();
        namePrefixes.Add(new NameMeaning("Mega", Meaning.big));
        namePrefixes.Add(new NameMeaning("Ultra", Meaning.big));
        namePrefixes.Add(new NameMeaning("Omni", Meaning.big, Meaning.spy));
        namePrefixes.Add(new NameMeaning("Globo", Meaning.big));
        namePrefixes.Add(new NameMeaning("Nano", Meaning.small));
        namePrefixes.Add(new NameMeaning("Endo", Meaning.small, Meaning.biology));
        namePrefixes.Add(new NameMeaning("Micro", Meaning.small));
        namePrefixes.Add(new NameMeaning("Lunar", Meaning.space));
        namePrefixes.Add(new NameMeaning("Solar", Meaning.space));
        namePrefixes.Add(new NameMeaning("Jupiter", Meaning.space, Meaning.big));
        namePrefixes.Add(new NameMeaning("Cosmo", Meaning.space, Meaning.country));
        namePrefixes.Add(new NameMeaning("Taiko", Meaning.space, Meaning.country));
        namePrefixes.Add(new NameMeaning("Astro", Meaning.space));
        namePrefixes.Add(new NameMeaning("Weyland", Meaning.space));
        namePrefixes.Add(new NameMeaning("Orbito", Meaning.space));
        namePrefixes.Add(new NameMeaning("Aero", Meaning.space, Meaning.tech));
        namePrefixes.Add(new NameMeaning("Dyna", Meaning.weapons));
        namePrefixes.Add(new NameMeaning("Axis", Meaning.weapons, Meaning.country));
        namePrefixes.Add(new NameMeaning("Battle", Meaning.weapons));
        namePrefixes.Add(new NameMeaning("Ameri", Meaning.country, Meaning.big));
        namePrefixes.Add(new NameMeaning("Sino", Meaning.country));
        namePrefixes.Add(new NameMeaning("Euro", Meaning.country));
        namePrefixes.Add(new NameMeaning("Mexi", Meaning.country));
        namePrefixes.Add(new NameMeaning("Gov", Meaning.country, Meaning.spy));
        namePrefixes.Add(new NameMeaning("Cyber", Meaning.tech, Meaning.spy));
        namePrefixes.Add(new NameMeaning("Spider", Meaning.tech));
        namePrefixes.Add(new NameMeaning("Bit", Meaning.tech));
        namePrefixes.Add(new NameMeaning("Mono", Meaning.tech));
        namePrefixes.Add(new NameMeaning("Exo", Meaning.tech));
        namePrefixes.Add(new NameMeaning("Bio", Meaning.biology, Meaning.weapons));
        namePrefixes.Add(new NameMeaning("Agri", Meaning.biology));
        namePrefixes.Add(new NameMeaning("Hive", Meaning.biology));
        namePrefixes.Add(new NameMeaning("Dream", Meaning.biology));
        namePrefixes.Add(new NameMeaning("News", Meaning.spy));
        return namePrefixes;
    }

    protected virtual UnityScript.Lang.Array CreateNameSuffixes()
    {
        var nameSuffixes = new UnityScript.Lang.Array();
        nameSuffixes.Add(new NameMeaning("corp", Meaning.big));
        nameSuffixes.Add(new NameMeaning("dyne", Meaning.weapons));
        nameSuffixes.Add(new NameMeaning("mex", Meaning.country));
        nameSuffixes.Add(new NameMeaning("soft", Meaning.tech));
        nameSuffixes.Add(new NameMeaning("chips", Meaning.tech));
        nameSuffixes.Add(new NameMeaning("tech", Meaning.tech));
        nameSuffixes.Add(new NameMeaning("mech", Meaning.tech));
        nameSuffixes.Add(new NameMeaning("tex", Meaning.tech));
        nameSuffixes.Add(new NameMeaning("wire", Meaning.tech));
        nameSuffixes.Add(new NameMeaning("chem", Meaning.biology));
        nameSuffixes.Add(new NameMeaning("gen", Meaning.biology));
        nameSuffixes.Add(new NameMeaning("people", Meaning.spy, Meaning.country));
        nameSuffixes.Add(new NameMeaning("cloud", Meaning.spy));
        nameSuffixes.Add(new NameMeaning("mind", Meaning.spy, Meaning.biology));
        nameSuffixes.Add(new NameMeaning("gate", Meaning.spy));
        nameSuffixes.Add(new NameMeaning("tel", Meaning.spy));
        nameSuffixes.Add(new NameMeaning("com", Meaning.spy));
        return nameSuffixes;
    }

    /// <summary>
    /// One entry adds no text, so some names have no second word.
    /// </summary>
    protected virtual UnityScript.Lang.Array CreateNameSecondWords()
    {
        var nameSecondWords = new UnityScript.Lang.Array();
        nameSecondWords.Add(new NameMeaning(string.Empty, Meaning.nothing));
        nameSecondWords.Add(new NameMeaning(" Dynamics", Meaning.weapons));
        nameSecondWords.Add(new NameMeaning(" Munitions", Meaning.weapons));
        nameSecondWords.Add(new NameMeaning(" Defense", Meaning.weapons));
        nameSecondWords.Add(new NameMeaning(" Military", Meaning.weapons));
        nameSecondWords.Add(new NameMeaning(" Hardware", Meaning.weapons, Meaning.tech));
        nameSecondWords.Add(new NameMeaning(" Mechanics", Meaning.tech));
        nameSecondWords.Add(new NameMeaning(" Software", Meaning.tech));
        nameSecondWords.Add(new NameMeaning(" Chips", Meaning.tech));
        nameSecondWords.Add(new NameMeaning(" Silicon", Meaning.tech));
        nameSecondWords.Add(new NameMeaning(" Wetware", Meaning.tech));
        nameSecondWords.Add(new NameMeaning(" Genesis", Meaning.biology));
        nameSecondWords.Add(new NameMeaning(" Tracking", Meaning.spy));
        return nameSecondWords;
    }

    /// <summary>
    /// A third argument of true marks the postfix plural, which RandomName copies.
    /// </summary>
    protected virtual UnityScript.Lang.Array CreateNamePostfixes()
    {
        var namePostfixes = new UnityScript.Lang.Array();
        namePostfixes.Add(new NameMeaning(" Inc", Meaning.nothing, true));
        namePostfixes.Add(new NameMeaning(" LLC", Meaning.nothing));
        namePostfixes.Add(new NameMeaning(" Incorporated", Meaning.nothing, true));
        namePostfixes.Add(new NameMeaning(" Firm", Meaning.nothing));
        namePostfixes.Add(new NameMeaning(" Industries", Meaning.nothing, true));
        namePostfixes.Add(new NameMeaning(" Entity", Meaning.nothing));
        namePostfixes.Add(new NameMeaning(" Division", Meaning.nothing));
        namePostfixes.Add(new NameMeaning(" Arcology", Meaning.big));
        namePostfixes.Add(new NameMeaning(" Security", Meaning.weapons, true));
        namePostfixes.Add(new NameMeaning(" PMC", Meaning.weapons));
        namePostfixes.Add(new NameMeaning(" Bank", Meaning.money));
        namePostfixes.Add(new NameMeaning(" Securities", Meaning.money, true));
        namePostfixes.Add(new NameMeaning(" Exchange", Meaning.money));
        namePostfixes.Add(new NameMeaning(" Zaibatsu", Meaning.money, Meaning.big));
        return namePostfixes;
    }
}
