using System;
using UnityEngine;

/// <summary>
/// dotnet run --project example [save file]: starts the game and reads commands from standard input,
/// one a line. At the end of input it quits as Escape on the main menu does.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Game.Boot(args.Length > 0 ? args[0] : "birds.prefs");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Game.Run(line);
		if (!Engine.quit)
		{
			Application.Quit();
			Engine.Frame();
		}
		Console.WriteLine("quit");
	}
}
