/*
 * A fixed, green tutorial building. When it dies, it raises the player's XP to at least 50: XP 35
 * gets 15 added, and XP 60 gets 0. It then advances the tutorial whether or not a player is set.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class TutorialBuilding : BuildingManager
{
	public override void Awake()
	{
		base.Awake();
		Name = "Easy Target Manufacturers";
	}
	protected override void Randomize()
	{
	}
	public override Color getColor()
	{
		return Color.green;
	}
	protected override void Die()
	{
		base.Die();
		if ((bool)((UnityEngine.Object)Player))
		{
			int diff = Mathf.Max(0, 50 - ((InventoryControl)((Component)Player).GetComponent(typeof(InventoryControl))).GetXP());
			((Component)Player).SendMessage("AddXP", (object)diff, SendMessageOptions.DontRequireReceiver);
		}
		TutorialGUI.instance.SetState4();
	}
}
