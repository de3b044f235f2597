// The example host: starts Black Ice at its main menu and plays it from typed commands.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	// dotnet run --project example [--prefs PATH] [COMMAND-FILE]
	public static void Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("BLACKICE_PREFS") ?? "blackice.prefs";
		string file = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else file = args[i];
		}
		TextReader input = file != null ? File.OpenText(file) : Console.In;
		bool echo = file != null || Console.IsInputRedirected;
		Scenes.Install(Path.GetFullPath(prefs));
		Host.Load("MainMenu");
		string line;
		while (!Host.QuitRequested && (line = input.ReadLine()) != null)
		{
			if (echo && line.Trim() != "") Console.WriteLine("> " + line.Trim());
			try { Commands.Run(line); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("Bad command: " + line); }
		}
	}
}
