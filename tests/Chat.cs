using Xunit;

public static class Chat
{
	// Marks watched, through the game's own bookkeeping, more than 108 clips and one of each plot flag.
	public static void WatchAllThePlot(Game g)
	{
		foreach (int i in new[] { 37, 59, 74, 128 }) g.Db.MarkMovieWatched(i);
		for (int i = 0; g.Db.recordsRead < 109; i++) g.Db.MarkMovieWatched(i);
		g.Search("glasshouse").Do("click Thumb[0]");
	}
}
