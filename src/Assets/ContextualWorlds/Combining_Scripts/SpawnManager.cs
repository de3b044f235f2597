/*
 * Instantiates prefabs at random points near a centre or on building lots, and parents buildings
 * under the scene's Buildings object. Spawn and SpawnReddit try a few random offsets and take the
 * first one far enough from the player. SpawnReddit also rejects spots whose renderer bounds
 * overlap bounds it recorded earlier. TerrainManager reaches this class through the static
 * instance, which is set only in Main.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

[Serializable]
public class SpawnManager : MonoBehaviour {

	bool CheckLineOfSight = false;	
	Transform Player;
	
	GameObject TemporaryCategory;
	
	GameObject BuildingsCategory;
	
	List<GameObject> ExistingGameObjects;
	
	List<Bounds> ExistingObjectBounds;


	public virtual void OnApplicationQuit() {
		instance = null;
	}
	
	public virtual void Awake () {
		
		TemporaryCategory = GameObject.Find("Temporary Objects");
		
		BuildingsCategory = GameObject.Find("Buildings");
		
		ExistingGameObjects = new List<GameObject>();
		ExistingObjectBounds = new List<Bounds>();
		
		Player = GameObject.FindWithTag("Player").transform;
	}
	
	
	public virtual GameObject Spawn (GameObject ObjectToSpawn, Vector3 SpawnCenter, int Radius, float MinDistanceToPlayer) 
	{
		var goodPosition = false;
		
		var position = new Vector3();
		int spawnAttempts = 5;
		
		//do-while a few times for good measure
		for(int i=0; i<spawnAttempts; i++) {
			position = SpawnCenter;
			// Integer Random.Range excludes the max, so each offset lies from -Radius to Radius -
			// 1.
			position += new Vector3(Random.Range(-Radius, Radius), 0, Random.Range(-Radius, Radius));
			 
			// If we pass this if statement, we are in position to keep going
			if(Vector3.Distance(position, Player.position) >= MinDistanceToPlayer) {
				var objInstance = (GameObject)Instantiate(ObjectToSpawn, position, Quaternion.identity);
				
				return objInstance;
			}
		}
		
		// Return null if we didn't find anything for whatever reason
		return null;
	}
	
	public virtual GameObject SpawnReddit (GameObject ToSpawn, Vector3 SpawnCenter, int Radius, float MinDistanceToPlayer) 
	{
		var obj = (GameObject)Instantiate(ToSpawn, Vector3.zero, Quaternion.identity);
		obj.transform.parent = BuildingsCategory.transform;
		var spawnAttempts = 5;
		
		// i runs from 0 to 5, giving six tries; the object is created once up front and moved on
		// each try.
		for(int i=0; i<=spawnAttempts; i++) {
			var position = SpawnCenter;
			var _x = Random.Range(-Radius, Radius);
			var _z = Random.Range(-Radius, Radius);
			position += new Vector3(_x, 0, _z);
			 
			// If we pass this if statement, we are in position to keep going
			if(Vector3.Distance(position, Player.position) >= MinDistanceToPlayer) {
				obj.transform.position = position;
				
				bool positionIsValid = false;
				
				Component[] rendererArray = obj.GetComponentsInChildren(typeof(Renderer));
							
				foreach(Bounds bounds in ExistingObjectBounds) {
					foreach(Renderer renderer in rendererArray) {
						if(bounds.Intersects(renderer.bounds)) {
							// positionIsValid turns true on any overlap with a recorded bound, and
							// that rejects the position.
							positionIsValid = true;
							break;							
						}
					}
				}
				
				if(!positionIsValid) {
					// An accepted object records every renderer's bounds, so later calls keep
					// clear of it.
					ExistingGameObjects.Add(obj);
					foreach(Renderer renderer in rendererArray) {
						ExistingObjectBounds.Add(renderer.bounds);
					}
					return obj;
				}
					
				else if(i==spawnAttempts) {
					// Whether the last try fails by overlap or by distance, the instance is
					// destroyed and null is returned.
					Destroy(obj);
					return null;
				}
			}
		}
		
		// Return null if we didn't find anything for whatever reason
		Destroy(obj);
		return null;
	}
	
	public virtual GameObject SpawnBuilding (GameObject ToSpawn, Rect rect) 
	{
		// Rect y maps to world z; the building sits at the rect centre, 0.01 above zero.
		var position = new Vector3(rect.center.x, 0.01f, rect.center.y);
		var building = (GameObject)Instantiate(ToSpawn, position, Quaternion.identity);
		building.transform.parent = BuildingsCategory.transform;
		
		// The prefab must carry a BuildingManager, which is handed the rect through
		// CreateRectBuildingGeometry.
		var managerScript = (BuildingManager)building.GetComponent(typeof(BuildingManager));
		
		managerScript.CreateRectBuildingGeometry(rect);

		return building;
	}
	
	[NonSerialized] static public SpawnManager instance;
	
	public virtual void Main ()
	{
		// instance is assigned only here, and SpawnManager.instance stays null until this runs.
		instance = (SpawnManager)FindObjectOfType(typeof(SpawnManager));
		if(instance == null)
			Debug.Log("Could not locate a SpawnManager object. \n" + "You must have exactly " +
			          "one SpawnManager in the scene.");
	}
}
