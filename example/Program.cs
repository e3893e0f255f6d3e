// The start: plays the game in a terminal. Builds the scenes, loads the menu, then runs the
// commands read from standard input, 50 frames a second (see Help).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	const string Help = @"commands (the game runs only while a command runs, at least one frame each):
  click NAME      tap the active object NAME
  press NAME      finger down on NAME; release NAME: finger up
  touch X Y       first finger down, or moved, at screen pixel X Y (origin bottom left; drag up
                  to walk forward, down to walk back, sideways to turn); lift: finger up
  key K           key K goes down (k: screenshot, into Data/Desktop in the save folder)
  state NAME      GameManager.ChangeState(GameState.NAME)
  wait S          run the game for S seconds
  show            print the screen (bearing: degrees right of the badger's heading)
  help, quit
options: --save DIR (or GAME_SAVE=DIR) keeps the saved game in DIR (default: save);
  --amazon plays the Amazon build (no analytics, the Amazon store address)";

	public static int Main (string[] args) {
		int i = Array.IndexOf (args, "--save");
		// --save takes the next argument. When --save is last or absent, GAME_SAVE is used
		// instead, and an empty or missing value falls back to "save". For example, "--save" alone
		// gives i = 0, and 0 + 1 is not below a length of 1.
		string save = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable ("GAME_SAVE");
		EngineHost.PersistentDataPath = string.IsNullOrEmpty (save) ? "save" : save;
		UserPrefs.isAmazonBuild = Array.IndexOf (args, "--amazon") >= 0;
		// The scenes must be registered before one can be loaded by name.
		Scenes.Register ();
		EngineHost.LoadScene ("MenuScene");
		// Runs the first 0.1 s, five frames at 50 a second, so the menu is built and running
		// before the first command is read.
		EngineHost.Run (0.1f);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine ()) != null) {
			// Splits into at most two parts: "touch 100 200" gives "touch" and "100 200", and a
			// blank line gives none.
			string[] w = line.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			if (w[0] == "quit")
				break;
			float seconds;
			try {
				seconds = Command (w[0], w.Length > 1 ? w[1].Trim () : "");
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
				Console.WriteLine ("bad command: " + line.Trim () + " (try help)");
				continue;
			}
			// Every command runs at least one frame, so "wait 0" or a negative wait still advances
			// the game by FrameTime.
			EngineHost.Run (Math.Max (seconds, EngineHost.FrameTime));
		}
		return 0;
	}

	// Runs one command; returns how long the game runs after it.
	static float Command (string command, string arg) {
		switch (command) {
		case "click":
		case "press":
		case "release":
			// Of the active objects with this name, the one latest in SceneObjects wins, so a name
			// shared by several objects reaches only that one.
			GameObject go = EngineHost.SceneObjects.LastOrDefault (g => g.name == arg && g.activeInHierarchy);
			if (go == null)
				Console.WriteLine ("no active object " + arg);
			else if (command == "release")
				// As the touch camera does, the finger up reaches the pressed object even if its collider went off.
				go.SendMessage ("OnPress", false, SendMessageOptions.DontRequireReceiver);
			else if (!(command == "click" ? EngineHost.Click (go) : EngineHost.Press (go, true)))
				Console.WriteLine ("nothing sent: the collider of " + arg + " is off");
			return 0f;
		case "touch":
			string[] xy = arg.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			EngineHost.Touch (Number (xy[0]), Number (xy[1]));
			return 0f;
		case "lift":
			EngineHost.Lift ();
			return 0f;
		case "key":
			EngineHost.KeyDown (arg);
			return 0f;
		case "state":
			// The state name matches without regard to case.
			SingeltonBase<GameManager>.Instance.ChangeState (Enum.Parse<GameManager.GameState> (arg, true));
			return 0f;
		case "wait":
			return Number (arg);
		case "show":
			Console.Write (Show.Screen ());
			return 0f;
		case "help":
			Console.WriteLine (Help);
			return 0f;
		}
		// Reached only by a command that no case matched; Main catches it and prints the bad
		// command line.
		throw new ArgumentException (command);
	}

	static float Number (string s) {
		// Uses the invariant culture, so "0.5" reads the same whatever the machine's locale.
		return float.Parse (s, CultureInfo.InvariantCulture);
	}
}
