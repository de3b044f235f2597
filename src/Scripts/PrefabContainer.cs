/*
 * Serves as a scene-wide lookup of designer-assigned prefabs, sounds, textures, a material and a
 * skin, reached through the static instance set in Awake. Most getters return the assigned field
 * directly. A few log when something is missing, and the indexed lookups fall back to the first
 * element rather than returning null.
 */
using UnityEngine;

[System.Serializable]
public class PrefabContainer : MonoBehaviour
{
	static public PrefabContainer instance;
	
	public GameObject[] Payloads;
	
	public GameObject[] Powerups;
	
	public Transform HackLink;
	public GameObject EndGameExplosionEffect;
	public GameObject FloatingText;
	public GameObject LevelUpParticle;
	
	public GameObject SpiderEnemy;
	
	public GameObject BulletHole;
	
	public GameObject Heal;
	
	public Material HackedBuildingMaterial;
	
	public AudioClip[] PremiumLaserSounds;
	public AudioClip BuildingHackedSound;
	public AudioClip InventoryMoveSound;
	public AudioClip GUIErrorSound;
	public AudioClip CoinSound;
	public AudioClip LevelUpSound;
	public AudioClip PlayerDamagedSound;
	public AudioClip PackageSound;
	public AudioClip ExplosionSound;
	public AudioClip ClickSound;
	public AudioClip DeleteSound;
	
	public AudioClip EnemySpawnSound;
	
	public Texture2D[] Icons;
	
	public Texture2D DamageFlashTexture;
	
	public GUISkin SolidSkin;
	
	public virtual void Awake()
	{
		// Finds whatever PrefabContainer the scene holds rather than assuming this one, and only
		// logs when none is found.
		instance = GameObject.FindObjectOfType(typeof(PrefabContainer)) as PrefabContainer;
		
		if (instance == null)
			Debug.Log ("Could not locate a PrefabContainer object. \n" + "You have to have exactly one PrefabContainer in the scene.");
	}
	
	public virtual void OnApplicationQuit()
	{
		instance = null;
	}
	
	/// <summary>
	/// Logs when unassigned but still returns the null reference to the caller.
	/// </summary>
	public virtual Transform getHackLink()
	{
		if(HackLink == null)
			Debug.Log("Couldn't find Hack Link!");
		
		return HackLink;
	}
	
	/// <summary>
	/// A null slot for the given payload index logs and returns slot 0 instead, so callers get the
	/// first payload as a default.
	/// </summary>
	public virtual GameObject getPayload(PayloadIndex i)
	{
		if(Payloads[(int)i] == null)
		{
			Debug.Log("Couldn't find PayloadIndex: " + i);
			return Payloads[0];
		}
		else return Payloads[(int)i];
	}
	
	/// <summary>
	/// Returns null both when the array is unassigned and, through the random picker, when it is
	/// empty.
	/// </summary>
	public virtual AudioClip getLaserSound()
	{
		if(PremiumLaserSounds == null)
		{
			Debug.Log("Couldn't find Premium Laser Sound!");
			return null;
		}
		else
		{
			return getRandomSoundFromArray(PremiumLaserSounds);
		}
	}
	
	/// <summary>
	/// Random.Range with integers excludes the upper bound, so three clips give an index of 0, 1 or
	/// 2; an empty array yields null.
	/// </summary>
	public virtual AudioClip getRandomSoundFromArray(AudioClip[] audioClipArray)
	{
		if(audioClipArray.Length <= 0)
			return null;
		
		int rand = Random.Range(0,audioClipArray.Length);
		return audioClipArray[rand];
	}
	
	public virtual GameObject getEndgameExplosion()
	{
		if(EndGameExplosionEffect == null)
			Debug.Log("Couldn't find EndGameExplosionEffect!");
			
		return EndGameExplosionEffect;
	}
	
	public virtual AudioClip getInventoryMoveSound()
	{
		return InventoryMoveSound;
	}
	
	public virtual AudioClip getGUIErrorSound()
	{
		return GUIErrorSound;
	}

	public virtual AudioClip getPackageSound()
	{
		return PackageSound;
	}
	
	public virtual AudioClip getCoinSound()
	{
		return CoinSound;
	}
	
	public virtual AudioClip getBuildingHackedSound()
	{
		return BuildingHackedSound;
	}
	
	public virtual GUISkin getSolidSkin()
	{
		return SolidSkin;
	}
	
	/// <summary>
	/// An index at or past the end logs and returns the first icon, so Icons needs at least one
	/// entry for that fallback.
	/// </summary>
	public virtual Texture2D getIcon(int index)
	{
		if(index >= Icons.Length)
		{
			Debug.Log("Index: " + index + " out of bounds for getIcon.");
			return Icons[0];
		}
		
		return Icons[index];
	}
	
	public virtual GameObject getFloatingText()
	{
		return FloatingText;
	}
	
	public virtual GameObject getLevelUpParticle()
	{
		return LevelUpParticle;
	}
	
	public virtual AudioClip getLevelUpSound()
	{
		return LevelUpSound;
	}
	
	public virtual GameObject getSpiderEnemy()
	{
		return SpiderEnemy;
	}
	
	public virtual Material getHackedBuildingMaterial()
	{
		return HackedBuildingMaterial;
	}
	
	public virtual AudioClip getPlayerDamagedSound()
	{
		return PlayerDamagedSound;
	}
	
	public virtual Texture2D getDamageFlashTexture()
	{
		return DamageFlashTexture;
	}
	
	public virtual AudioClip getExplosionSound()
	{
		return ExplosionSound;
	}
	
	public virtual AudioClip getClickSound()
	{
		return ClickSound;
	}
	
	public virtual AudioClip getEnemySpawnSound()
	{
		return EnemySpawnSound;
	}
	
	/// <summary>
	/// Same fallback as getIcon: an index at or past the end logs and returns the first powerup.
	/// </summary>
	public virtual GameObject getPowerup(int index)
	{
		if(index >= Powerups.Length)
		{
			Debug.Log("Index: " + index + " out of bounds for getPowerup.");
			return Powerups[0];
		}
		
		return Powerups[index];
	}
	
	public virtual GameObject getBulletHole()
	{
		return BulletHole;
	}
	
	public virtual AudioClip getDeleteSound()
	{
		return DeleteSound;
	}
    
    public virtual GameObject getHeal()
    {
        return Heal;
    }
}
