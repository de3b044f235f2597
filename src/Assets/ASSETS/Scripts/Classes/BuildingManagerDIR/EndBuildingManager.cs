/*
 * A fixed, grey building that keeps the name set in Awake, because Randomize does nothing. When it
 * is destroyed it runs the base death logic and then puts the game into the won state.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class EndBuildingManager : BuildingManager
{
	private GameStateMachine GSM;
	public override void Awake()
	{
		base.Awake();
		GSM = GameObject.Find("GameState").GetComponent("GameStateMachine") as GameStateMachine;
		Name = "Finality, Incorporated";
	}
	protected override void Randomize()
	{
	}
	public override Color getColor()
	{
		return Color.grey;
	}
	protected override void Die()
	{
		base.Die();
		GSM.setstate_gamewon();
	}
}
