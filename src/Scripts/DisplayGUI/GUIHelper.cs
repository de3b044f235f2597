using UnityEngine;

/*
 * This class is used to assist with displaying various Unity GUI functions
 */
public static class GUIHelper
{
	/* Ensures a rect is fully displayed on the screen, not off the side.
	 */
	static public Rect ClampToScreen(Rect r) {
    	r.x = Mathf.Clamp(r.x, 0, Screen.width - r.width);
    	r.y = Mathf.Clamp(r.y, 0, Screen.height - r.height);
    	return r;
	}
	
	public static Color TintByRarity(Item item)
	{
		return item != null ? TintByRarity(item.getRarity()) : default(Color);	
	}
	
	public static Color TintByRarity(string tooltip)
	{
		if(tooltip.Contains(RarityType.Common.ToString()))
		{
			return TintByRarity(RarityType.Common);
		}
		else if(tooltip.Contains(RarityType.Uncommon.ToString()))
		{
			return TintByRarity(RarityType.Uncommon);
		}
		else if(tooltip.Contains(RarityType.Rare.ToString()))
		{
			return TintByRarity(RarityType.Rare);
		}
		else if(tooltip.Contains(RarityType.Set.ToString()))
		{
			return TintByRarity(RarityType.Set);
		}
		else if(tooltip.Contains(RarityType.Unique.ToString()))
		{
			return TintByRarity(RarityType.Unique);
		}
		return Color.cyan;		
	}
	
	public static Color TintByRarity(RarityType rarity)
	{
		var r = rarity;
		switch(r)
		{
		case RarityType.Common: return Color.white;
		case RarityType.Uncommon: return Color.cyan;
		case RarityType.Rare: return Color.yellow;
		case RarityType.Set: return Color.green;
		case RarityType.Unique: return Color.magenta;
		default: return Color.cyan;
		}
	}
	
	public static void DisplayToolTip(string _toolTip)
	{
		if(_toolTip != string.Empty)
		{
			//Depth for proper rendering
			GUI.depth = 0;
			GUI.backgroundColor = TintByRarity(_toolTip);
			//Ensure the tool tip window is in the screen	
			Rect tooltipRect = GUIHelper.ClampToScreen(
				new Rect(Input.mousePosition.x + 10, Screen.height - Input.mousePosition.y, 200, 275));
			GUILayout.BeginArea(tooltipRect);
			GUILayout.Box(_toolTip);
			GUILayout.EndArea();
		}
	}
	
	
	/*Used for the comparison tooltip stuff */
	public static void DisplayCompareToolTip(string _toolTip, string _compareToolTip, string _secondaryCompareToolTip)
	{
		if(_toolTip != string.Empty)
		{
			if(_compareToolTip != string.Empty || _secondaryCompareToolTip != string.Empty)
			{
			//Depth for proper rendering
			GUI.depth = 0;
				
			if(_compareToolTip != string.Empty && _secondaryCompareToolTip == string.Empty)
			{
				GUI.backgroundColor = TintByRarity(_compareToolTip);
				//Ensure the tool tip window is in the screen	
				Rect tooltipRect = GUIHelper.ClampToScreen(
					new Rect(Input.mousePosition.x + 210, Screen.height - Input.mousePosition.y, 200, 275));
				GUILayout.BeginArea(tooltipRect);
				GUILayout.Box(_compareToolTip);
				GUILayout.EndArea();
			}
			else if(_compareToolTip == string.Empty && _secondaryCompareToolTip != string.Empty)
			{
				GUI.backgroundColor = TintByRarity(_secondaryCompareToolTip);
				//Ensure the tool tip window is in the screen	
				Rect tooltipRect = GUIHelper.ClampToScreen(
					new Rect(Input.mousePosition.x + 210, Screen.height - Input.mousePosition.y, 200, 275));
				GUILayout.BeginArea(tooltipRect);
				GUILayout.Box(_secondaryCompareToolTip);
				GUILayout.EndArea();			
			}
			else if(_compareToolTip != string.Empty && _secondaryCompareToolTip != string.Empty)
			{
				GUI.backgroundColor = TintByRarity(_compareToolTip);
				//Ensure the tool tip window is in the screen	
				Rect tooltipRect = GUIHelper.ClampToScreen(
					new Rect(Input.mousePosition.x + 210, Screen.height - Input.mousePosition.y, 200, 275));
				GUILayout.BeginArea(tooltipRect);
				GUILayout.Box(_compareToolTip);
				GUILayout.EndArea();
				
				GUI.backgroundColor = TintByRarity(_secondaryCompareToolTip);
				//Ensure the tool tip window is in the screen	
				Rect tooltipRect1 = GUIHelper.ClampToScreen(
					new Rect(Input.mousePosition.x + 410, Screen.height - Input.mousePosition.y, 200, 275));
				GUILayout.BeginArea(tooltipRect1);
				GUILayout.Box(_secondaryCompareToolTip);
				GUILayout.EndArea();			
			}
		
			}
		}
	}
	
	//Displays the picked up item next to the mouse
	public static void DisplayPickedUpItem(Item item)
	{
		if(item == null) return;
		
		var size = 45;
		
		//Depth for proper rendering
		GUI.depth = 0;
		GUI.backgroundColor = TintByRarity(item);
		Rect toolTipRect = GUIHelper.ClampToScreen(new Rect(Input.mousePosition.x - (size * .5f),
												(Screen.height - Input.mousePosition.y) - (size * .5f),
												size, size));
		//Display the picked up item
		GUILayout.BeginArea(toolTipRect);
		GUILayout.Box(item.getIcon());
		GUILayout.EndArea();
	}
}
