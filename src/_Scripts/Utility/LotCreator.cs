using UnityEngine;
using UnityScript.Lang;

public static class LotCreator
{
	private static int TERRAIN_SIZE = 256;
	private static int MIN_SIDE_LENGTH = 15;
	private static int MAX_SIDE_LENGTH = 50;
	private static int SMALL_BUILDING_RADIUS = 40;

	public static Array CreateLots(Vector3 TerrainCenter)
	{
		Array fancyArray;
		
		fancyArray = SplitLot( new Rect(TerrainCenter.x - TERRAIN_SIZE * 0.5f,TerrainCenter.z - TERRAIN_SIZE * 0.5f,TERRAIN_SIZE,TERRAIN_SIZE));
		
		return fancyArray;
	}

	private static Array SplitLot(Rect rect)
	{
		Array rectArray = new Array();
		
		if(Mathf.Abs(rect.x) < SMALL_BUILDING_RADIUS && Mathf.Abs(rect.y) < SMALL_BUILDING_RADIUS && rect.width > MIN_SIDE_LENGTH && rect.height > MIN_SIDE_LENGTH)
		{
			//do nothing. no one wants a building in the center
		}
		//if (one of the sides is 15 or less) OR (a side is 50 or more AND should probably not split) 
		else if(rect.width <= MIN_SIDE_LENGTH ||
				rect.height <= MIN_SIDE_LENGTH ||
				((rect.width >= MAX_SIDE_LENGTH || rect.height >= MAX_SIDE_LENGTH) && Random.Range(0, 2)==0))
		{
			//this is where we do stuff to make a building
			//using the lot as a guide
			rect.width -= 5;
			rect.height -= 5;
			
			int r = Random.Range(0,5);
			if(rect.width < 10 || rect.height < 10) r = Random.Range(0,4);
			
			if(r == 0) return rectArray;
				
			rectArray.Add(rect);		
		}
		else
		{			
			int choice = Random.Range(0, 2);
			
			if(rect.height > rect.width) choice = 0;
			else if(rect.width > rect.height) choice = 1;
			
			Rect r1 = new Rect();
			Rect r2 = new Rect();
			
			switch(choice)
			{
				case 0:
					//divide horizontally
					
					float midway = Mathf.Round(rect.height * 0.5f);
					
					r1 = new Rect(rect.x, rect.y, rect.width, midway);
					r2 = new Rect(rect.x, rect.y + midway, rect.width, rect.height - midway);
				break;
				case 1:
					//divide vertically
					
					float midway2 = Mathf.Round(rect.width * 0.5f);
					
					r1 = new Rect(rect.x, rect.y, midway2, rect.height);
					r2 = new Rect(rect.x + midway2, rect.y, rect.width - midway2, rect.height);
				break;
			}
			
			Array rectArray1 = SplitLot(r1);
			Array rectArray2 = SplitLot(r2);
			
			rectArray = rectArray1.Concat(rectArray2);
		}
		
		return rectArray;
	}
}
