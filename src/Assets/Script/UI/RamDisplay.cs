/*
 * Draws the in-game heads-up display with Unity's immediate-mode GUI: the RAM, health and
 * experience bars, the player's coordinates, a level-up button and a hack countdown. OnGUI runs
 * every GUI event and first recomputes every size from the saved UI_Scale preference. It then
 * calls the Display methods that match the current GameStateMachine state. The player's transform,
 * inventory and abilities are looked up once in Awake, and the skin is fetched in Start. The
 * rectangles of the hack timer and of the unfilled part of the RAM bar are kept after each draw,
 * so other code can read them through GetHackRect and GetEmptyRamRect.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RamDisplay : MonoBehaviour
{
    private InventoryControl inventory;
    private AbilitiesManager AbilitiesManager;
    private Transform Player;
    public Texture2D RAM_Bar_Texture;
    public Texture2D HealthBarTexture;
    private LinkController link;
    public int UI_Scale = 2;
    private int box_width;
    private int box_height;
    private int spacer;
    private float bar_width;
    private int bar_height;
    private GUISkin skin;
    private int ABILITY_WINDOW_ID;
    private Rect _abilityWindowRect;
    private Rect _hackRect;
    private Rect _emptyRamRect;
    /// <summary>
    /// Set in Awake to whichever RamDisplay the scene search finds, and cleared on quit, so the
    /// static reference does not outlive the session.
    /// </summary>
    [NonSerialized]
    public static RamDisplay instance;

    /// <summary>
    /// Precomputes the layout for the default scale of 2, giving box 220x80, spacer 20, bar 170x30.
    /// OnGUI recomputes these values before anything is drawn.
    /// </summary>
    public RamDisplay()
    {
        box_width = 110 * UI_Scale;
        box_height = 40 * UI_Scale;
        spacer = 10 * UI_Scale;
        bar_width = box_width - 2.5f * spacer;
        bar_height = 15 * UI_Scale;
        ABILITY_WINDOW_ID = 31;
        _abilityWindowRect = new Rect(260, 1200, 10, 10);
        _hackRect = new Rect(0,0,0,0);
        _emptyRamRect = new Rect(0, 0, 0, 0);
    }

    public virtual void OnApplicationQuit()
    {
        instance = null;
    }

    public virtual void Awake()
    {
        // If the search finds nothing, the failure is only logged and the method goes on to the
        // player lookups.
        instance = (RamDisplay) UnityEngine.Object.FindObjectOfType(typeof (RamDisplay));
        if (instance == null)
        {
            UnityEngine.Debug.Log(RuntimeServices.op_Addition("Could not locate a RamDisplay object. \n", 
                "You must have exactly one RamDisplay in the scene."));
        }
        // Needs a GameObject named "Player" that carries InventoryControl and AbilitiesManager
        // components, because every Display method reads from them.
        Player = GameObject.Find("Player").transform;
        inventory = GameObject.Find("Player").GetComponent("InventoryControl") as InventoryControl;
        AbilitiesManager = ((AbilitiesManager) GameObject.Find("Player").GetComponent("AbilitiesManager"));
    }

    public virtual void Start()
    {
        skin = PrefabContainer.instance.getSolidSkin();
    }

    public virtual void OnGUI()
    {
        if (!GameStateMachine.instance || !PlayerPrefsX.GetBool("Display GUI", true))
            return;
        GUI.depth = 10;

        if (skin) GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        // The scale is re-read on every GUI call, so a changed preference resizes the HUD at once.
        // At scale 1 the box is 110x40, the spacer 10 and the bar 85 wide.
        UI_Scale = PlayerPrefs.GetInt("UI_Scale", 2);
        box_width = 110 * UI_Scale;
        box_height = 40 * UI_Scale;
        spacer = 10 * UI_Scale;
        bar_width = box_width - 2.5f * spacer;
        bar_height = 15 * UI_Scale;
        GameState a = GameStateMachine.instance.getstate();
        if (a == GameState.Running)
        {
            DisplayLocation();
            DisplayRAM();
            DisplayXP();
            DisplayHealth();
            GUI.backgroundColor = Color.cyan;
            // Resets the ability window's vertical position to 1200 on each Running frame.
            _abilityWindowRect.y = 1200;
        }
        // The level-up button also shows on the inventory screen, while the other bars show only
        // while the game is running.
        if (a == GameState.Running || a == GameState.Inventory)
            DisplayLevelUp();
        // The hack timer is not tied to a game state and shows whenever the inventory reports a
        // hack in progress.
        if (inventory.IsHacking)
            DisplayHackTimer();
    }

    public virtual void DisplayLocation()
    {
        // Anchored to the bottom edge: at scale 2 on a 1080-pixel screen, y is 1080-80-50 = 950.
        float a = Screen.height - box_height - 2.5f * spacer;
        int b = spacer;
        // The coordinates are truncated toward zero by the int cast, so 3.9 shows as 3 and -3.9 as
        // -3.
        int c = (int) Player.position.x;
        int d = (int) Player.position.y;
        int e = (int) Player.position.z;
        GUI.Box(new Rect(b, a, (float) box_width, (float) (spacer + 5)),
            RuntimeServices.op_Addition(
                RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition(
                        RuntimeServices.op_Addition(
                            RuntimeServices.op_Addition(
                                RuntimeServices.op_Addition("Location: (", c), ","), d), ","), e), ")"));
    }

    public virtual void DisplayCredits()
    {
        if (skin) GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        int a = Screen.height - box_height - 5 * spacer;
        int b = spacer;
        GUI.Box(new Rect(b, a, (float) box_width, (float) (spacer + 5)),
            RuntimeServices.op_Addition("Bitcreds: ", inventory.GetCredits()));
    }

    public virtual void DisplayHealth()
    {
        if (skin) GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        int a = Screen.height - box_height - 7 * spacer;
        int b = spacer;
        GUI.Box(new Rect(b, a, (float) box_width, (float) (spacer + 5)),
            RuntimeServices.op_Addition(RuntimeServices.op_Addition("Health: ", inventory.GetHealth()), " / ") +
            inventory.GetMaxHealth());
        float c = b + spacer / 2;
        float d = a + 2 * spacer;
        float current = inventory.GetHealth();
        float max = inventory.GetMaxHealth();
        // The ratio is clamped to 0..1 so the fill never runs past the bar or turns negative. For
        // example, 45/60 gives 0.75.
        float percent = Mathf.Clamp(UnityBuiltins.parseFloat(current) / UnityBuiltins.parseFloat(max), 0, 1);
        GUI.Box(new Rect(b, a, (float) box_width, (float) box_height),
            RuntimeServices.op_Addition(RuntimeServices.op_Addition("Health: ", current) + " / ", max));
        // The texture-coordinate width equals percent, so only that fraction of the texture's
        // width is drawn and it is not squeezed.
        GUI.DrawTextureWithTexCoords(new Rect(c, d, bar_width * percent, bar_height), HealthBarTexture,
            new Rect(c, d, percent, 1));
        // The percentage label sits 2 pixels past the end of the fill. At scale 2 and 75%, that is
        // c + 127.5 + 2.
        GUI.Label(new Rect(c + bar_width * percent + 2, d + spacer / 4, spacer * 2, bar_height),
            RuntimeServices.op_Addition(Mathf.Round(percent * 100), "%"));
    }

    /// <summary>
    /// Places the RAM box in the bottom-left corner, one spacer above the bottom edge. The bar is
    /// inset half a spacer from the left and two spacers from the top of the box.
    /// </summary>
    public virtual void DisplayRAM()
    {
        if (skin) GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        int a = spacer;
        int b = Screen.height - box_height - spacer;
        float c = a + spacer / 2;
        float d = b + 2 * spacer;
        float current = inventory.GetRAM();
        float max = inventory.GetMaxRAM();
        float percent = Mathf.Clamp(UnityBuiltins.parseFloat(current) / UnityBuiltins.parseFloat(max), 0, 1);
        GUI.Box(new Rect(a, b, (float) box_width, (float) box_height),
            RuntimeServices.op_Addition(RuntimeServices.op_Addition("RAM: ", current) + " / ", max));
        GUI.DrawTextureWithTexCoords(new Rect(c, d, bar_width * percent, bar_height), RAM_Bar_Texture,
            new Rect(c, d, percent, 1));
        // Kept for GetEmptyRamRect. The width is the unfilled share of the bar, but x starts at
        // the same point as the fill: at scale 2 and 25% RAM, that is 170*0.75 = 127.5 pixels from
        // c.
        _emptyRamRect = new Rect(c, d, (bar_width * (1-percent)), bar_height);
        GUI.Label(new Rect(c + bar_width * percent + 2, d + spacer / 4, spacer * 2, bar_height),
            RuntimeServices.op_Addition(Mathf.Round(percent * 100), "%"));

    }

    public virtual void DisplayXP()
    {
        if (skin) GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        // Sits right of the RAM column, one spacer past its edge. The box is a fixed 500x38
        // whatever the UI scale.
        int a = 2 * spacer + box_width;
        int b = Screen.height - 3 * spacer - 80;
        float c = a + spacer * 0.5f;
        int d = b + spacer;
        int e = 500;
        int f = 38;
        int g = e - spacer;
        int h = 15;
        GUI.Box(new Rect(a, b, e, f), String.Empty);
        int i = inventory.GetXP();
        int j = inventory.GetNextLevelXP();
        string k = RuntimeServices.op_Addition(
            RuntimeServices.op_Addition(
                RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level: ", inventory.GetLevel()),
                    "    Experience: "), i), " / ") + j;
        GUI.Label(new Rect(a + spacer * 0.5f, b, 500 - spacer * 0.5f, 30), k);
        // The fill fraction is XP over the XP for the next level. For example, 250/1000 gives
        // 0.25, so the bar is 480*0.25 = 120 pixels wide at scale 2.
        float l = UnityBuiltins.parseFloat(i) / UnityBuiltins.parseFloat(j);
        GUI.DrawTextureWithTexCoords(new Rect(c, d, g * l, h), PrefabContainer.instance.getIcon(0),
            new Rect(c, d, l * 20, 1));
    }

    public virtual void DisplayLevelUp()
    {
        if (skin) GUI.skin = skin;
        GUI.backgroundColor = Color.red;
        int a = inventory.GetTalentPoints();
        int b = inventory.GetAbilityPoints();
        // Hidden unless at least one talent or ability point is unspent.
        if (a <= 0 && b <= 0)
            return;
        int c = 80;
        int d = 60;
        float e = Screen.width - spacer * 0.5f - c;
        int f = Screen.height - 3 * spacer;
        GUI.Box(new Rect(e, f, c, d), "Level Up!");
        // The button shows only the talent-point count. Clicking it moves the game into the
        // leveling state.
        if (GUI.Button(new Rect(e + 5, f + 20, 70, 30), a.ToString()))
            GameStateMachine.instance.setstate_leveling();
    }

    public virtual void DisplayHackTimer()
    {
        if (skin) GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        // Finds the LinkController among the player's children on first use and reuses it after
        // that.
        if(!link)
            link = (LinkController) Player.GetComponentInChildren(typeof (LinkController));
        int width = 500;
        int height = 40;
        // Uses the same left edge as the experience box, so the timer lines up with it and sits
        // higher up.
        int x = 2 * spacer + 110 * UI_Scale;
        int y = Screen.height - (4 * spacer) - 65 - height;
        // Stored for GetHackRect. It changes only while a hack is in progress, so afterwards it
        // keeps the last drawn position.
        _hackRect = new Rect(x, y, width, height);
        float c = y + spacer;
        float d = (x + spacer * 0.5f);
        int e = width - 2 * spacer;
        int f = 15;
        float percent = Mathf.Clamp(UnityBuiltins.parseFloat(link.GetTimeRemaining()) / UnityBuiltins.parseFloat(link.GetHackLength()), 0, 1);
        float num = link.GetTimeRemaining();
        // Splits the remaining seconds into minutes and seconds. For example, 125.4 gives 2 and
        // 5.4, which formats as "02:05".
        float min = Mathf.Floor(num / 60);
        float sec = num % 60;
        String get = String.Format("{0:00}:{1:00}", min, sec);
        GUI.Box(new Rect(x, y, width, height), "Hack Time Remaining");
        GUI.DrawTextureWithTexCoords(new Rect(d, c, e * percent, f), HealthBarTexture,
            new Rect(d, c, percent, 1));
        GUI.Label(new Rect(d + e * percent + 2, c - 2, spacer * 2, 30), get);
    }

    private void AbilityWindow(int id)
    {
        if (skin) GUI.skin = skin;
        GUI.backgroundColor = Color.cyan;
        GUI.depth = 6;
        Ability[] a = AbilitiesManager.getEquippedAbilities();
        GUILayout.BeginHorizontal();
        // Draws one column per equipped slot. The slot index is cast to AbilitySlot for the label
        // under the button.
        for (int i = 0; i < a.Length; i++)
        {
            AbilitySlot AbilitySlot = (AbilitySlot) i;
            // Empty slots show icon 0 and a "Ability Slot" caption. An equipped ability replaces
            // them with its own icon and tooltip.
            Texture2D texture = PrefabContainer.instance.getIcon(0);
            string text = RuntimeServices.op_Addition("Ability Slot ", AbilitySlot);
            if (a[i] != null)
            {
                texture = a[i].getIcon();
                text = a[i].Tooltip();
            }
            GUILayout.BeginVertical();
            GUILayout.BeginHorizontal();
            if (GUILayout.Button(new GUIContent(texture, text)))
            {
            }
            GUILayout.Space(8);
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.Label(AbilitySlot.ToString());
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Holds zero until the first hack timer has been drawn.
    /// </summary>
    public virtual Rect GetHackRect()
    {
        return _hackRect;
    }

    /// <summary>
    /// Holds zero until DisplayRAM has run at least once.
    /// </summary>
    public virtual Rect GetEmptyRamRect()
    {
        return _emptyRamRect;
    }

    public virtual void Main()
    {
    }
}
