// The example: does what the engine and its editor would do for the game's scripts. It starts on
// a scene (SplashScreen when none is given), with the saved preferences in a folder (./save when
// none is given), then reads commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 1 ? args[1] : "save", args.Length > 0 ? args[0] : "SplashScreen");
		Console.WriteLine("scene " + Application.loadedLevelName + "; " + Host.Help);
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.WriteLine(Host.Run(line));
		PlayerPrefs.Save();
	}
}
