using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game from the loading scene with an empty save folder, as a player would, and reads the screen.
public class Game : IDisposable
{
	public readonly Host host;
	public readonly StringWriter screen = new StringWriter();
	readonly string saves = Path.Combine(Path.GetTempPath(), "archive-tests-" + Guid.NewGuid().ToString("N"));

	public Game(int scene = 0)
	{
		Directory.CreateDirectory(saves);
		Application.persistentDataPath = saves;
		UnityEngine.Random.Seed(7);
		Console.SetOut(screen);
		host = new Host(scene) { output = screen };
		host.Wait(1);
	}

	public Game Do(params string[] commands)
	{
		foreach (string c in commands) host.Run(c);
		return this;
	}

	public T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }

	public NewUIDatabase Db { get { return Get<NewUIDatabase>("Database"); } }

	public string Text(string name) { return Get<Text>(name).text; }

	// Start a new game and wait for the desktop.
	public Game Begin() { return Do("click StartButton", "wait 16"); }

	public Game Search(string query) { return Do("click SearchField", "type " + query, "key Return", "wait 1.5"); }

	public string SavePath { get { return Path.Combine(saves, "SaveData.cjc"); } }

	public void Dispose()
	{
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Directory.Delete(saves, true);
	}
}
