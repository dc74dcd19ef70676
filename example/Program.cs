// The start: it plays Unity's part for the scripts. It registers the levels, starts a server, loads
// the game world, and passes on the host actions that it reads from standard input, one a line.
using System;
using UnityEngine;

public static class Program {
	public static void Main (string[] args) {
		Levels.Register();
		ConnectMenu.isDedicated = Array.IndexOf(args, "--dedicated") >= 0;
		PlayerPrefs.SetString("Game Version", "1.0");
		PlayerPrefs.SetString("Player Name", "Player");
		Network.InitializeServer(32, 25000, false);
		Application.LoadLevel("gameworld");
		Host.Step();
		Host.Step();
		Show("start");
		string line;
		while (!Host.quitting && (line = Console.ReadLine()) != null) {
			string[] parts = line.Trim().Split(new[] { ' ' }, 2);
			string action = parts[0], value = parts.Length > 1 ? parts[1] : "";
			if (action == "click") Host.Click(value);
			else if (action == "press") Host.Press(value);
			else if (action == "key") Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), value));
			else if (action == "type") Host.Type(value);
			else if (action == "slide") Host.Slide(float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
			else if (action == "quit") Application.Quit();
			else if (action != "wait") continue;
			if (action == "wait") Host.Run(float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
			else Host.Step();
			Show(line);
		}
	}

	static void Show (string action) {
		Console.WriteLine("> " + action);
		foreach (GUIItem item in Host.screen) Console.WriteLine("    " + item);
		// No renderer: the player that this peer plays is named instead.
		GameObject player = GameObject.FindWithTag("MyPlayer");
		if (player) Console.WriteLine("    (player " + player.name + " at " + player.transform.position + ")");
	}
}
