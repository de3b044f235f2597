/*
 * Gives freshly spawned enemies a random chance of one special affix, weighted by their max
 * health. The chosen affix prefab is spawned at the enemy and parented to it. A static instance
 * lets spawners reach the manager, and it is cleared on application quit.
 */
using UnityEngine;

[System.Serializable]
public class EnemyAffixManager : MonoBehaviour {
	public GameObject[] Affixes;
	
	public static EnemyAffixManager instance;
    
    public void OnApplicationQuit()
    {
        instance = null;
    }
	
	/// <summary>
	/// Rolls once per enemy. Health of 200 or more gives a 3 in 10 chance, since Random.Range(0,10)
	/// must land on 0, 1 or 2. Health above 50 gives a 3 in 20 chance, and 50 or less never gets an
	/// affix.
	/// </summary>
	public void SetAffix (GameObject enemy) {
		EnemyAI script = (EnemyAI) enemy.GetComponent(typeof(EnemyAI));
		
		int test;
		//hi enemies have more chances for special abilities
		if (script.GetMaxHealth() >= 200) {
			test = Random.Range(0, 10);
			switch(test) {
			case 0:
				SetupAffix(EnemyAffixes.BubbleShield, enemy);
				break;
			case 1:
				SetupAffix(EnemyAffixes.Minelayer, enemy);
				break;
			case 2:
                SetupAffix(EnemyAffixes.AcidSpitter, enemy);
				break;
		   }
		}
		else if (script.GetMaxHealth() > 50) {
			test = Random.Range(0, 20);
			switch(test) {
			case 0:
				SetupAffix(EnemyAffixes.BubbleShield, enemy);
				break;
			case 1:
				SetupAffix(EnemyAffixes.Minelayer, enemy);
				break;
			case 2:
                SetupAffix(EnemyAffixes.AcidSpitter, enemy);
				break;
		  }
		}
	}
	
	public void SetupAffix (EnemyAffixes index, GameObject enemy) {
		// The enum value is cast to an index into Affixes, so the array order must match
		// EnemyAffixes. Parenting matters because EnemyAffix.Start reads its host EnemyAI from
		// transform.parent.
		GameObject newEffect = SpawnManager.instance.Spawn(Affixes[(int)index], enemy.transform.position, 0, 0);
		newEffect.transform.parent = enemy.transform;
	}
	void Main(){
		// Looks up the scene's EnemyAffixManager, stores it in instance and logs an error if none
		// is found.
		instance = (EnemyAffixManager) FindObjectOfType(typeof(EnemyAffixManager));
        if (instance == null)
        {
            Debug.Log("Could not locate a EnemyAffixManager object. \n"+"You must have exactly one EnemyAffixManager in the scene.");
        }
	}
}
