/*
 * Runs the leveling screen: while the game state is Leveling, it draws a stats window, a
 * talent-spending window and a shortcuts window, plus a tooltip and one-time hints. Talent
 * spending is staged. Plus and minus move points between TempTalentPoints and each talent's
 * currentPoints, and the inventory changes only on confirm. Confirm adds affix values, raises
 * allocated counts and deducts the spent points. Every way out goes through ExitGracefully, which
 * drops staged points and clears the read flags so the next visit re-reads the inventory totals.
 * Ability points are staged the same way in TempAssignedAbilities.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class LevelingGUI : MonoBehaviour
{
	/// <summary>
	/// Looked up on the object named Player in Awake, together with the abilities manager; the rest
	/// of the class uses both without null checks.
	/// </summary>
	private InventoryControl inventory;
	private GUISkin        skin;

	/// <summary>
	/// Tooltip captured on the Repaint pass by SetToolTip and drawn from OnGUI; an empty string
	/// means nothing is shown.
	/// </summary>
	private string  _toolTip = string.Empty;

	// Talents
	private int  TALENT_WINDOW_ID = 1;
	private Rect _talentWindowRect = new Rect (10, 10, 450, 100);

	/// <summary>
	/// When false, the next OnGUI copies the inventory's talent points into TempTalentPoints and
	/// recomputes the allocated counts; confirming or exiting sets it false again.
	/// </summary>
	private bool HaveReadTalentPoints = false;
	/// <summary>
	/// Unspent staged points: the minus button raises it and the plus button lowers it, and each
	/// move first checks that its source has at least one point, so neither side goes below zero.
	/// </summary>
	private int  TempTalentPoints;
	
	/// <summary>
	/// Talent objects built once in CreateTalents; their order here is the row order in the talent
	/// window.
	/// </summary>
	private UnityScript.Lang.Array Talents = new UnityScript.Lang.Array();

	private bool _needToConfirmTalents;
	private bool _spendTalents = true;

	// Abilities
	private int  ABILITY_WINDOW_ID = 3;
	private Rect _abilityWindowRect = new Rect (750, 10, 500, 20);

	private AbilitiesManager _abilitiesManager;
	
	private bool HaveReadAbilityPoints = false;
	private int  TempAbilityPoints;

	/// <summary>
	/// Staged levels per ability slot, indexed like getAbilities(); rebuilt as all zeros on each
	/// read and on exit.
	/// </summary>
	private int[] TempAssignedAbilities;

	private bool _needToConfirmAbilities;

	// Affix
	private int  AFFIX_WINDOW_ID = 2;
	private Rect _affixWindowRect = new Rect (520, 10, 250, 100);

	private bool _maximizeAffixWindow  = true;
	private Vector2 _affixScroll       = Vector2.zero;

	// Points
	private int  POINTS_WINDOW_ID = 4;
	private Rect _pointsWindowRect = new Rect (10, 10, 500, 100);
	
	// Return
	private int  RETURN_WINDOW_ID = 10;
	/// <summary>
	/// The 10 by 10 size is only a starting point; GUILayout.Window enlarges it to fit the three
	/// buttons.
	/// </summary>
	private Rect _returnWindowRect   = new Rect (10, 1200, 10, 10);

	// First Hints
	private bool _haveDisplayedConfirmHint = false;
	private bool _haveDisplayedTalentHint  = false;
	private bool _haveDisplayedAbilityHint = false;
	private bool _haveDisplayedNewAbilityHint = false;

	public void  Awake ()
	{
		inventory = (GameObject.Find("Player")).GetComponent("InventoryControl") as InventoryControl;
		_abilitiesManager = (GameObject.Find("Player")).GetComponent("AbilitiesManager") as AbilitiesManager;
		SetupTalents ();
	}

	public void  OnGUI ()
	{
		// OnGUI runs several times per frame, once per GUI event, so the read flags below make the
		// inventory reads happen once per visit instead of every pass.
		if (GameStateMachine.instance.getstate() == GameState.Leveling) {
			if (!skin) skin = PrefabContainer.instance.getSolidSkin();
			if (skin) GUI.skin = skin;

			// Read Talent Points
			if (!HaveReadTalentPoints) {
				TempTalentPoints = inventory.GetTalentPoints ();
				HaveReadTalentPoints = true;
				GetSpentTalentPoints ();
			}

			// Read Ability Points
			if (!HaveReadAbilityPoints) {
				TempAbilityPoints = inventory.GetAbilityPoints ();
				Ability[] abilities = _abilitiesManager.getAbilities ();
				TempAssignedAbilities = new int[abilities.Length];
				for (int i=0; i < abilities.Length; i++) TempAssignedAbilities[i] = 0;
				HaveReadAbilityPoints = true;
			}

			// Menu, Jump and Talents all return to play, while Inventory switches screens; both
			// paths discard staged points first.
			if (Input.GetButtonDown("Menu") || Input.GetButtonDown("Jump") || Input.GetButtonDown("Talents"))
				LeaveScreen ();
			else if (Input.GetButtonDown("Inventory")) {
				ExitGracefully ();
				GameStateMachine.instance.setstate_inventory();
			}

			GUI.backgroundColor = Color.cyan;

			// Affix Points
			_affixWindowRect = GUIHelper.ClampToScreen(GUILayout.Window(AFFIX_WINDOW_ID, _affixWindowRect, AffixWindow, "Total Stats"));

			_pointsWindowRect = GUIHelper.ClampToScreen(GUILayout.Window(POINTS_WINDOW_ID, _pointsWindowRect, PointsWindow, "Spend Talent Points"));
			_returnWindowRect = GUIHelper.ClampToScreen(GUILayout.Window(RETURN_WINDOW_ID, _returnWindowRect, ReturnWindow, "Shortcuts"));
			// The tooltip captured during the previous window pass is drawn after all windows.
			if (_toolTip != string.Empty) DisplayToolTip ();

			// Uses the inventory's live count rather than TempTalentPoints, so staging points does
			// not suppress or trigger the hint.
			if (!_haveDisplayedTalentHint && inventory.GetTalentPoints () != 0) {
				_haveDisplayedTalentHint = true;
				HintGUI.instance.NewHint("Protip:\nTalent points represent that you have become a better hacker.  To assign one, click the + next to a talent and then click confirm.");
			}
			
			if (!_haveDisplayedAbilityHint && inventory.GetAbilityPoints () != 0) {
				_haveDisplayedAbilityHint = true;
				HintGUI.instance.NewHint("Protip:\nAbility points represent you upgrading your software.  Click the 'Switch to Abilities' button to see them.");
			}
		}
	}

	void PointsWindow (int id) {
		this.TalentWindow (id);
	}

	private void  ExitGracefully ()
	{
		// Return talents
		int i=0;
		Talent thisTalent;
		// Staged points never touched the inventory, so clearing currentPoints and the read flag
		// is enough to undo them; the next read restores TempTalentPoints from the inventory.
		for (; i < Talents.length; i++) {
			thisTalent = Talents[i] as Talent;
			thisTalent.currentPoints = 0;
		}
		HaveReadTalentPoints = false;
		
		// Return abilities
		Ability[] abilities = _abilitiesManager.getAbilities ();
		TempAssignedAbilities = new int[abilities.Length];
		
		for (i=0; i < abilities.Length; i++) TempAssignedAbilities[i] = 0;
		
		HaveReadAbilityPoints = false;
	}

	private void  LeaveScreen ()
	{
		ExitGracefully ();
		GameStateMachine.instance.setstate_running();
	}

	private void  ReturnWindow (int id)
	{
		if (skin) GUI.skin = skin;
		
		GUI.backgroundColor = Color.cyan;
		GUI.depth = 10;

		GUILayout.BeginVertical();

		if (GUILayout.Button("Return"))
			LeaveScreen ();
		
		if (GUILayout.Button("Inventory")) {
			ExitGracefully ();
			GameStateMachine.instance.setstate_inventory();
		}
		
		if (GUILayout.Button("Menu")) {
			ExitGracefully ();
			GameStateMachine.instance.setstate_escapemenu();			
		}
		
		GUILayout.EndVertical ();

		GUI.DragWindow (new Rect(0, 0, 100000, 20));
	}

	private void  TalentWindow (int id)
	{
		if (skin) GUI.skin = skin;
		
		GUI.backgroundColor = Color.cyan;
		GUI.depth = 5;
		
		// Talent Points
		GUILayout.Label("Talent points to spend: " + TempTalentPoints);
		GUILayout.Label("------------------------------------------------------------");
		
		// Talents
		_needToConfirmTalents = false;
		
		for (int i=0; i < Talents.length; i++) {
			GUILayout.BeginHorizontal();
			Talent thisTalent = Talents[i] as Talent;
	
			// Shows the per-point amount beside the description, for example a row reading "5 Hack
			// Range".
			GUILayout.Label( string.Empty + thisTalent.amount + " " + thisTalent.description);
			
			GUILayout.FlexibleSpace ();
			if (GUILayout.Button(" - ")) {
				if (thisTalent.currentPoints >= 1) {
					thisTalent.currentPoints--;
					TempTalentPoints++;
				}
			}
			GUILayout.Label(string.Empty + thisTalent.currentPoints);
			
			// Preview for the tooltip: a current total of 20, an amount of 5 and 3 staged points
			// give 35.
			var afterPoints = inventory.GetAffixTotal(thisTalent.affix) + (thisTalent.currentPoints * thisTalent.amount);
			var tooltip = thisTalent.affix + "\nCurrent: " + inventory.GetAffixTotal(thisTalent.affix) + "\n";
			tooltip += "With Points: " + afterPoints;
			if (GUILayout.Button(new GUIContent(" + ", tooltip))) {
				// if we have enough talent points
				if (TempTalentPoints >= 1) {
					TempTalentPoints--;
					thisTalent.currentPoints++;
				}				
			}
			GUILayout.Label("Points spent: " + thisTalent.allocated);
			
			GUILayout.EndHorizontal();

			// Recomputed on every window pass, so the confirm button below turns red while any
			// talent still has staged points.
			if (thisTalent.currentPoints > 0) _needToConfirmTalents = true;
		}

		GUILayout.Label("------------------------------------------------------------");
		GUILayout.Label("Talent choices are permanent!");
		
		if (_needToConfirmTalents)
			GUI.backgroundColor = Color.red;
		else
			GUI.backgroundColor = Color.cyan;

		// Confirms talents and abilities together before leaving; because both confirms zero the
		// staged values, the ExitGracefully inside LeaveScreen has nothing left to discard.
		if (GUILayout.Button("Confirm Talents & Return")) {
			ConfirmTalents ();
			ConfirmAbilities ();
			LeaveScreen ();
		}

		// Called after all controls are drawn, so GUI.tooltip reflects whichever control in this
		// window is hovered.
		SetToolTip ();
		GUI.DragWindow (new Rect(0, 0, 100000, 20));
	}

	void ConfirmTalents ()
	{
		HaveReadTalentPoints = false;
		
		int talentsSpent = 0;
		
		for (int i = 0; i < Talents.length; i++) {
			var talent = Talents[i] as Talent;

			// Adds currentPoints times amount to the affix, so 2 points in Maximum Health (15
			// each) add 30.
			inventory.AddTalent (talent.affix, (talent.currentPoints * talent.amount));
			talentsSpent += talent.currentPoints;
			talent.allocated = talent.allocated + talent.currentPoints;
			talent.currentPoints = 0;

		}
		
		// Deducts from the inventory's current count by the number of points committed, not by
		// copying TempTalentPoints.
		inventory.SetTalentPoints (inventory.GetTalentPoints () - talentsSpent);
		
		HaveReadTalentPoints = false;
	}
	
	void ConfirmAbilities ()
	{			
		HaveReadAbilityPoints = false;
		
		int abilitiesSpent = 0;
		Ability[] abilities = _abilitiesManager.getAbilities ();
		
		for (int i = 0; i < abilities.Length; i++) {
			Ability ab = abilities[i];
			
			if (ab == null) {
				// no ability slot
				continue;
			}
			
			// Slots that hold an ability gain their staged levels, and the total is deducted from
			// the inventory's ability points after the loop.
			ab.addLevels (TempAssignedAbilities[i]);
			abilitiesSpent += TempAssignedAbilities[i];
			TempAssignedAbilities[i] = 0;
		}
		
		inventory.SetAbilityPoints (inventory.GetAbilityPoints () - abilitiesSpent);
		
		HaveReadAbilityPoints = false;
		
		// Fires only when more than one ability point was committed in a single confirm.
		if (!_haveDisplayedNewAbilityHint && abilitiesSpent > 1) {
			_haveDisplayedNewAbilityHint = true;
			HintGUI.instance.NewHint("Protip:\nTo assign a new ability, open your inventory with E or I and click on an ability slot on the hotbar.");
		}
	}
	
	private void  AffixWindow (int id)
	{
		if (skin) GUI.skin = skin;
		
		GUI.backgroundColor = Color.cyan;
		GUI.depth = 6;
		
		// Title bar row
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		
		if (_maximizeAffixWindow) {
			if (GUILayout.Button (" - ")) {
				_maximizeAffixWindow = false;
				// Dropping the height to 20 leaves only the title row; GUILayout.Window grows it
				// again when Expand brings the content back.
				_affixWindowRect.height = 20;
			}
		}
		else if (GUILayout.Button ("Expand")) {
			_maximizeAffixWindow = true;
		}
		
		GUILayout.EndHorizontal();
		
		if (_maximizeAffixWindow) {
			
			GUILayout.Label("Level: " + inventory.GetLevel());
			Item thisWeapon = inventory.Equipment[0];
			if (thisWeapon != null) {
				int dps = thisWeapon.getDPSFinal();
				if (dps > 0) GUILayout.Label("Left Click DPS: " + dps);
			}
			else GUILayout.Label("Equip an Item to Left Click to see stats here!");
			GUILayout.Label("Total Crit Chance: " + inventory.GetCritChance() + "%");
			// The crit multiplier is shown as a factor by dividing the stored value by 100.
			GUILayout.Label("Total Crit Multiplier: " + (inventory.GetCritMultiplier() / 100) + "x");
			// Converts the cooldown to a per-second rate rounded to two decimals: a cooldown of
			// 0.3 gives 3.333, times 100 is 333.33, which rounds to 333, shown as 3.33.
			float ramReturnRate = Mathf.Round(1 / inventory.GetRAMReturnCooldown() * 100.0f) / 100.0f;
			GUILayout.Label("RAM Regenerated Per Second: " + ramReturnRate);
			
			GUILayout.Space (12);
			
			GUILayout.Label("Stats Gained from Items & Talents:");
			
			_affixScroll = GUILayout.BeginScrollView (_affixScroll, GUILayout.Width(250), GUILayout.Height(360));
			
			// Iterates every Affix enum value, so each affix gets a row in the scroll view.
			var AffixTypes = System.Enum.GetValues(typeof(Affix));
			foreach (Affix affx in AffixTypes) {
				GUILayout.Label(affx + ": " + inventory.GetAffixTotal(affx));
			}
			GUILayout.EndScrollView ();
		}
		
		GUI.DragWindow (new Rect(0, 0, 100000, 20));
	}

	/// <summary>
	/// Runs in Awake, so the allocated counts already reflect the inventory before the first OnGUI.
	/// </summary>
	private void  SetupTalents ()
	{
		CreateTalents ();
		GetSpentTalentPoints ();
	}

	private void  CreateTalents ()
	{
		Talents.Add(new Talent("Faster Hack Speed", Affix.HackSpeed, 5));
		Talents.Add(new Talent("Hack Range", Affix.HackRange, 5));
		Talents.Add(new Talent("Percentage Weapon Damage", Affix.WeaponDamagePercentage, 5));
		Talents.Add(new Talent("Percent Faster Attack Speed", Affix.AttackSpeed, 8));
		Talents.Add(new Talent("Weapon Range", Affix.WeaponRange, 10));
		Talents.Add(new Talent("Critical Hit Chance", Affix.CritChance, 1));
		Talents.Add(new Talent("Accuracy", Affix.Accuracy, 1));
		Talents.Add(new Talent("Movement Speed", Affix.MovementSpeed, 8));
		Talents.Add(new Talent("Loot Find", Affix.LootFind, 15));
		Talents.Add(new Talent("Maximum Health", Affix.MaxHealth, 15));
		Talents.Add(new Talent("Maximum RAM", Affix.RAM, 5));
		Talents.Add (new Talent ("Faster RAM Return", Affix.FasterRAMReturn, 8));
	}

	private void  GetSpentTalentPoints ()
	{
		foreach (Talent talent in Talents) {
			// Recovers points spent by dividing the stored affix value by the per-point amount and
			// truncating, so a stored 37 with an amount of 15 gives 2.
			talent.allocated = (int) (UnityBuiltins.parseFloat(inventory.GetTalent(talent.affix)) / UnityBuiltins.parseFloat(talent.amount));
		}
	}

	private void  SetToolTip ()
	{
		// Updates only on Repaint, when GUI.tooltip holds the hovered control's text; on a change,
		// the old value is cleared and the new one is kept if it is non-empty.
		if  (Event.current.type == EventType.Repaint) {

			if (GUI.tooltip != _toolTip) {
				if (_toolTip != string.Empty) _toolTip = string.Empty;
				if (GUI.tooltip != string.Empty) _toolTip = GUI.tooltip;
			}
		}
	}

	private void  DisplayToolTip ()
	{
		if (skin) GUI.skin = skin;
		GUIHelper.DisplayToolTip (_toolTip);
	}

}
