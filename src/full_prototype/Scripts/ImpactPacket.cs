/*
 * Bundles a push direction, its force and the transform that caused it.
 */
using UnityEngine;

[System.Serializable]
public class ImpactPacket
{
	public Vector3 direction;
	public float force;
	public Transform originator; 
	
	public ImpactPacket(Vector3 dir, float f, Transform who)
	{
		direction = dir;
		force = f;
		originator = who;
	}
}
