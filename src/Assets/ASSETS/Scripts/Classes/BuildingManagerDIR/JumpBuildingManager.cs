/*
 * Places a building at the centre of a lot and gives it a fixed loot level of 50. An X or Z
 * coordinate that lands on an even number is moved by 0.5; for example, 40 becomes 40.5, while 41
 * and 40.3 stay. The bounding box starts as a zero-size box at the building's position. It then
 * grows to cover the renderer bounds of each child named "BuildingComponent".
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class JumpBuildingManager : BuildingManager
{
	public override void CreateRectBuildingGeometry(Rect rect)
	{
		transform.position = new Vector3(rect.center.x, 0.001f, rect.center.y);
		if (transform.position.x % 2 == 0)
		{
			float tempx = transform.position.x + 0.5f;
			Vector3 position = transform.position;
			position.x = tempx;
			transform.position = position;
		}
		if (transform.position.z % 2 == 0)
		{
			float tempz = transform.position.z + 0.5f;
			Vector3 position = transform.position;
			position.z = tempz;
			transform.position = position;
		}
		Bounds bound = new Bounds(transform.position, Vector3.zero);
		Component[] components = GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < components.Length; i++)
		{
			Component child = components[i];
			if ((UnityEngine.Object)child == (UnityEngine.Object)transform || ((UnityEngine.Object)child).name != "BuildingComponent")
			{
				continue;
			}
			bound.Encapsulate(child.renderer.bounds);
		}
		_boundingBox = bound;
		LootLevel = 50;
	}
}
