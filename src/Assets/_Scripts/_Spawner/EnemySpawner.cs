/*
 * Spawns enemy waves at a building's spawn points. A Randomizer roll picks five size-1 enemies,
 * one size-10 enemy, or two size-3 enemies and one size-1 enemy, placed at consecutive spawn
 * points starting from a random one. Each new enemy then gets an affix roll from
 * EnemyAffixManager. SpawnOneEnemy scales health by size and the building's loot level, and gives
 * the enemy the building, the player and the building's color. The enemy stays inactive behind a
 * spawn indicator until a random delay passes. Start caches the Player-tagged transform every
 * enemy receives.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class EnemySpawner : MonoBehaviour
{
	public static EnemySpawner instance;
	
	public GameObject[] Enemies;
	public GameObject SpawnIndicator;
	
	private Transform Player;
	
	private float EnemyHealthVariation = 0.2f;
    
    public void OnApplicationQuit()
    {
        instance = null;
    }
    
    public void Start () {
		Player = GameObject.FindWithTag("Player").transform;
	}
	
	public Array SpawnEnemyWave (Transform building, Array SpawnPoints) {
		Array newEnemies = new Array();
	
		
		// The result of Randomizer.Choose over three values picks one of the three cases below.
		int rnd = Randomizer.Choose(new float[] { 5f, 1f, 2f });
		int spawnIndex = Random.Range(0, SpawnPoints.length);
		
		switch (rnd) {
		//5 individual mobs
		case 0:
			for (int x=0; x<5; x++) {
				newEnemies.Add(SpawnOneEnemy(building, (Vector3)SpawnPoints[spawnIndex]));
				// Wraps around the spawn points: with 3 points starting at index 2, five enemies
				// use points 2, 0, 1, 2, 0.
				spawnIndex = (spawnIndex + 1) % SpawnPoints.length;
			}
			break;
		//1 tough mob
		case 1:
			newEnemies.Add(SpawnOneEnemy(building, (Vector3)SpawnPoints[spawnIndex], 10));
			break;
		//3 individual mobs (2 medium, 1 weak)
		case 2:
			newEnemies.Add(SpawnOneEnemy(building, (Vector3)SpawnPoints[spawnIndex], 3));
			spawnIndex = (spawnIndex + 1) % SpawnPoints.length;
			newEnemies.Add(SpawnOneEnemy(building, (Vector3)SpawnPoints[spawnIndex], 3));
			spawnIndex = (spawnIndex + 1) % SpawnPoints.length;
			newEnemies.Add(SpawnOneEnemy(building, (Vector3)SpawnPoints[spawnIndex], 1));
			break;
		}
		
		//give each enemy a small chance of an affix here
		for (int x=0; x<newEnemies.length; x++) {
			// Affixes are rolled after all enemies exist, while each is still inactive, and every
			// affix is parented to its enemy.
			EnemyAffixManager.instance.SetAffix((GameObject) newEnemies[x]);
		}
		
		return newEnemies;
	}
	
	public GameObject SpawnOneEnemy (Transform building, Vector3 location) {
		// Single spawns default to size 1.
		return SpawnOneEnemy(building, location, 1);
	}
	
	public GameObject SpawnOneEnemy (Transform building, Vector3 location, int size) {
		BuildingManager script = (BuildingManager) building.GetComponent(typeof(BuildingManager));
		
		int rnd = Randomizer.Choose(new float[] { 3f, 1f });
		
		GameObject prefab = null;
		switch (rnd) {
		case 0:
			prefab = Enemies[0];
			break;
		case 1:
			prefab = Enemies[1];
			break;
		}
	
		GameObject newEnemy = SpawnManager.instance.Spawn(prefab, location, 0, 0);
		
		// Spawned enemies are kept under the spawner in the hierarchy.
		newEnemy.transform.parent = transform;
		
		EnemyAI aiScript = (EnemyAI) newEnemy.GetComponent(typeof(EnemyAI));
		// Health is size plus up to ±0.2 jitter, times the loot level, and at least 1. Size 3 at
		// loot level 10 gives 28 to 32 before the cast truncates it.
		float health = Mathf.Max(1, (size + Random.Range(-EnemyHealthVariation, EnemyHealthVariation)) * script.getLootLevel());
		aiScript.SetupHostileEnemy(building, Player, (int) health, script.getColor());
		// The enemy starts inactive and is switched on by EnableEnemyAfterWait after spawnDelay,
		// when the indicator is also destroyed.
		newEnemy.active = false;
		
		float spawnDelay = Random.Range(0.5f, 1.75f);
		
		
		StartCoroutine(EnableEnemyAfterWait(spawnDelay, newEnemy));
		
		GameObject indicator = SpawnManager.instance.Spawn(SpawnIndicator, location + new Vector3(0, 0.5f, 0), 0, 0);
		Destroy(indicator, spawnDelay);
		
		// The spawn sound is scheduled half a second before activation, but no earlier than 0.5
		// seconds: a delay of 0.8 plays it at 0.5.
		StartCoroutine(SoundManager.PlayAfterDelay(PrefabContainer.instance.getEnemySpawnSound(), Mathf.Max(0.5f, spawnDelay - 0.5f)));
		
		return newEnemy;
	}
	
	public IEnumerator EnableEnemyAfterWait (float delay, GameObject enemy) {
		yield return new WaitForSeconds(delay);
		
		// The enemy may have been destroyed during the wait, so it is checked before activation.
		if (enemy) enemy.active = true;
	}
	
	void Main(){
    // Stores the scene's EnemySpawner in instance and logs an error if none is found.
    instance = (EnemySpawner) FindObjectOfType(typeof(EnemySpawner));
    if (instance == null)
    {
        Debug.Log("Could not locate a EnemySpawner object. \n"+"You must have exactly one EnemySpawner in the scene.");
    }
}
}
