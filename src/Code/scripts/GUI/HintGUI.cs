/*
 * Keeps a list of timed hint messages and draws them as a stack of pulsing boxes down the right
 * edge of the screen. Other code adds hints through the static instance with NewHint. OnGUI then
 * ages, prunes and draws the hints on each GUI pass, and advances a white-to-red colour cycle
 * shared by every box. Visibility is reread from preferences on every draw.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class HintGUI : MonoBehaviour
{
	
	[NonSerialized] public static HintGUI instance;
	
	public AudioClip HintSound;
	
	private bool _displayHints = true;
	private UnityScript.Lang.Array _hints = new UnityScript.Lang.Array();
	
	private GUISkin skin;
	
	private int spacer = 5;
	private int box_width = 300;
	private int box_height = 75;
	
	private Color boxColor = Color.white;
	
	private Color startColor = Color.white;
	private Color endColor = Color.red;
	
	private float colorDuration = 1f;
	private float colorTime;
	
	private bool colorUp = true;
	
	public virtual void Awake()
	{
		instance = ((HintGUI)(UnityEngine.Object.FindObjectOfType(typeof(HintGUI))));
		if (instance == null) {
			UnityEngine.Debug.Log("Could not locate a HintGUI object. \n" + "You must have exactly one HintGUI in the scene.");
		}
	}
	
	public virtual void OnApplicationQuit()
	{
		instance = null;
	}
	
	public virtual void Start()
	{
		HintGUI self;
		self = this;
		self.CheckDisplayHints();
	}
	
	public virtual void OnGUI()
	{
		HintGUI self;
		self = this;
		if (!(bool)(skin)) {
			skin = PrefabContainer.instance.getSolidSkin();
		}
		if ((bool)(skin)) {
			GUI.skin = skin;
		}
		GUI.backgroundColor = boxColor;
		DisplayHints();
		self.UpdateColor();
	}
	
	/// <summary>
	/// Hints show only when both the Hints and Display GUI preferences are true, and each defaults
	/// to true.
	/// </summary>
	private void CheckDisplayHints()
	{
		HintGUI self;
		self = this;
		bool b;
		b = ((bool)(PlayerPrefsX.GetBool("Hints", true)));
		if (b) {
			b = ((bool)(PlayerPrefsX.GetBool("Display GUI", true)));
		}
		self._displayHints = b;
	}
	
	public virtual void NewHint(string hint)
	{
		Hint newHint;
		newHint = new Hint(hint);
		_hints.Add(newHint);
		if (_displayHints) {
			SoundManager.Play(HintSound);
		}
	}
	
	public virtual void DisplayHints()
	{
		HintGUI self;
		self = this;
		self.CheckDisplayHints();
		// While hints are hidden their timers stop, so they stay queued until shown again.
		if (!_displayHints) {
			return;
		}
		int i = 0;
		Hint hint;
		for (; i < _hints.length; i++) {
			object entry = _hints[i];
			if (!(entry is Hint)) {
				entry = RuntimeServices.Coerce(entry, typeof(Hint));
			}
			hint = ((Hint)(entry));
			// OnGUI runs several times per frame for layout and input events, so the timer
			// advances only on Repaint to count each frame once.
			if (Event.current.type == EventType.Repaint)
				hint.timer = hint.timer + Time.deltaTime;
			if (!(hint.timer <= hint.timeout)) {
				_hints.Remove(hint);
				// Stepping back keeps the loop from skipping the entry that slid into the removed
				// slot.
				i--;
			}
		}
		i = 0;
		for (; i < _hints.length; i++) {
			object shown = _hints[i];
			if (!(shown is Hint)) {
				shown = RuntimeServices.Coerce(shown, typeof(Hint));
			}
			hint = ((Hint)(shown));
			// Box i sits i box heights plus i+1 spacers from the top, so the third box (i=2)
			// starts at y=165.
			Rect pos = new Rect(Screen.width - box_width - spacer, spacer * (i + 1) + box_height * i, box_width, box_height);
			pos = GUIHelper.ClampToScreen(pos);
			GUI.skin.box.wordWrap = true;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Box(pos, hint.text);
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			Rect closeRect = new Rect(pos.x + box_width - 20, pos.y, 20, 20);
			// The close button is offered only while play is not Running.
			if (GameStateMachine.instance.getstate() != GameState.Running && GUI.Button(closeRect, "x")) {
				_hints.Remove(hint);
				i--;
				SoundManager.Play(PrefabContainer.instance.getInventoryMoveSound());
			}
		}
	}
	
	private void UpdateColor()
	{
		if (colorUp) {
			boxColor = Color.Lerp(startColor, endColor, colorTime);
		} else {
			boxColor = Color.Lerp(endColor, startColor, colorTime);
		}
		// colorTime grows by deltaTime divided by colorDuration on each call. Once it reaches 1,
		// the lerp direction flips and it restarts at 0, so the boxes swing between white and red.
		if (!(bool)(colorTime >= 1)) {
			colorTime = colorTime + UnityEngine.Time.deltaTime / colorDuration;
		} else {
			colorUp = !colorUp;
			colorTime = 0;
		}
	}
}
