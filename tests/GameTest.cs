// Test base: starts the game through the example's scene builders with a fresh save folder, and
// drives it as the example's commands do. Tests share the engine's static state, so they run one
// at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable {
	protected readonly StringWriter device = new StringWriter ();
	protected readonly StringWriter log = new StringWriter ();
	readonly TextWriter error = Console.Error;
	protected readonly string saveFolder = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));

	protected GameTest () {
		Console.SetError (log);
		EngineHost.Output = device;
		Restart ();
	}

	// A script that threw is logged and the frame goes on, as in the engine: that fails the test.
	public void Dispose () {
		EngineHost.Reset ();
		EngineHost.Output = null;
		Console.SetError (error);
		if (Directory.Exists (saveFolder))
			Directory.Delete (saveFolder, true);
		Assert.DoesNotContain ("Exception", log.ToString ());
	}

	// Starts again on the same save folder, as a new run of the program would.
	protected void Restart () {
		EngineHost.Reset ();
		// A new run reads the save file again: the prefs stand-in reloads when the folder changes.
		EngineHost.PersistentDataPath = saveFolder + "-none";
		PreviewLabs.PlayerPrefs.GetInt ("");
		EngineHost.PersistentDataPath = saveFolder;
		UserPrefs.Load ();
		Scenes.Register ();
		EngineHost.LoadScene ("MenuScene");
		EngineHost.Run (0.1f);
	}

	protected static GameObject Find (string name) {
		return EngineHost.SceneObjects.LastOrDefault (g => g.name == name && g.activeInHierarchy);
	}

	protected static bool Click (string name, float seconds = 0.1f) {
		GameObject go = Find (name);
		Assert.True (go != null, "no active object " + name);
		bool sent = EngineHost.Click (go);
		EngineHost.Run (seconds);
		return sent;
	}

	protected static string Label (string name) {
		return Find (name).GetComponent<UILabel> ().text;
	}

	protected static GameManager.GameState State {
		get { return SingeltonBase<GameManager>.Instance.GetCurrentGameState (); }
	}

	protected void Play () {
		Click ("btnPlay", 1f);
		Assert.Equal ("Test1 HB", EngineHost.LoadedScene);
	}
}
