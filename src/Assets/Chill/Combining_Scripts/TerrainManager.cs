/*
 * Builds a spreading field of copied terrain tiles around the player and fills them with
 * buildings. While the game state is Loading it waits ten frames, places the end building and
 * stores near the origin, fills the tiles around the player, then switches the state to Running.
 * From then on, each frame it finds the player's tile and clones StartingTerrain into any missing
 * neighbouring tile. Every placement is checked against ClearZones, a list of reserved rectangles,
 * and SpawnManager.instance does the instantiation.
 */
using System;
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

[Serializable]
public class TerrainManager : MonoBehaviour
{
	[NonSerialized] static public TerrainManager instance;
	
	//Adjustable from inspector
	public bool CreateBuildings = true;
	public Terrain StartingTerrain;
	public GameObject[] Buildings;
	public GameObject PlayerSave;
	int DelayForLoadingScreen;
	/// <summary>
	/// Stays false through loading, so the first tiles place their buildings in a single frame.
	/// Once it is true, new tiles spread their buildings over several frames, and the Running
	/// branch of Update begins checking tiles.
	/// </summary>
	bool UseCoroutine;
	
	//Transform	
    Transform 		Player;
	GameObject	    BuildingsCategory;	

	GameStateMachine GSM;

	//Private
	UnityScript.Lang.Array AllMyTerrain = new UnityScript.Lang.Array();
	UnityScript.Lang.Array ClearZones = new UnityScript.Lang.Array();
	/// <summary>
	/// Indices into Buildings, so the inspector array must hold the prefabs in this order: plain
	/// building, end, store, jump.
	/// </summary>
	enum BuildingIndex : int {Building, End, Store, Jump};
	
	//Awake
	public virtual void Awake () 
	{
		instance = (TerrainManager)FindObjectOfType(typeof(TerrainManager));
		if(instance == null)
			Debug.Log("Could not locate a TerrainManager object. \n" +  
			          "You have to have exactly one TerrainManager in the scene.");
		
        Player = GameObject.FindWithTag("Player").transform;
		BuildingsCategory = GameObject.Find("Buildings");
		GSM = (GameStateMachine)GameObject.Find("GameState").GetComponent("GameStateMachine");
	}
	
	public virtual void OnApplicationQuit () {
		instance = null;
	}
	
	// Start
	public virtual void Start() {
		CreateBuildings = PlayerPrefsX.GetBool("Spawn Buildings",true);
		if(!PlayerSaveManager.instance){
			Instantiate(PlayerSave, Vector3.zero, Quaternion.identity);
		}
	}
	
	//Don't make terrain until the game begins
	public virtual void Update() {
		var me = this;
		// Re-read every frame, so a changed preference applies to tiles created afterwards.
		CreateBuildings = PlayerPrefsX.GetBool("Spawn Buildings",true);
		if(GSM.getstate()==GameState.Running && UseCoroutine){
			me.CheckAndCreateTerrain_UnderPlayer();
		}else if(GSM.getstate()==GameState.Loading){
			// Counts ten Update calls, one per frame, before building anything.
			if(DelayForLoadingScreen < 10) {
				DelayForLoadingScreen++;
				return;
			}
			//Create some end stuff!
			var FakeZeroZero = new Vector3(0.0f,0.0f,0.0f);
			// Reserves a 20 by 20 square around the origin so nothing is placed on it.
			ClearZones.Add(new Rect(-10,-10,20,20));
			me.SpawnEndBuilding(FakeZeroZero, 200);
			me.SpawnStore(FakeZeroZero,40);
			me.SpawnStore(FakeZeroZero,100);
			me.SpawnStore(FakeZeroZero,100);

			if(CreateBuildings){
				me.SpawnBuildingsOnTerrain(StartingTerrain);
			}
			// Recorded before the neighbour pass, so TerrainExists reports a tile at this position
			// and no copy is made there.
			AllMyTerrain.push(StartingTerrain);
			me.CheckAndCreateTerrain_UnderPlayer();
			UseCoroutine = true;
			GSM.setstate_running();
		}
	}
	
	//Helper, used for initializing terrain
	void CheckAndCreateTerrain_UnderPlayer()
	{
		var me = this;
		var originX = StartingTerrain.transform.position.x;
		var originY = StartingTerrain.transform.position.z;
		var sizeX = StartingTerrain.terrainData.size.x;
		var sizeZ = StartingTerrain.terrainData.size.z;
		// Snaps the player to a tile corner by truncating to whole tile counts and adding the
		// start tile's origin. Example: tile width 500 and player x 1230 give xDiv 2 and xMod 1000
		// + originX.
		var xDiv = (int)(Player.position.x / sizeX);
		var xMod = (xDiv * sizeX) + originX;
		var zDiv = (int)(Player.position.z / sizeZ);
		var zMod = (zDiv * sizeZ) + originY;
		var plrPositionInCurTerrainSegment = new Vector3(xMod, StartingTerrain.transform.position.y, zMod);
		me.CheckAndCreateAdjacentTerrain(plrPositionInCurTerrainSegment);
	}
	
	//Helper, used for initializing terrain
	void CheckAndCreateAdjacentTerrain(Vector3 position)
	{
		var me = this;
		var x = StartingTerrain.terrainData.size.x;
		var y = StartingTerrain.terrainData.size.z;
		for(int i=-1; i<=1; i++)
		{
			for(int j=-1; j<=1; j++)
			{
				// The player's own tile is skipped; only the eight surrounding positions are
				// checked.
				if(i==0 && j==0) {
					continue;
				}
				
				var positionToCheck = new Vector3(position.x + (i*x), position.y, position.z + (j*y));
				if(!me.TerrainExists(positionToCheck))
					me.CreateTerrain (positionToCheck);
			}		
		}	
	}
	
	//Helper, used for initializing terrain
	bool TerrainExists(Vector3 pos)
	{
		for(int i=0; i<AllMyTerrain.length; i++){
			var terrain = (Terrain)AllMyTerrain[i];
			
			if(!terrain)
				continue;
			
			// Tiles match only when their corner positions are equal, so every tile must stay on
			// the grid that StartingTerrain sets.
			if(pos == terrain.transform.position)
				return true;
		}
		
		return false;
	}
	
	//Helper, used for initializing terrain
	void CreateTerrain(Vector3 position)
	{
		var me = this;
		var newTerrain = (Terrain)Instantiate(StartingTerrain, position, Quaternion.identity);
		newTerrain.transform.parent = transform;
		AllMyTerrain.push(newTerrain);
		
		if(CreateBuildings)
			me.SpawnBuildingsOnTerrain(newTerrain);
	}
	
	//Helper, used for initializing terrain
	void SpawnBuildingsOnTerrain(Terrain terrain) 
	{
		var me = this;

		var sizeX = terrain.terrainData.size.x;
		var sizeZ = terrain.terrainData.size.z;

		var terrainCenter = new Vector3(terrain.transform.position.x  + sizeX/2, terrain.transform.position.y + 0.1f, terrain.transform.position.z + sizeZ/2);
		
		// Determining ideal Radius from the size of the terrain. Just dividing by two from smaller side
		var radius = Mathf.Min(sizeX*0.5f, sizeZ*0.5f);
		
		// One building slot per 1000 square units; a 500 by 500 tile allows 250.
		var NumBuildingsOnTerrain = (int)((sizeX*sizeZ)/1000);
		// Only cloned tiles get three stores of their own; the starting tile's stores are placed
		// from Update.
		if(terrain != StartingTerrain) {
			me.SpawnStore(terrainCenter, (int)radius);
			me.SpawnStore(terrainCenter, (int)radius);
			me.SpawnStore(terrainCenter, (int)radius);
		}
		if(UseCoroutine) {
			StartCoroutine(me.SpawnBuildingsOnLots_Coroutine(NumBuildingsOnTerrain, terrainCenter, (int)radius));
		}else{
			me.SpawnBuildingsOnLots(NumBuildingsOnTerrain, terrainCenter, (int)radius);
		}
	}
	
	IEnumerator SpawnBuildingsOnLots_Coroutine(int NumBuildings, Vector3 TerrainCenter, int radius) 
	{
		var lots = LotCreator.CreateLots(TerrainCenter);

		// i counts lots tried, not buildings placed, so lots skipped below still use up slots.
		for(int i=0; i<Mathf.Min(NumBuildings, lots.length); i++) {
			if(i>=lots.length) {
				continue;
			}
			var rect = (Rect)lots[i];

			// Lots are never added to ClearZones, so buildings avoid only reserved zones, not each
			// other.
			if(!isClear(rect)) {
				continue;
			}

			var buildingToSpawn = Buildings[(int)BuildingIndex.Building];
			// Lots larger than 15 by 15 have a 1 in 20 chance of the jump building, since integer
			// Random.Range(0,20) returns 0 to 19.
			if(rect.width > 15 && rect.height > 15) {
				if(Random.Range(0,20)==0) {
					buildingToSpawn = Buildings[(int)BuildingIndex.Jump];
				}
			}
			SpawnManager.instance.SpawnBuilding(buildingToSpawn, rect);
			// Waits three frames after each building, so a tile fills over many frames.
			yield return null;
			yield return null;
			yield return null;
		}
	}
	
	void SpawnBuildingsOnLots(int NumBuildings, Vector3 TerrainCenter, int radius) 
	{
		var me = this;
		var lots = LotCreator.CreateLots(TerrainCenter);

		for(int i=0; i<Mathf.Min(NumBuildings, lots.length); i++) {
			if(i>=lots.length) {
				continue;
			}
			var rect = (Rect)lots[i];
			if(!me.isClear(rect)) {
				continue;
			}

			var buildingToSpawn = Buildings[(int)BuildingIndex.Building];
			if(rect.width > 15 && rect.height > 15)
				if(Random.Range(0,20)==0)
					buildingToSpawn = Buildings[(int)BuildingIndex.Jump];
			SpawnManager.instance.SpawnBuilding(buildingToSpawn, rect);
		}
	}
	
	void SpawnEndBuilding(Vector3 TerrainCenter, int radius) {
		var me = this;
		var spawnAttempts = 10;
		Rect rect = new Rect();
		
		for(int i=0; i<spawnAttempts; i++) {

			// A Rect's x and y are its corner, and y stands for world z. The offsets move that
			// corner, and the square is 50 by 50.
			rect = new Rect(TerrainCenter.x + Randomizer.RadiusWithDeadzone(radius, 75), TerrainCenter.z + Randomizer.RadiusWithDeadzone(radius, 75), 50, 50);
			if(me.isClear(rect)) {
				SpawnManager.instance.SpawnBuilding(Buildings[(int)BuildingIndex.End], rect);
				// The reserved zone is 10 units wider and taller, growing only toward larger x and
				// z because the corner stays put. If all ten attempts hit a zone, no end building
				// is placed.
				rect.width = rect.width + 10;
				rect.height = rect.height + 10;
				ClearZones.Add(rect);
				break;
			}
		}
	}
	
	void SpawnStore(Vector3 TerrainCenter, int radius) {
		var me = this;
		var spawnAttempts = 10;
		Rect rect = new Rect();
		
		for(int i=0; i<spawnAttempts; i++) {
			rect = new Rect(TerrainCenter.x + Randomizer.RadiusWithDeadzone(radius, 15), TerrainCenter.z + Randomizer.RadiusWithDeadzone(radius, 15), 10, 10);
			if(me.isClear(rect)) {
				SpawnManager.instance.SpawnBuilding(Buildings[(int)BuildingIndex.Store], rect);
				// Stores reserve 12 by 12, growing on the larger-x and larger-z sides; after ten
				// failed tries no store is placed.
				rect.width = rect.width + 2;
				rect.height = rect.height + 2;
				ClearZones.Add(rect);
				break;
			}
		}
	}
	
	bool isClear(Rect rect) {
		var me = this;
		for(int i=0; i<ClearZones.length; i++) {
			var arrayRect = (Rect)ClearZones[i];
			if(me.RectIntersect(rect, arrayRect))
				return false;
		}
		return true;
	}
	
	bool RectIntersect(Rect rect1, Rect rect2) {
		// Touching edges count as overlap: a rect ending at x 10 and one starting at x 10 give 10
		// < 10, which is false, so the result is true.
		if(rect1.x + rect1.width < rect2.x || rect2.x + rect2.width <rect1.x || rect1.y + rect1.height < rect2.y || rect2.y + rect2.height < rect1.y) return false; else return true;
	}
	
	public virtual void AddClearZone(Rect rect1) {
		ClearZones.Add(rect1);
	}
}
