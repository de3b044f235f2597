// The example's commands: typed stand-ins for the keyboard, the mouse, walking, the 3D view and the speakers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
	// The Input Manager's buttons for keys (Unity's project settings): key name -> button.
	static readonly Dictionary<string, string> KeyButtons = new Dictionary<string, string>
	{
		{ "I", "Inventory" }, { "E", "Inventory" }, { "T", "Talents" }, { "Escape", "Menu" }, { "Space", "Jump" },
		{ "LeftShift", "Sprint" }, { "1", "Ability 1" }, { "2", "Ability 2" }, { "3", "Ability 3" }, { "4", "Ability 4" }, { "5", "Ability 5" }
	};

	// Runs one command line; what it prints goes through Host.Output.
	public static void Run(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		string rest = string.Join(" ", w.Skip(1));
		if ((w[0] == "goto" || w[0] == "aim" || w[0] == "world") && Player() == null) { Host.Output("No player here"); return; }
		switch (w[0])
		{
			case "frames": Frames(int.Parse(w[1])); break;
			case "seconds": Frames((int)Math.Round(F(w[1]) / 0.02f)); break;
			case "press": Set(rest, true); Frames(1); Set(rest, false); Frames(1); break;
			case "hold": Set(rest, true); break;
			case "release": Set(rest, false); break;
			case "mouse": Input.SetMousePosition(F(w[1]), F(w[2])); break;
			case "click": Click("Fire1", w, null); break;
			case "rclick": Click("Fire2", w, null); break;
			case "shiftclick": Click("Fire1", w, "LeftShift"); break;
			case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
			case "look": Look(F(w[1]), F(w[2])); break;
			case "wheel": Input.SetMousePosition(F(w[1]), F(w[2])); Input.MoveMouse(0, 0, F(w[3])); Frames(1); break;
			case "goto": Goto(F(w[1]), F(w[2])); break;
			case "aim": Aim(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
			case "gui": Host.Output(GUI.Dump().TrimEnd('\n')); break;
			case "world": World(); break;
			case "sounds": Sounds(); break;
			default: Host.Output("Unknown command: " + line); break;
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Host.QuitRequested; i++)
			Host.Frame();
	}

	// A button by its name (Fire1, Menu, Ability 1 ...) or a key (F1, I, E, T, Escape ...) with its button.
	static void Set(string name, bool held)
	{
		string button;
		if (Enum.IsDefined(typeof(KeyCode), name))
			Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), name), held);
		if (KeyButtons.TryGetValue(name, out button))
			name = button;
		else if (name.Length == 1 || Enum.IsDefined(typeof(KeyCode), name))
		{
			if (held && name.Length == 1 && "WASD".IndexOf(name) < 0) Host.Output("No button for key " + name);
			return;
		}
		Input.SetButton(name, held);
		if (name == "Fire1" || name == "Fire2")
			Input.SetMouseButton(name == "Fire1" ? 0 : 1, held);
	}

	// The mouse button goes down at (x, y) for a frame and up the next, with its Fire button.
	static void Click(string button, string[] w, string key)
	{
		Input.SetMousePosition(F(w[1]), F(w[2]));
		if (key != null) Set(key, true);
		Set(button, true);
		Frames(1);
		Set(button, false);
		Frames(1);
		if (key != null) Set(key, false);
	}

	static void Drag(float x1, float y1, float x2, float y2)
	{
		Input.SetMousePosition(x1, y1);
		Set("Fire1", true);
		Frames(1);
		Input.SetMousePosition((x1 + x2) / 2, (y1 + y2) / 2);
		Frames(1);
		Input.SetMousePosition(x2, y2);
		Frames(1);
		Set("Fire1", false);
		Frames(1);
	}

	// The clips played since the last time, in order, each with its volume; repeats of one clip at one volume on its first line.
	static void Sounds()
	{
		var played = AudioSource.Played.Select((clip, i) => clip.name + " at " + AudioSource.PlayedVolumes[i].ToString("0.##", CultureInfo.InvariantCulture));
		foreach (var group in played.GroupBy(sound => sound))
			Host.Output(group.Key + (group.Count() > 1 ? " x" + group.Count() : ""));
		AudioSource.Played.Clear();
		AudioSource.PlayedVolumes.Clear();
	}

	static GameObject Player() { return GameObject.Find("Player"); }

	// Puts the player at (x, z), standing on the ground.
	static void Goto(float x, float z)
	{
		Transform player = Player().transform;
		player.position = new Vector3(x, player.position.y, z);
		Host.Output("Player at " + player.position);
	}

	// Turns the player (around y) and its camera (up and down) so the middle of the view looks at the point.
	static void Aim(Vector3 point)
	{
		Transform player = Player().transform;
		Transform cam = Camera.main.transform;
		Vector3 d = point - cam.position;
		float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
		float pitch = -Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg;
		player.rotation = Quaternion.Euler(0, yaw, 0);
		cam.localRotation = Quaternion.Euler(pitch, 0, 0);
		Host.Output("Aiming from " + cam.position + " along " + cam.forward);
	}

	// Moves the mouse by (dx right, dy up) for one frame without moving the pointer; the game turns the view.
	static void Look(float dx, float dy)
	{
		Input.MoveMouse(dx, dy, 0);
		Frames(1);
		Host.Output("Looking along " + Camera.main.transform.forward);
	}

	// The scene's categories, whose children are the world's things.
	static readonly string[] Categories = { "Buildings", "Temporary Objects", "EnemySpawner", "TerrainManager" };

	// The visible things within 150 m of the player, nearest first: root objects and the things in the scene's
	// categories, with a server's name; more than five alike are counted on one line.
	static void World()
	{
		Vector3 at = Player().transform.position;
		var near = UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
			.Where(t => t.parent == null ? !Categories.Contains(t.name) : t.parent.parent == null && Categories.Contains(t.parent.name))
			.Where(t => Vector3.Distance(t.position, at) <= 150 && (t.GetComponentInChildren(typeof(Renderer)) || t.GetComponentInChildren(typeof(Collider))))
			.OrderBy(t => Vector3.Distance(t.position, at));
		foreach (var group in near.GroupBy(Label))
		{
			int n = group.Count();
			foreach (Transform t in n > 5 ? group.Take(1) : group)
				Host.Output(string.Format(CultureInfo.InvariantCulture, "{0}{1} at {2} ({3:0} m)", Label(t), n > 5 ? " x" + n + ", nearest" : "", t.position, Vector3.Distance(t.position, at)));
		}
	}

	static string Label(Transform t)
	{
		BuildingManager building = (BuildingManager)t.GetComponent(typeof(BuildingManager));
		return building ? t.name + " \"" + building.getName() + "\"" : t.name;
	}
}
