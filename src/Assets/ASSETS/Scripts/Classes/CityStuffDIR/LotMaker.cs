/*
 * Splits a terrain's area into rectangular building lots. The area is halved again and again
 * across its longer side, with a random side when both are equal, until a piece is smaller than
 * the minimum size. Each final piece shrinks by the road width and is kept if it is still at least
 * 5 on each side.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class LotMaker : MonoBehaviour
{
	private UnityScript.Lang.Array lots;
	public virtual void Start()
	{
		lots = new UnityScript.Lang.Array();
	}
	public virtual UnityScript.Lang.Array CreateLotsOnTerrain(Terrain terrain)
	{
		LotMaker self_ = this;
		// Reset on every call, so each call returns only the lots for this terrain.
		lots = new UnityScript.Lang.Array();
		float x = ((Component)terrain).transform.position.x;
		float y = ((Component)terrain).transform.position.z;
		float width = terrain.terrainData.size.x;
		float height = terrain.terrainData.size.z;
		// The terrain's X and Z become the rectangle's x and y.
		self_.CreateLotsFromRoads(new Rect(x, y, width, height));
		return lots;
	}
	private void CreateLotsOnRect(Rect rect)
	{
		LotMaker self_ = this;
		// In this variant, each cut falls at a random position within 5 of the middle, and each
		// final piece shrinks by 4 with no minimum size check.
		int min = 30;
		if (rect.width < min || !(rect.height >= min))
		{
			rect.width -= 4;
			rect.height -= 4;
			lots.Add(rect);
			return;
		}
		int split = UnityEngine.Random.Range(0, 2);
		if (!(rect.width <= rect.height))
		{
			split = 0;
		}
		else if (!(rect.height <= rect.width))
		{
			split = 1;
		}
		int buffer = 5;
		if (split == 0)
		{
			int mid = (int)(rect.width * 0.5f);
			// Integer Range excludes its maximum. For a width of 40, the mid is 20 and the cut
			// falls at 15 to 24.
			int pos = UnityEngine.Random.Range(mid - buffer, mid + buffer);
			Rect rect1 = new Rect(rect.x, rect.y, pos, rect.height);
			Rect rect2 = new Rect(rect.x + pos, rect.y, rect.width - pos, rect.height);
			self_.CreateLotsOnRect(rect1);
			self_.CreateLotsOnRect(rect2);
		}
		else if (split == 1)
		{
			int mid = (int)(rect.height * 0.5f);
			int pos = UnityEngine.Random.Range(mid - buffer, mid + buffer);
			Rect rect1 = new Rect(rect.x, rect.y, rect.width, pos);
			Rect rect2 = new Rect(rect.x, rect.y + pos, rect.width, rect.height - pos);
			self_.CreateLotsOnRect(rect1);
			self_.CreateLotsOnRect(rect2);
		}
	}
	private void CreateLotsFromRoads(Rect rect)
	{
		LotMaker self_ = this;
		int roadWidth = 10;
		int min = 33;
		int buffer = 5;
		// Pieces within 30 of the origin on either axis use a smaller minimum size of 20 instead
		// of 33, so lots there come out smaller.
		if (Mathf.Abs(rect.x) < 30 || !(Mathf.Abs(rect.y) >= 30))
		{
			min = 20;
		}
		if (rect.width < min || !(rect.height >= min))
		{
			// Shrinking width and height by 10 leaves road space on the far X and Z sides of each
			// piece. Pieces under 5 on either side are dropped.
			rect.width -= roadWidth;
			rect.height -= roadWidth;
			if (rect.width < buffer || !(rect.height >= buffer))
			{
				return;
			}
			lots.Add(rect);
			return;
		}
		int split = UnityEngine.Random.Range(0, 2);
		if (!(rect.width <= rect.height))
		{
			split = 0;
		}
		else if (!(rect.height <= rect.width))
		{
			split = 1;
		}
		if (split == 0)
		{
			// Example: a 100×60 rectangle far from the origin splits into two 50×60 pieces. Each
			// then splits across its height into two 50×30 pieces. Since 30 is under 33, each of
			// those becomes a 40×20 lot.
			int mid = (int)(rect.width * 0.5f);
			Rect rect1 = new Rect(rect.x, rect.y, mid, rect.height);
			Rect rect2 = new Rect(rect.x + mid, rect.y, rect.width - mid, rect.height);
			self_.CreateLotsFromRoads(rect1);
			self_.CreateLotsFromRoads(rect2);
		}
		else if (split == 1)
		{
			int mid = (int)(rect.height * 0.5f);
			Rect rect1 = new Rect(rect.x, rect.y, rect.width, mid);
			Rect rect2 = new Rect(rect.x, rect.y + mid, rect.width, rect.height - mid);
			self_.CreateLotsFromRoads(rect1);
			self_.CreateLotsFromRoads(rect2);
		}
	}
	private void VisualizeLots()
	{
		LotMaker self_ = this;
		for (int i = 0; i < lots.length; i++)
		{
			Rect rect = (Rect)lots[i];
			self_.CreateLineRenderer(rect);
		}
	}
	private void CreateLineRenderer(Rect rect)
	{
		// Draws the rectangle's outline at height 0.25. It uses five points, so the last point
		// closes the loop back to the first corner, and the outline goes under the "Temporary
		// Objects" object.
		int numVert = 4;
		GameObject obj = new GameObject("rect");
		LineRenderer lr = (LineRenderer)(object)obj.AddComponent(typeof(LineRenderer));
		lr.SetVertexCount(numVert + 1);
		lr.SetPosition(0, new Vector3(rect.x, 0.25f, rect.y));
		lr.SetPosition(1, new Vector3(rect.x + rect.width, 0.25f, rect.y));
		lr.SetPosition(2, new Vector3(rect.x + rect.width, 0.25f, rect.y + rect.height));
		lr.SetPosition(3, new Vector3(rect.x, 0.25f, rect.y + rect.height));
		lr.SetPosition(4, new Vector3(rect.x, 0.25f, rect.y));
		((Component)lr).transform.parent = GameObject.Find("Temporary Objects").transform;
	}
	public virtual void Main()
	{
	}
}
