/*
 * While the game is Running and the "Display GUI" preference is on, each OnGUI call casts a ray
 * from the centre of the main camera, shows an info panel at the top centre of the screen for
 * whatever it hits, and draws a crosshair at the screen centre. Mouseover resets the shared
 * _crosshair field to Normal and then sets it from the hit object's tag or components.
 * DisplayCrosshair runs right after it and reads that field to pick a texture. One-time hints go
 * out through HintGUI, each guarded by its own flag.
 */
using UnityEngine;

/// <summary>
/// DisplayCrosshair maps Hack to texture 1, Store to 2 (green), Info to 3, and both Enemy (red) and
/// Normal to texture 0.
/// </summary>
public enum CrosshairType {Normal,Hack,Enemy,Store,Info}

[System.Serializable]
public class MouseoverGUI : MonoBehaviour
{
	/// <summary>
	/// A value of -1 sets every bit, so by default the raycast can hit every layer.
	/// </summary>
	public LayerMask mask = -1;
	/// <summary>
	/// Every panel size in Awake is multiplied by this; with 2 the box is 240x70, spacer 20 and the
	/// bar 220x30.
	/// </summary>
	private int UI_Scale = 2;
	private int box_width;
	private int box_height;
	private int spacer;
	private int bar_width;
	private int bar_height;
	private float box_left_bound;
	private int box_top_bound;
	private float bar_left_bound;
	private int bar_top_bound;
	private GUISkin skin;
	
	public Texture2D[] CrosshairTexture;
	private int _crosshairHeight = 64;
	private int _crosshairWidth = 64;
	
	private CrosshairType _crosshair = CrosshairType.Normal;
	
	/// <summary>
	/// Store and Info crosshairs only appear when the ray's hit distance is at or below this many
	/// world units.
	/// </summary>
	private float _clickDistance = 5f;
	
	/// <summary>
	/// Each flag turns true the first time its hint is sent, so each hint appears at most once for
	/// the life of this component.
	/// </summary>
	private bool _haveDisplayedHackableHint = false;
	private bool _haveDisplayedEnemyHint = false;
	private bool _haveDisplayedEndBuildingHint = false;
	private bool _haveDisplayedStoreHint = false;
	
	Transform Player;

	public void Awake()
	{
		// With a 1280-wide screen: box_left_bound = 640 - 120 = 520, bar_left_bound = 530,
		// box_top_bound = 20, bar_top_bound = 40, so the 220-wide bar sits inside the 240-wide box
		// with a 10 px margin on each side.
		box_width = 120*UI_Scale;
		box_height = 35*UI_Scale;
		spacer = 10*UI_Scale;
		bar_width = box_width - spacer;
		bar_height = 15*UI_Scale;
		box_left_bound = Screen.width*0.5f - box_width*0.5f;
		box_top_bound = spacer;
		bar_left_bound = box_left_bound + spacer*0.5f;
		bar_top_bound = box_top_bound + spacer;
	}

	public void Start()
	{
		skin = PrefabContainer.instance.getSolidSkin();
		// Needs a scene object named "Player"; its InventoryControl later supplies the icebreaker
		// whose range decides the Hack crosshair.
		Player = GameObject.Find("Player").transform;
	}
	
	public void OnGUI()
	{
		if (skin) GUI.skin = skin;
		GUI.backgroundColor = Color.cyan;
		
		GameState gameState = GameStateMachine.instance.getstate();
		// GetBool defaults to true, so the GUI shows unless the preference was stored as false.
		if (gameState==GameState.Running && PlayerPrefsX.GetBool("Display GUI",true))
		{
			// Order matters: Mouseover must set _crosshair before DisplayCrosshair reads it in the
			// same call.
			Mouseover();
			DisplayCrosshair();
		}
	}
	
	void Mouseover()
	{
		// Recomputed on each call so the panel stays centred if the screen width changes after
		// Awake.
		box_left_bound = Screen.width*0.5f - box_width*0.5f;
		bar_left_bound = box_left_bound + spacer*0.5f;
		
		// Create ray from center of camera
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f,0.5f,0));
		
		RaycastHit hit = new RaycastHit();
		// Reset first so that a miss, or a hit that sets nothing, draws the Normal crosshair.
		_crosshair = CrosshairType.Normal;
		
		// Find objects hit by ray
		if (Physics.Raycast(ray,out hit,1000,mask.value))
		{
			// Display Enemy info for enemies
			if (hit.transform.CompareTag("Enemy"))
			{
				// Set before the EnemyAI check, so an Enemy-tagged object without EnemyAI still
				// gets the enemy crosshair but no panel.
				_crosshair = CrosshairType.Enemy; // change the crosshair to the enemy one
				
				EnemyAI enemyAI = hit.transform.GetComponent(typeof(EnemyAI)) as EnemyAI;
				if (!enemyAI) return;
				
				// The boxes drawn by DisplayEnemyHealth use this background colour.
				GUI.backgroundColor = enemyAI.GetColor();
					
				DisplayEnemyHealth(hit.transform);
				
				if (!_haveDisplayedEnemyHint)
				{
					_haveDisplayedEnemyHint = true;
					HintGUI.instance.NewHint("Protip:\nThe server is launching Black Ice to defend itself! Shoot at them to disable them.");
				}
			}
			else if (hit.transform.CompareTag("Hackable"))
			{
				// The building is looked up on the hit object's parent first, then on its
				// grandparent; if neither has one, nothing is drawn and the crosshair stays
				// Normal.
				BuildingManager buildingManager = hit.transform.parent.GetComponent(typeof(BuildingManager)) as BuildingManager;
				if (buildingManager == null)
				{
					buildingManager = hit.transform.parent.parent.GetComponent(typeof(BuildingManager)) as BuildingManager;
					if (buildingManager == null)
					{
						Debug.Log("Couldn't find building for hackable object: "+hit.transform);
						return;
					}
				}
				
				GUI.backgroundColor = buildingManager.getColor();
				
				DisplayBuildingDifficulty(buildingManager);
				
				if (!_haveDisplayedHackableHint)
				{
					_haveDisplayedHackableHint = true;
					HintGUI.instance.NewHint("Protip:\nAll around you are servers that you can hack. The bigger, the higher security - so try to find a small one, get close, and right click on it.");
				}
				
				// GetType() == typeof compares exact types, unlike the `is` test in
				// DisplayBuildingDifficulty.
				if (buildingManager.GetType()==typeof(EndBuildingManager) && !_haveDisplayedEndBuildingHint)
				{
					_haveDisplayedEndBuildingHint = true;
					HintGUI.instance.NewHint("Protip:\nYou found it - the goal of your quest, the end of the line.  Hack this server - Finality, Inc. - to win.");
				}
				
				if (buildingManager.GetType()==typeof(StoreBuilding) && !_haveDisplayedStoreHint)
				{
					_haveDisplayedStoreHint = true;
					HintGUI.instance.NewHint("Protip:\nYou found a store.  Go up to it and left click it to buy and sell items.");
				}
				
				Icebreaker icebreaker = (Player.GetComponent(typeof(InventoryControl)) as InventoryControl).GetIcebreaker();
				Vector3 hitPoint = hit.point;
				// Dropping y measures from the camera to the hit point's spot at y = 0. For
				// example, with the camera at (0,10,0) and a hit at (0,30,40), the distance is
				// sqrt(10²+40²) ≈ 41.2, which is then compared with the icebreaker range.
				hitPoint.y = 0;
				var farClipDistance = (hitPoint-Camera.main.transform.position).magnitude;
				// Priority runs Store within click distance, then an info terminal within click
				// distance, then Hack within icebreaker range; otherwise the crosshair stays
				// Normal. hit.distance is the true ray length, not the flattened distance.
				if (buildingManager.GetType()==typeof(StoreBuilding) && hit.distance<=_clickDistance)
				{
					_crosshair = CrosshairType.Store;
				}
				else if (hit.transform.parent.GetComponent(typeof(InfoTerminalManager)) as InfoTerminalManager && hit.distance<=_clickDistance)
				{
					_crosshair = CrosshairType.Info;
				}
				else if (icebreaker!=null && icebreaker.getRange()>=farClipDistance)
				{
					_crosshair = CrosshairType.Hack;
				}
			}
			else if (hit.transform.GetComponent(typeof(Effect)) as Effect)
			{
				// Only reached when the hit object is tagged neither Enemy nor Hackable.
				DisplayEffect(hit.transform);
			}
			else if (hit.transform.GetComponent(typeof(Powerup)) as Powerup)
			{
				DisplayPowerup(hit.transform);
			}
		}
	}
	
	void DisplayEnemyHealth(Transform enemyTransform)
	{
		EnemyAI enemyAI = enemyTransform.GetComponent(typeof(EnemyAI)) as EnemyAI;
		
		Color enemyColour = enemyAI.GetColor();
		string enemyName = enemyAI.GetName();
		int health = enemyAI.GetCurrentHealth();
		int MAX_HEALTH = enemyAI.GetMaxHealth();
		bool friendly = enemyAI.GetFriendly();
		
		int shield = 0;
		int MAX_SHIELD = 0;
		ShieldManager shieldManager = enemyAI.GetComponent(typeof(ShieldManager)) as ShieldManager;
		if (shieldManager)
		{
			shield = shieldManager.getCurrentShield();
			MAX_SHIELD = shieldManager.getMaxShield();
		}
		
		// Health and shield share the denominator MAX_HEALTH+MAX_SHIELD, so their segments fill
		// the bar side by side. For example, health 50/100 and shield 25/100 give 0.25 and 0.125,
		// so the health box is 55 px wide and the shield box is 27.5 px wide, starting at 55.
		float bar_percent = (float)health/(float)(MAX_HEALTH+MAX_SHIELD);
		float shield_percent = (float)shield/(float)(MAX_HEALTH+MAX_SHIELD);
		
		string friendlyString = string.Empty;
		if (friendly) friendlyString += " (Friendly)";
		
		
		GUI.color = enemyColour;
		GUI.Box(new Rect(box_left_bound,box_top_bound,box_width,box_height),enemyName+friendlyString);
		GUI.color = Color.red;
		
		// Negative health shows the DEREZZED label in place of the bar; zero health draws a
		// zero-width box labelled "0".
		if (bar_percent<0)
		{
			GUI.Label(new Rect(bar_left_bound+2*spacer,bar_top_bound+spacer*0.5f,bar_width,bar_height),"DEREZZED");
		}
		else
		{
			string bar_string = health + " / " + MAX_HEALTH;
			// Below 30% the box is too narrow for "x / y", so only the current value is shown.
			if (bar_percent<0.3f)
			{
				bar_string = health.ToString();
			}
			
			GUI.Box(new Rect(bar_left_bound,bar_top_bound,bar_width*bar_percent,bar_height),bar_string);
		}
		
		if (shield_percent>0)
		{
			GUI.color = Color.cyan;
			string shield_string = shield + " / " + MAX_SHIELD;
			if (shield_percent<0.3f) shield_string = shield.ToString();
			
			GUI.Box(new Rect(bar_left_bound+bar_width*bar_percent,bar_top_bound,bar_width*shield_percent,bar_height),shield_string);
		}
		
		string additionalEnemyText = string.Empty;
		EnemyAffix enemyAffix = enemyTransform.GetComponentInChildren(typeof(EnemyAffix)) as EnemyAffix;
		if (enemyAffix) additionalEnemyText += enemyAffix.GetDescription()+" ";
		
		// The alignment is changed on the shared skin and set back to UpperLeft afterwards, so
		// later labels are not centred.
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		// The 27 px offset is not multiplied by UI_Scale.
		GUI.Label(new Rect(bar_left_bound,bar_top_bound+27,bar_width,bar_height),additionalEnemyText);
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
	}
	
	void DisplayBuildingDifficulty(BuildingManager building)
	{
		string secString = building.getName();
		// `is` also matches subclasses of StoreBuilding.
		if (building is StoreBuilding) secString += "\nLeft click to shop!";
		GUI.Box(new Rect(box_left_bound,box_top_bound,box_width,box_height),secString);
		GUI.Label(new Rect(bar_left_bound+3*spacer,bar_top_bound+spacer*0.5f,bar_width,bar_height),"Hack Difficulty: "+building.getLootLevel());
	}
	
	void DisplayEffect(Transform tform)
	{
		var effect = tform.GetComponent(typeof(Effect)) as Effect;
		GUI.backgroundColor = effect.GetColor();
		// Effect and powerup panels are spacer*2 tall (40 px at scale 2), shorter than the enemy
		// and building box.
		GUI.Box(new Rect(box_left_bound,box_top_bound,box_width,spacer*2),effect.Description());
	}
	
	void DisplayPowerup(Transform tform)
	{
		var powerup = tform.GetComponent(typeof(Powerup)) as Powerup;
		GUI.backgroundColor = Color.cyan;
		GUI.Box(new Rect(box_left_bound,box_top_bound,box_width,spacer*2),powerup.GetName());
	}

	public void DisplayCrosshair()
	{
		GUI.color = Color.white;
		
		// Centres a 64x64 rect on screen, shifted 1 px right; CrosshairTexture needs at least four
		// entries for the Info case.
		var crosshairRect = new Rect(Screen.width*0.5f - _crosshairWidth*0.5f+1,Screen.height*0.5f - _crosshairHeight*0.5f,_crosshairWidth,_crosshairHeight);
		// Display the hacking crosshair if we're looking at something that can be hacked and are close enough
		if (_crosshair==CrosshairType.Hack)
		{ 
			GUI.Label(crosshairRect, CrosshairTexture[1]);
		}
		else if (_crosshair==CrosshairType.Enemy)
		{
			// GUI.color was just set to white, so restoring returns it to white.
			var oldGUIColor = GUI.color;
			GUI.color = Color.red;
			GUI.Label(crosshairRect, CrosshairTexture[0]);
			GUI.color = oldGUIColor;
		}
		else if (_crosshair==CrosshairType.Store)
		{
			var oldGUIColor = GUI.color;
			GUI.color = Color.green;
			GUI.Label(crosshairRect, CrosshairTexture[2]);
			GUI.color = oldGUIColor;
		}
		else if (_crosshair==CrosshairType.Info)
		{
			GUI.Label(crosshairRect, CrosshairTexture[3]);
		}
		else
		{
			GUI.Label(crosshairRect, CrosshairTexture[0]);
		}
	}
}
