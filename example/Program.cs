using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads the scene named by the argument (MainMenu by default) and runs frames from
/// standard input, a line at a time: "SECONDS KEY...", "click LABEL", "type TEXT" or "rpc NAME ARG".
/// After each line it prints what the last frame showed and the level loaded now.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Scenes.Register();
		Host.Load(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			if (words[0] == "click") {
				Host.click = rest;
				Host.Step(1 / 30f);
			} else if (words[0] == "type") {
				Host.typed = rest;
				Host.Step(1 / 30f);
			} else if (words[0] == "rpc") {
				string[] call = rest.Split(' ', 2);
				Host.Rpc(call[0], call.Skip(1).ToArray());
				Host.Step(1 / 30f);
			} else if (words[0] != "") {
				Host.Run(float.Parse(words[0], System.Globalization.CultureInfo.InvariantCulture),
					rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<KeyCode>).ToArray());
			}
			foreach (string shown in Host.shown)
				Console.WriteLine("  " + shown);
			Console.WriteLine("level: " + Application.loadedLevelName);
		}
	}
}
