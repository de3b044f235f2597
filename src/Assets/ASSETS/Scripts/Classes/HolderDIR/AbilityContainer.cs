/*
 * This keeps the prefabs that abilities lay, reached through the static instance that Awake finds
 * in the scene and OnApplicationQuit clears. getAbilityParticle reads them by index, and the
 * example scene leaves indexes 0 and 1 null.
 */
using System;
using UnityEngine;

// Holds the prefabs that abilities and mines lay: 2 is the mine, 3 the spider mine
[Serializable]
public class AbilityContainer : MonoBehaviour
{
	[NonSerialized]
	public static AbilityContainer instance;
	public GameObject[] AbilityParticles;
	public virtual void Awake()
	{
		instance = (AbilityContainer)FindObjectOfType(typeof(AbilityContainer));
		if (instance == null)
		{
			Debug.Log("Could not locate a AbilityContainer object.\nYou must have exactly one AbilityContainer in the scene.");
		}
	}
	public virtual void OnApplicationQuit()
	{
		instance = null;
	}
	public virtual GameObject getAbilityParticle(int index)
	{
		// With four entries, an index of 4 or more logs a message and returns element 0 instead of
		// throwing.
		if (AbilityParticles.Length <= index)
		{
			Debug.Log("AbilityParticles index " + index + " out of range!");
			return AbilityParticles[0];
		}
		return AbilityParticles[index];
	}
}
