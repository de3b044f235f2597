/*
 * Drives an info terminal placed on a building. Start looks up the BuildingManager on the parent
 * transform and builds a flavour sentence from that building's name, plural flag and name
 * meanings. It then scrolls the terminal screen's texture every 0.1 s while the game is Running.
 * OpenInfo hands this terminal to InfoGUI, which reads the sentence back through getText and
 * getParentBuilding. Awake must run before UpdateScreen because it finds the Screen child.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class InfoTerminalManager : MonoBehaviour
{
	/// <summary>
	/// Child transform named "Screen", found in Awake. Only its material's mainTextureScale is
	/// changed, by UpdateScreen.
	/// </summary>
	private Transform _screen;
	private BuildingManager _parentBuilding;
	private string _text;
	public InfoTerminalManager()
	{
		// Placeholder text that stays in place whenever GenerateText returns early because there
		// is no parent building.
		_text = "InfoTerminalDebugText";
	}
	public virtual void Awake()
	{
		_screen = transform.FindChild("Screen");
	}
	public virtual void Start()
	{
		// Only a terminal with a parent transform looks for a building. If the parent has no
		// BuildingManager, _parentBuilding stays null and GenerateText keeps the placeholder.
		if ((bool)((UnityEngine.Object)transform.parent))
		{
			_parentBuilding = ((BuildingManager)((Component)((Component)transform.parent).GetComponent(typeof(BuildingManager))));
		}
		GenerateText();
		// Starts immediately and repeats every 0.1 s, so the scroll speed does not depend on the
		// frame rate.
		InvokeRepeating("UpdateScreen", 0, 0.1f);
	}
	public virtual void UpdateScreen()
	{
		// The screen freezes in every other state, such as while the info or shop screen is open.
		if (GameStateMachine.instance.getstate() == GameState.Running)
		{
			Vector2 res = _screen.renderer.material.mainTextureScale;
			// Worked example: starting from 3, x reaches 7.2 after 14 ticks (about 1.4 s). That
			// exceeds 7, so x resets to 3 and y becomes a random integer from 1 to 4, because the
			// integer Range excludes 5.
			res.x += 0.3f;
			if (!(res.x <= 7))
			{
				res.x = 3;
				res.y = UnityEngine.Random.Range(1, 5);
			}
			_screen.renderer.material.mainTextureScale = res;
		}
	}
	public virtual string getText()
	{
		return _text;
	}
	public virtual BuildingManager getParentBuilding()
	{
		return _parentBuilding;
	}
	public virtual void OpenInfo()
	{
		// Registers this terminal with InfoGUI first and only then switches to the info state.
		InfoGUI.instance.setInfoTerminal(this);
		GameStateMachine.instance.setstate_info();
	}
	public virtual void GenerateText()
	{
		if (!(bool)((UnityEngine.Object)_parentBuilding))
		{
			return;
		}
		string name = _parentBuilding.getName();
		_text = string.Empty;
		// Non-plural names get "The " in front; plural names start the sentence with the bare
		// name.
		if (!_parentBuilding.getNameIsPlural())
		{
			_text = "The ";
		}
		_text = RuntimeServices.op_Addition(_text, RuntimeServices.op_Addition(name, " specializes in "));
		UnityScript.Lang.Array meanings = _parentBuilding.getNameMeanings();
		// Picks a starting meaning, then steps through the list with wrap-around for the verb,
		// adjective, noun and rumour. With one meaning, all four parts come from it; with two, the
		// parts alternate.
		int index = UnityEngine.Random.Range(0, 10) % meanings.length;
		Meaning m = (Meaning)meanings[index];
		// First slot is the verb. Example with meanings [tech, money] and start index 1: money
		// gives "purchasing ", tech gives "high-tech ", money gives "assets. ", and tech picks the
		// rumour, such as "tinker with outlawed AI.".
		switch (m)
		{
			case Meaning.big:
			{
				_text = RuntimeServices.op_Addition(_text, "constructing ");
				break;
			}
			case Meaning.small:
			{
				_text = RuntimeServices.op_Addition(_text, "micromanufacturing ");
				break;
			}
			case Meaning.space:
			{
				_text = RuntimeServices.op_Addition(_text, "orbiting ");
				break;
			}
			case Meaning.weapons:
			{
				_text = RuntimeServices.op_Addition(_text, "weaponizing ");
				break;
			}
			case Meaning.country:
			{
				_text = RuntimeServices.op_Addition(_text, "nationalizing ");
				break;
			}
			case Meaning.tech:
			{
				_text = RuntimeServices.op_Addition(_text, "designing ");
				break;
			}
			case Meaning.biology:
			{
				_text = RuntimeServices.op_Addition(_text, "growing ");
				break;
			}
			case Meaning.spy:
			{
				_text = RuntimeServices.op_Addition(_text, "uncovering ");
				break;
			}
			case Meaning.money:
			{
				_text = RuntimeServices.op_Addition(_text, "purchasing ");
				break;
			}
		}
		// Moves to the next meaning, wrapping to 0 past the end; this meaning chooses the
		// adjective.
		index = (index + 1) % meanings.length;
		m = (Meaning)meanings[index];
		switch (m)
		{
			case Meaning.big:
			{
				_text = RuntimeServices.op_Addition(_text, "giant ");
				break;
			}
			case Meaning.small:
			{
				_text = RuntimeServices.op_Addition(_text, "tiny ");
				break;
			}
			case Meaning.space:
			{
				_text = RuntimeServices.op_Addition(_text, "spaced-based ");
				break;
			}
			case Meaning.weapons:
			{
				_text = RuntimeServices.op_Addition(_text, "lethal ");
				break;
			}
			case Meaning.country:
			{
				_text = RuntimeServices.op_Addition(_text, "government ");
				break;
			}
			case Meaning.tech:
			{
				_text = RuntimeServices.op_Addition(_text, "high-tech ");
				break;
			}
			case Meaning.biology:
			{
				_text = RuntimeServices.op_Addition(_text, "biological ");
				break;
			}
			case Meaning.spy:
			{
				_text = RuntimeServices.op_Addition(_text, "sensitive ");
				break;
			}
			case Meaning.money:
			{
				_text = RuntimeServices.op_Addition(_text, "lucrative ");
				break;
			}
		}
		// The third meaning chooses the noun, which ends the first sentence with a period and a
		// space.
		index = (index + 1) % meanings.length;
		m = (Meaning)meanings[index];
		switch (m)
		{
			case Meaning.big:
			{
				_text = RuntimeServices.op_Addition(_text, "properties. ");
				break;
			}
			case Meaning.small:
			{
				_text = RuntimeServices.op_Addition(_text, "devices. ");
				break;
			}
			case Meaning.space:
			{
				_text = RuntimeServices.op_Addition(_text, "space stations. ");
				break;
			}
			case Meaning.weapons:
			{
				_text = RuntimeServices.op_Addition(_text, "arms. ");
				break;
			}
			case Meaning.tech:
			{
				_text = RuntimeServices.op_Addition(_text, "circuitry. ");
				break;
			}
			case Meaning.biology:
			{
				_text = RuntimeServices.op_Addition(_text, "wetware. ");
				break;
			}
			case Meaning.spy:
			{
				_text = RuntimeServices.op_Addition(_text, "information. ");
				break;
			}
			case Meaning.money:
			{
				_text = RuntimeServices.op_Addition(_text, "assets. ");
				break;
			}
			case Meaning.country:
			{
				_text = RuntimeServices.op_Addition(_text, "territory. ");
				break;
			}
		}
		_text = RuntimeServices.op_Addition(_text, "They are also rumored to ");
		// The fourth meaning chooses a list of three rumour endings.
		index = (index + 1) % meanings.length;
		m = (Meaning)meanings[index];
		string[] phrase = default(string[]);
		switch (m)
		{
			case Meaning.big:
			{
				phrase = new string[3]
				{
					"cause large-scale environmental devastation.", "be hiding a facility constructing giant robots.", "be researching a device that can cause targeted earthquakes of devastating magnitudes."
				};
				break;
			}
			case Meaning.small:
			{
				phrase = new string[3]
				{
					"attempt to control people via neuroimplants.", "have caused the Grey Plague.", "be the reason why everything tastes like chicken."
				};
				break;
			}
			case Meaning.space:
			{
				phrase = new string[3]
				{
					"be building an ion cannon.", "be getting reeeeeal weird up there in space.", "have secretly been in contact with aliens."
				};
				break;
			}
			case Meaning.weapons:
			{
				phrase = new string[3]
				{
					"provide assasins for hire.", "create weapons outlawed by the Protocol.", "conceal the harmful radioactive effects of their products."
				};
				break;
			}
			case Meaning.tech:
			{
				phrase = new string[3]
				{
					"tinker with outlawed AI.", "focus entirely on copying other corporation's technology.", "introduce faults into devices they send to certain ethnic groups."
				};
				break;
			}
			case Meaning.biology:
			{
				phrase = new string[3]
				{
					"harvest orphan organs.", "be controlled by gene-spliced lizard people.", "experiment with outlawed human cloning."
				};
				break;
			}
			case Meaning.spy:
			{
				phrase = new string[3]
				{
					"steal all manner of private data.", "steal information through their customer's optical and auditory implants.", "sell incriminating information on their own customers."
				};
				break;
			}
			case Meaning.money:
			{
				phrase = new string[3]
				{
					"require that people use their bodies as loan collateral.", "cause &quot;Natural&quot; disasters in order to gouge nearby populations.", "have been the ones who made the rent too damn high."
				};
				break;
			}
			case Meaning.country:
			{
				phrase = new string[3]
				{
					"foment rebellion in unfriendly nations and corporations.", "research horrifing new medical procedures on their own citizens.", "consider themselves perpetually at war with all other corporate entities."
				};
				break;
			}
		}
		// One of the three endings is chosen uniformly, so each call can give different text even
		// for the same building.
		_text = RuntimeServices.op_Addition(_text, phrase[UnityEngine.Random.Range(0, phrase.Length)]);
	}
	public virtual void Main()
	{
	}
}
