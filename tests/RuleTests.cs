/*
 * Checks the game's rules one at a time, often by calling the database, emotion and board
 * components directly instead of clicking, so each rule is apart from the screen flow. Found runs
 * a search and counts the records the database kept, which is every match even where only five
 * thumbnails show. Some tests force fields such as finishedGame or the chat state, and the Board
 * helper lays out a mirror-game position before a move is made.
 */
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the jobs rest on: search, admin commands, saves, plot, chat, the mirror game, emotion and ducking.
public class RuleTests
{
	static int Found(Game g, string query) { return g.Search(query).Db.databaseData.Count; }

	[Fact]
	public void Search_matches_plural_and_es_forms_british_spellings_every_word_and_exact_phrases()
	{
		using (var g = new Game().Begin())
		{
			// Each pair finds the same clips with and without the plural ending, including the es
			// form of box.
			Assert.Equal(6, Found(g, "tattoo"));
			Assert.Equal(6, Found(g, "tattoos"));
			Assert.Equal(4, Found(g, "box"));
			Assert.Equal(4, Found(g, "boxes"));
			Assert.Equal(1, Found(g, "colors"));
			Assert.Equal(3, Found(g, "gray"));
			// Both words must match: tattoo swallow finds 3 of tattoo's 6.
			Assert.Equal(3, Found(g, "tattoo swallow"));
			// Unquoted, no comment finds 5; quoted with its full stop it finds 3, and a quoted
			// comment alone finds none, so a quoted phrase is not matched as a loose word.
			Assert.Equal(5, Found(g, "no comment"));
			Assert.Equal(3, Found(g, "\"No comment.\""));
			Assert.Equal(0, Found(g, "\"comment\""));
		}
	}

	[Fact]
	public void Unlocked_searches_show_every_thumbnail_without_the_limit_notice()
	{
		// XYZZY_1789 works without finishedGame; afterwards all 12 mirror matches are drawn and
		// the summary drops its access-limit sentence.
		using (var g = new Game().Begin().Search("XYZZY_1789").Search("mirror"))
		{
			Assert.Equal("12条目已找到。", g.Text("Summary"));
			Assert.Equal(12, Game.Shown("ResultPanel").transform.childCount);
		}
	}

	[Fact]
	public void Admin_delete_removes_the_save_and_restarts()
	{
		// The ferry search writes the save first, so admin_delete has a file to remove; the game
		// then restarts at a title with no ContinueButton.
		using (var g = new Game().Begin().Search("ferry"))
		{
			Assert.True(g.SaveExists);
			g.Search("admin_delete");
			Assert.False(g.SaveExists);
			Assert.NotNull(Game.Shown("StartButton"));
			Assert.Null(Game.Shown("ContinueButton"));
		}
	}

	[Fact]
	public void A_save_from_another_build_binds_to_this_builds_types_only_and_a_corrupt_one_lets_its_file_go()
	{
		// SaveData from any version of Assembly-CSharp is expected to bind to this build's type,
		// while a type from another assembly, even ArrayList, is refused with a
		// SerializationException.
		var binder = new VersionDeserializationBinder();
		Assert.Equal(typeof(SaveData), binder.BindToType("Assembly-CSharp, Version=1.2.3.4, Culture=neutral, PublicKeyToken=null", "SaveData"));
		Assert.Throws<SerializationException>(() => binder.BindToType("mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", "System.Collections.ArrayList"));
		using (var g = new Game())
		{
			// Plain text fails to load with a SerializationException; reopening the file
			// afterwards checks that Load released it despite the failure.
			string path = Path.Combine(Application.persistentDataPath, "Corrupt.cjc");
			File.WriteAllText(path, "not a save");
			Assert.Throws<SerializationException>(() => g.Db.mySaveController.Load(path));
			File.Open(path, FileMode.Open).Close();
		}
	}

	[Fact]
	public void Plot_clips_set_their_flag_and_change_the_music_track_once()
	{
		using (var g = new Game().Begin())
		{
			// Clip 128 sets the fifth plot flag and moves the ducked music to track 4, stopping
			// track 0; clip 37 then moves it to track 1.
			g.Db.MarkMovieWatched(128);
			Assert.Equal(new[] { 0, 0, 0, 0, 1 }, g.Db.plotFlags);
			Assert.Same(g.Db.musicArray[4], g.Emotion.musicForDucking);
			Assert.True(g.Db.musicArray[4].isPlaying);
			Assert.False(g.Db.musicArray[0].isPlaying);
			g.Db.MarkMovieWatched(37);
			Assert.Same(g.Db.musicArray[1], g.Emotion.musicForDucking);
			// Marking 37 again adds no record: recordsRead stays 2 and the plot score counts the 2
			// flags set.
			g.Db.MarkMovieWatched(37);
			Assert.Equal(2, g.Db.recordsRead);
			Assert.Equal(2, g.Db.PlotScore());
		}
	}

	[Fact]
	public void Half_of_the_clips_earns_the_50_percent_achievement()
	{
		using (var g = new Game().Begin())
		{
			// With 271 clips half is 135.5, so 135 watched is not enough and the 136th unlocks the
			// achievement; the clips stat follows the count to 136.
			for (int i = 0; i < 135; i++) g.Db.MarkMovieWatched(i);
			var steam = g.Get<SteamStatsAndAchievements>("Steam");
			Assert.DoesNotContain("Achievement_50Percent", steam.unlocked);
			g.Db.MarkMovieWatched(135);
			Assert.Contains("Achievement_50Percent", steam.unlocked);
			Assert.Equal(136, steam.clips);
		}
	}

	[Fact]
	public void Chat_icon_needs_more_than_108_clips_and_all_five_flags()
	{
		using (var g = new Game().Begin())
		{
			// Clips 0 to 108 make 109 records, past 108, yet the icon stays hidden; adding 128 and
			// 137 supplies the remaining flags the icon also needs.
			for (int i = 0; i < 109; i++) g.Db.MarkMovieWatched(i);
			g.Db.CheckScore();
			Assert.False(g.Db.chatIcon.gameObject.activeSelf);
			foreach (int i in new[] { 128, 137 }) g.Db.MarkMovieWatched(i);
			g.Db.CheckScore();
			Assert.True(g.Db.chatIcon.gameObject.activeSelf);
		}
	}

	[Fact]
	public void Chat_takes_only_letters_of_an_answer_ignores_an_empty_one_and_pings_again_after_a_reboot()
	{
		using (var g = new Game().Begin())
		{
			g.WatchAllThePlot();
			// The answer xN is expected to be read by its letters as a no, shown later as the
			// player's nope line, leaving FirstPing with waitingForResponse at 2.
			g.Do("click CloseDetail", "wait 2", "click ChatIcon", "wait 0.5", "type xN", "key Return");
			var chat = g.Db.chatWindow.GetComponent<ChatBox>();
			Assert.Equal("FirstPing", chat.state);
			Assert.Equal(2, chat.waitingForResponse);
			// 3.5 units later the chat asks for a reboot; an empty Return in the chat field is
			// expected to change nothing but leave waitingForResponse at 99.
			g.Do("wait 3.5");
			Assert.Equal("NeedsReboot", chat.state);
			Assert.NotNull(Game.Shown("ChatButton"));
			g.Do("click ChatField", "key Return");
			Assert.Equal(99, chat.waitingForResponse);
			g.Do("click ChatButton", "wait 2.5");
			Assert.Equal("SecondPing", chat.state);
			Assert.Equal("SB: 嘿。完事儿了吗？", g.Text("ChatLog/ChatLine[9]"));
			Assert.Equal("Archive_PC: nope", g.Text("ChatLog/ChatLine[3]"));
			g.Do("type ye", "key Return", "wait 4.5", "type n", "key Return", "wait 5");
			Assert.Equal("LockedOff", chat.state);
			g.Db.mySaveController.Save();
			g.Continue().Do("click CloseDetail", "click ChatIcon");
			Assert.Equal("LockedOff", g.Db.chatWindow.GetComponent<ChatBox>().state);
			Assert.NotNull(Game.Shown("UserOffline"));
			Assert.Equal("<hangs up>", g.Text("ChatLog/ChatLine[24]"));
			Assert.Equal(Color.grey, g.Get<Text>("ChatLog/ChatLine[24]").color);
		}
	}

	/// <summary>
	/// Opens the mirror game and rewrites all 64 squares from a 64-character string read row by
	/// row: character i is column i % 8, row i / 8, with R for player 1, B for player 2 and . for
	/// empty. Each value is zeroed first, so squares given as . lose their opening discs.
	/// </summary>
	static OthelloController Board(Game g, string rows)
	{
		g.Do("click MirrorIcon", "wait 0.2");
		var board = g.Get<OthelloController>("Board");
		for (int i = 0; i < 64; i++)
		{
			board.buttonArray[i].value = 0;
			if (rows[i] != '.') board.SetBoardValue(i % 8, i / 8, rows[i] == 'R' ? 1 : 2);
		}
		return board;
	}

	[Fact]
	public void Mirror_game_passes_a_player_without_a_move_and_ends_when_neither_can_move()
	{
		using (var g = new Game().Begin())
		{
			// Rows 0 and 2 each hold red then blue; red playing square 2 flips square 1, and blue,
			// with one disc at 17 and no red line to close, has no move, so the turn stays with
			// player one.
			var board = Board(g, "RB......" + "........" + "RB......" + new string('.', 40));
			g.Do("click Board/Square[2]", "wait 0.1");
			Assert.Contains("NO VALID MOVE!", g.screen.ToString());
			Assert.Equal(1, board.playerID);
			Assert.Equal("轮到玩家一了！", g.Text("Turn"));
			// Square 18 flips the last blue disc at 17, so neither side can move and red wins;
			// closing the win panel is expected to set up a fresh opening, red back at 2 and
			// square 28 blue.
			g.Do("click Board/Square[18]", "wait 0.1");
			Assert.Equal("玩家一\n获胜！", g.Text("WinPanel/Winner"));
			g.Do("click WinPanel", "wait 0.2");
			Assert.Null(Game.Shown("WinPanel"));
			Assert.Equal("P1: 2", g.Text("RedScore"));
			Assert.Equal("blue", g.Get<Image>("Board/Square[28]").overrideSprite.name);
		}
	}

	[Fact]
	public void Mirror_game_full_board_with_equal_discs_is_a_draw_with_an_achievement()
	{
		using (var g = new Game().Begin())
		{
			// 31 red, an empty square 31 and 32 blue; setting 31 to red by value fills the board
			// at 32 each, and CountScores alone is expected to call the draw and unlock its
			// achievement.
			var board = Board(g, new string('R', 31) + "." + new string('B', 32));
			board.buttonArray[31].value = 1;
			board.CountScores();
			Assert.Equal("DRAW!", g.Text("WinPanel/Winner"));
			Assert.Contains("Achievement_Game_Draw", g.Get<SteamStatsAndAchievements>("Steam").unlocked);
		}
	}

	[Fact]
	public void Emotion_flares_only_past_the_threshold_and_once_a_minute()
	{
		using (var g = new Game().Begin())
		{
			// The score starts at 5, so adding 40 gives 45, below the flare threshold; adding 100
			// crosses it.
			g.Emotion.AddScore(40);
			Assert.Equal(45, g.Emotion.emotionScore);
			Assert.False(g.Emotion.isFlaring);
			g.Emotion.AddScore(100);
			Assert.True(g.Emotion.isFlaring);
			Assert.NotNull(Game.Shown("DullScreen"));
			Light flare = g.Emotion.chosenFlareLight;
			Assert.True(flare.gameObject.activeSelf);
			// 5.1 units later the flare light and dull screen are gone, and a further add of 100
			// soon after does not flare again.
			g.Do("wait 5.1");
			Assert.False(flare.gameObject.activeSelf);
			Assert.Null(Game.Shown("DullScreen"));
			g.Emotion.AddScore(100);
			Assert.False(g.Emotion.isFlaring);
		}
	}

	[Fact]
	public void Music_ducks_for_a_clip_and_returns_to_the_emotion_level_and_an_early_close_counts_half()
	{
		using (var g = new Game().Begin().Search("glasshouse"))
		{
			// One unit into the clip the ducked music is silent; Escape closes the player, and 2.2
			// units later the music is back at 0.5 with the score at 50 and the clip counted as
			// read.
			g.Do("click Thumb[0]", "click Play", "wait 1");
			Assert.Equal(0, g.Emotion.musicForDucking.volume, 2);
			g.Do("key Escape", "wait 2.2");
			Assert.Equal(0.5f, g.Emotion.musicForDucking.volume, 2);
			Assert.Equal(50, g.Emotion.emotionScore);
			Assert.Null(Game.Shown("Player"));
			Assert.Equal(1, g.Db.recordsRead);
			// A replay closed after 1 unit through ClosePlayer leaves the score at 40, 10 below
			// the 50 before it.
			g.Do("click Play", "wait 1", "click ClosePlayer");
			Assert.Equal(40, g.Emotion.emotionScore);
			// Score 50 gave volume 0.5 while a forced score of 10 gives 0 after DuckOut, so the
			// restored volume depends on the emotion score.
			g.Emotion.emotionScore = 10;
			g.Emotion.DuckOut();
			g.Do("wait 2.2");
			Assert.Equal(0, g.Emotion.musicForDucking.volume, 2);
		}
	}
}
