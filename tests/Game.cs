using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game from the loading scene with its own save folder, as a player would, and reads the screen.
public class Game : IDisposable
{
	public Host host;
	public readonly StringWriter screen = new StringWriter();
	/// <summary>
	/// A fresh folder for each Game, so no test sees another's save.
	/// </summary>
	readonly string saves = Path.Combine(Path.GetTempPath(), "archive-tests-" + Guid.NewGuid().ToString("N"));

	public Game(int scene = 0)
	{
		// The folder must exist and be the data path before Start, or the first scene loads and
		// saves elsewhere.
		Directory.CreateDirectory(saves);
		Application.persistentDataPath = saves;
		// A fixed seed keeps the game's random choices the same on every run.
		UnityEngine.Random.Seed(7);
		// Output collects in screen, which the tests search and Dispose checks for exceptions.
		Console.SetOut(screen);
		Start(scene);
	}

	// Quits and starts the game again with the same saves.
	public Game Start(int scene = 0)
	{
		host = new Host(scene) { output = screen };
		host.Wait(1);
		return this;
	}

	public Game Do(params string[] commands)
	{
		foreach (string c in commands) host.Run(c);
		return this;
	}

	/// <summary>
	/// Null when nothing of that name is on screen; the tests rely on that.
	/// </summary>
	public static GameObject Shown(string name) { return Host.Find(name); }

	public T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }

	public NewUIDatabase Db { get { return Get<NewUIDatabase>("Database"); } }

	public EmotionManager Emotion { get { return Db.myEmotionManager; } }

	public string Text(string name) { return Get<Text>(name).text; }

	/// <summary>
	/// Fifteen seconds lets the title letters fade out and the desktop appear.
	/// </summary>
	public Game Begin() { return Do("click StartButton", "wait 15"); }

	public Game Continue() { return Start().Do("click ContinueButton", "wait 3"); }

	/// <summary>
	/// The loading bar is gone after 1.2 seconds.
	/// </summary>
	public Game Search(string query) { return Do("click SearchField", "type " + query, "key Return", "wait 1.2"); }

	/// <summary>
	/// The stub movie lasts 10 seconds; the extra 0.2 lets the player react to its end.
	/// </summary>
	public Game Watch(int thumb) { return Do("click Thumb[" + thumb + "]", "click Play", "wait 10.2"); }

	/// <summary>
	/// Gives the dataUID row whose column 8 holds the number as text, or -1 if no row does.
	/// </summary>
	public int Index(int clip)
	{
		for (int i = 0; i < Db.dataUID.Count; i++)
			if ((string)((System.Collections.ArrayList)Db.dataUID[i])[8] == clip.ToString()) return i;
		return -1;
	}

	// Marks watched, through the game's own bookkeeping, more than 108 clips and one of each plot flag,
	// then opens a clip's detail.
	public Game WatchAllThePlot()
	{
		foreach (int i in new[] { 37, 59, 74, 128 }) Db.MarkMovieWatched(i);
		// A clip marked again does not raise recordsRead, so this may run past index 108 before
		// the count reaches 109.
		for (int i = 0; Db.recordsRead < 109; i++) Db.MarkMovieWatched(i);
		return Search("glasshouse").Do("click Thumb[0]");
	}

	public bool SaveExists { get { return File.Exists(Path.Combine(saves, "SaveData.cjc")); } }

	public void Dispose()
	{
		// Restores the console before checking, so a failed assert does not leave output captured.
		// Any logged exception fails the test.
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Directory.Delete(saves, true);
		Assert.DoesNotContain("Exception", screen.ToString());
	}
}
