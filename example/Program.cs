// Starts the game as the Unity player would: the loading scene (or `video`, the video texture scene), then one
// typed command a line from standard input until `quit`, the end of input, or the game quits.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		var host = new Host(args.Length > 0 && args[0] == "video" ? 2 : 0);
		host.Wait(1);
		string line;
		while (!host.quit && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			host.Run(line);
		}
	}
}
