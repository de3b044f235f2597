/*
 * Carries a hit's damage amount, its source transform and a critical flag, which the two-argument
 * constructor leaves false.
 */
using UnityEngine;

[System.Serializable]
public class DamagePacket
{
	public int Damage;
	public Transform Originator; 
	public bool Crit;
	
	public DamagePacket(int dmg, Transform whom)
	{
		Damage = dmg;
		Originator = whom;
	}
	
	public DamagePacket(int dmg, Transform whom, bool critical)
	{
		Damage = dmg;
		Originator = whom;
		Crit = critical;
	}
}
