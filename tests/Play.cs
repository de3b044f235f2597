// Test helper: starts Black Ice through the example's scenes and drives it with the example's commands.
using System.Collections.Generic;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static readonly List<string> Log = new List<string>();

	// A fresh engine at the named scene, prefs in memory, a fixed random seed.
	public static void Start(string scene = "MainMenu", int seed = 1)
	{
		Host.Reset();
		Random.seed = seed;
		Scenes.Install();
		Log.Clear();
		Host.Output = Log.Add;
		Host.Load(scene);
		Run("frames 2");
	}

	// The game scene, laid out and Running.
	public static void Game(int seed = 1)
	{
		Start("main", seed);
		Run("seconds 1");
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run(line);
	}

	public static GameObject Player { get { return GameObject.Find("Player"); } }

	public static InventoryControl Inventory { get { return (InventoryControl)Player.GetComponent(typeof(InventoryControl)); } }

	// The first element drawn on the last frame whose text holds the given text, or null.
	public static GUI.Element Shown(string text)
	{
		return GUI.Drawn.Find(e => e.Text != null && e.Text.Contains(text));
	}

	// Clicks the middle of the element drawn with that text.
	public static void Click(string text)
	{
		Rect r = Shown(text).Rect;
		Run("click " + (int)(r.x + r.width / 2) + " " + (int)(r.y + r.height / 2));
	}

	// Clicks each element drawn with these texts (the one with just that text first) in turn, each on the screen the last click led to.
	public static void Choose(params string[] texts)
	{
		foreach (string text in texts)
		{
			Rect r = (GUI.Drawn.Find(e => e.Text == text) ?? Shown(text)).Rect;
			Run("click " + (int)(r.x + r.width / 2) + " " + (int)(r.y + r.height / 2), "frames 1");
		}
	}

	public static bool Logged(string text)
	{
		return Log.Exists(l => l.Contains(text));
	}
}
