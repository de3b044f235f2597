/*
 * Serves effect prefab arrays from one scene object through a static instance. Awake sets the
 * instance and logs a message if none is found. OnApplicationQuit clears it.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class EffectContainer : MonoBehaviour
{
	[NonSerialized]
	public static EffectContainer instance;
	public GameObject[] EffectProjectiles;
	public GameObject[] EffectParticles;
	public GameObject[] EffectHelpers;
	public virtual void Awake()
	{
		instance = (EffectContainer)(object)FindObjectOfType(typeof(EffectContainer));
		if ((UnityEngine.Object)instance == (UnityEngine.Object)null)
		{
			Debug.Log(RuntimeServices.op_Addition("Could not locate a EffectContainer object.\n", "You must have exactly one EffectContainer in the scene."));
		}
	}
	public virtual void OnApplicationQuit()
	{
		instance = null;
	}
	public virtual GameObject getEffectProjectile(int index)
	{
		GameObject result_;
		// An index past the end is logged and falls back to element 0. For example, index 5 with 3
		// projectiles returns EffectProjectiles[0].
		if (this.EffectProjectiles.Length <= index)
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("EffectProjectiles index ", (object)index), " out of range!"));
			result_ = this.EffectProjectiles[0];
		}
		else
		{
			result_ = this.EffectProjectiles[index];
		}
		return result_;
	}
	public virtual GameObject getEffectParticle(int index)
	{
		GameObject result_;
		// Same fallback as for projectiles: an index past the end logs and returns the first
		// particle prefab.
		if (this.EffectParticles.Length <= index)
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("EffectParticles index ", (object)index), " out of range!"));
			result_ = this.EffectParticles[0];
		}
		else
		{
			result_ = this.EffectParticles[index];
		}
		return result_;
	}
	public virtual GameObject getEffectHelper(int index)
	{
		GameObject result_;
		// Same fallback again: an index past the end logs and returns the first helper prefab.
		if (this.EffectHelpers.Length <= index)
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("EffectHelpers index ", (object)index), " out of range!"));
			result_ = this.EffectHelpers[0];
		}
		else
		{
			result_ = this.EffectHelpers[index];
		}
		return result_;
	}
	public virtual void Main()
	{
	}
}
