/*
 * Each test builds a Game, which starts the host in its own temporary save folder with Random
 * seeded to 7, drives it with text commands such as click, type, key, drag and wait, and then
 * checks what is shown, the database component's fields and the captured console output. A null
 * from Game.Shown stands for nothing of that name on screen. Game.Dispose fails any test whose
 * output contains "Exception", so every test here also proves its run logged none.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, played through the host as a player would.
public class JobTests
{
	[Fact]
	public void Title_without_a_save_offers_start_whose_letters_fade_into_the_desktop()
	{
		using (var g = new Game())
		{
			// With an empty save folder neither button exists, so the title offers only a new
			// game.
			Assert.Null(Game.Shown("ContinueButton"));
			Assert.Null(Game.Shown("CreditsButton"));
			// A misspelt key, a drag, a wait without a number and a click on a name that is not
			// shown are fed in on purpose: the next assertions expect the host to print its
			// command list and a not-on-screen notice instead of stopping the run.
			g.Do("key Enterr", "drag Volume", "wait soon", "click StartButton[x]");
			Assert.Contains("commands:", g.screen.ToString());
			Assert.Contains("(nothing called StartButton[x] on screen)", g.screen.ToString());
			g.Do("click StartButton", "wait 3");
			Assert.Null(Game.Shown("GameCanvas"));
			// Three units after the click the first letter is expected at an alpha between 0.2 and
			// 0.3 while the third is still fully opaque, so the letters fade one after another,
			// not together.
			Assert.InRange(g.Get<CanvasRenderer>("Letter0").GetColor().a, 0.2f, 0.3f);
			Assert.Equal(1, g.Get<CanvasRenderer>("Letter2").GetColor().a);
			// 3 + 14 = 17 units after the click, past the 15 that Begin waits, the desktop is up
			// with the game music playing and the title music at volume 0.
			g.Do("wait 14");
			Assert.NotNull(Game.Shown("Desktop"));
			Assert.True(g.Get<AudioSource>("Music0").isPlaying);
			Assert.Equal(0, g.Get<AudioSource>("TitleMusic0").volume);
		}
	}

	[Fact]
	public void Search_shows_the_summary_and_five_new_thumbnails_and_joins_the_history()
	{
		using (var g = new Game().Begin())
		{
			// The search is typed by hand instead of through Search so the state before the
			// 1.2-unit wait can be checked: the loading bar is up and the head is still at its
			// base angles.
			g.Do("click SearchField", "type mirror", "key Return");
			Assert.NotNull(Game.Shown("LoadingBar"));
			Assert.Equal(g.Db.myHeadController.baseAngles, g.Db.myHeadController.destinationAngles);
			g.Do("wait 1.2");
			Assert.Null(Game.Shown("LoadingBar"));
			// The query matches 12 clips but access is limited to the first 5, which is why the
			// result panel has exactly 5 children while the history entry keeps the full count as
			// mirror (12).
			Assert.Equal("12条目已找到。 访问权限受限 可访问前5 项条目。", g.Text("Summary"));
			Assert.Equal(5, Game.Shown("ResultPanel").transform.childCount);
			Assert.NotNull(Game.Shown("Thumb[4]/New"));
			Assert.Equal("mirror (12)", g.Db.historyList[0]);
		}
	}

	[Fact]
	public void History_runs_a_query_again_and_is_drawn_after_a_restart()
	{
		using (var g = new Game().Begin().Search("mirror").Search("ferry"))
		{
			// HistoryItem[0] is the oldest entry, mirror; clicking it closes the panel and reruns
			// that search, so the summary reports 12 again.
			g.Do("click HistoryButton", "click HistoryItem[0]", "wait 1.2");
			Assert.Null(Game.Shown("HistoryPanel"));
			Assert.StartsWith("12条目已找到。", g.Text("Summary"));
			g.Continue().Do("click HistoryButton");
			// The rerun appends a third entry rather than moving the old one, and the list comes
			// back oldest first after Continue restarts from the save, with a drawn row for each
			// of the 3 entries.
			Assert.Equal(new[] { "mirror (12)", "ferry (3)", "mirror (12)" }, g.Db.historyList.ToBuiltin(typeof(string)));
			Assert.StartsWith("ferry", g.Text("HistoryItem[1]"));
			Assert.NotNull(Game.Shown("HistoryItem[2]"));
		}
	}

	[Fact]
	public void Admin_commands_wait_for_the_finished_game()
	{
		using (var g = new Game().Begin().Search("admin_unlock"))
		{
			// Until finishedGame is set, admin_ queries are refused and the search cap stays at 5.
			Assert.Equal("抱歉。当前权限禁止使用此用户命令。", g.Text("Summary"));
			Assert.Equal(5, g.Db.databaseMaximumQuery);
			// The flag is set directly instead of playing to the end, which also shows the game
			// reads it when the next query is run.
			g.Db.finishedGame = true;
			g.Search("admin_unlock");
			Assert.Equal("账号已解锁。最大搜索数量已扩充至15.", g.Text("Summary"));
			// An unknown admin_ word gives the not-recognised notice, admin_random finds exactly
			// one clip, and admin_share is expected only to print an OpenURL line with a prefilled
			// mail link.
			g.Search("admin_nothing");
			Assert.Equal("无法识别用户命令。", g.Text("Summary"));
			g.Search("admin_random");
			Assert.Equal("已找到1条目。", g.Text("Summary"));
			g.Search("admin_share");
			Assert.Contains("OpenURL: mailto:wordcloud@game.example?subject=Her%20Story%20Wordcloud%20Submission&body=%3C", g.screen.ToString());
			// XYZZY_1789 lifts the cap to 275.
			g.Search("XYZZY_1789");
			Assert.Equal(275, g.Db.databaseMaximumQuery);
		}
	}

	[Fact]
	public void A_clip_opens_in_the_detail_and_its_edited_tags_are_searchable()
	{
		using (var g = new Game().Begin().Search("glasshouse"))
		{
			// Thumb[0] of the glasshouse search is the clip named ClipD140~A; its runtime reads 0
			// min 20 sec and its tag field starts as BLANK.
			g.Do("click Thumb[0]");
			Assert.Equal("CornerStone - [ClipD140~A.MPEG]", g.Text("ClipName"));
			Assert.Equal("0 min 20 sec", g.Text("Runtime"));
			Assert.Equal("BLANK", g.Get<InputField>("Tags").text);
			// Text typed into Tags is kept when the detail closes: it becomes element 7 of the
			// dataUID row whose element 8 reads 297, and the next search finds exactly that clip.
			g.Do("click Tags", "type lighthouse", "click CloseDetail").Search("lighthouse");
			Assert.Equal("已找到1条目。", g.Text("Summary"));
			Assert.Equal("lighthouse", (string)((ArrayList)g.Db.dataUID[g.Index(297)])[7]);
		}
	}

	[Fact]
	public void Watching_a_clip_plays_subtitles_then_scores_marks_and_saves_it()
	{
		using (var g = new Game().Begin().Search("glasshouse"))
		{
			// Play is clicked without a wait, so the first subtitle, the leaning-out head pose and
			// the ducking state are checked at the very start of the clip.
			g.Do("click Thumb[0]", "click Play");
			Assert.StartsWith("He built it himself", g.Text("Subtitle"));
			Assert.Equal(g.Db.myHeadController.leaningOutAngles, g.Db.myHeadController.destinationAngles);
			Assert.Equal("DUCKIN", g.Emotion.isDucking);
			// Dragging the player slider to 0.9 jumps near the end of the 20-second clip; half a
			// unit later a later subtitle line shows, and one more unit ends playback and closes
			// the player.
			g.Do("drag PlayerSlider 0.9", "wait 0.5");
			Assert.StartsWith("He was", g.Text("Subtitle"));
			g.Do("wait 1");
			Assert.Null(Game.Shown("Player"));
			// A finished clip leaves the emotion score at 55 and flaring, counts one record, greys
			// its thumbnail to 0.75 and drops its New badge, and the save file is written straight
			// away.
			Assert.Equal(55, g.Emotion.emotionScore);
			Assert.True(g.Emotion.isFlaring);
			Assert.Equal(1, g.Db.recordsRead);
			Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 1), g.Get<Image>("Thumb").color);
			Assert.Null(Game.Shown("Thumb/New"));
			Assert.True(g.SaveExists);
		}
	}

	[Fact]
	public void The_detail_thumbnail_keeps_each_favourite_once_in_order()
	{
		using (var g = new Game().Begin().Search("tattoo"))
		{
			// Clicking Thumb[1]'s detail thumbnail twice must add it only once; Thumb[0] is faved
			// after it, so the list holds the two rows in the order they were first faved.
			g.Do("click Thumb[1]", "click Thumbnail", "click Thumbnail", "click Thumb[0]", "click Thumbnail");
			Assert.Equal(new object[] { g.Index(505), g.Index(712) }, g.Db.favedClips.ToBuiltin(typeof(object)));
			// The Fave rows follow the same order, Fave[0] showing D505, and no third row is
			// drawn.
			Assert.Equal("D505", g.Get<Image>("Fave[0]").overrideSprite.name);
			Assert.Null(Game.Shown("Fave[2]"));
		}
	}

	[Fact]
	public void Continue_brings_back_the_saved_archive()
	{
		using (var g = new Game().Begin())
		{
			// Everything that should persist is changed before the restart: subtitles toggled off,
			// a search, a tag typed, the clip watched and its detail thumbnail clicked, which the
			// favourite test shows adds a favourite.
			g.Do("click SettingsIcon", "click Subtitles").Search("glasshouse").Do("click Thumb[0]", "click Tags", "type kept").Watch(0).Do("click Thumbnail");
			// Continue rebuilds the host from the save; each check below expects one piece of that
			// state back, down to the open detail, the search box text, the session bar's
			// favourite and the settings window left open.
			g.Continue();
			Assert.Null(Game.Shown("StartButton"));
			Assert.Equal("kept", g.Get<InputField>("Tags").text);
			Assert.Equal("CornerStone - [ClipD140~A.MPEG]", g.Text("ClipName"));
			Assert.Equal(1, g.Db.recordsRead);
			Assert.Equal("已找到1条目。", g.Text("Summary"));
			Assert.Equal("glasshouse", g.Get<InputField>("SearchField").text);
			Assert.NotNull(Game.Shown("SessionBar/Fave"));
			Assert.NotNull(Game.Shown("SettingsWindow"));
			Assert.False(g.Get<Toggle>("Subtitles").isOn);
			Assert.Equal(new[] { "glasshouse (1)" }, g.Db.historyList.ToBuiltin(typeof(string)));
		}
	}

	[Fact]
	public void Fragments_map_every_clip_marking_the_watched_and_the_last()
	{
		using (var g = new Game().Begin().Search("glasshouse").Watch(0).Do("click FragmentsIcon"))
		{
			string[] watched = g.Text("Watched").Split('\n'), unwatched = g.Text("Unwatched").Split('\n');
			Assert.Equal(12, watched.Length);
			Assert.Equal("     █                  ", watched[53 / 24]);
			// With only one clip watched, the last-watched grid is the same as the watched one.
			Assert.Equal(g.Text("Watched"), g.Text("LastWatched"));
			Assert.Equal("▒▒▒▒▒ ▒▒▒▒▒▒▒▒▒▒▒▒▒▒▒▒▒▒", unwatched[2]);
			// Splitting on the shade counts 270 of them, the 271 clips less the one watched; 12 ×
			// 24 = 288 cells hold them all.
			Assert.Equal(271 - 1, g.Text("Unwatched").Split('▒').Length - 1);
		}
	}

	[Fact]
	public void Desktop_icons_open_and_close_windows_and_return_to_their_places()
	{
		using (var g = new Game().Begin())
		{
			Assert.Equal("bin_full", g.Get<Image>("BinIcon").overrideSprite.name);
			g.Do("click MirrorIcon");
			Assert.NotNull(Game.Shown("MirrorWindow"));
			// A second click on MirrorIcon closes its window, so icons toggle; the bin window is
			// closed through its own Close button instead.
			g.Do("click MirrorIcon", "click BinIcon");
			Assert.Null(Game.Shown("MirrorWindow"));
			g.Do("click BinWindow/Close");
			Assert.Null(Game.Shown("BinWindow"));
			// The icon is moved by setting its anchored position; the search writes the save and
			// Continue restarts, and x = 300 is expected back, so icon places are part of the
			// save.
			g.Get<RectTransform>("MirrorIcon").anchoredPosition = new Vector2(300, -50);
			g.Search("ferry").Continue();
			Assert.Equal(300, g.Get<RectTransform>("MirrorIcon").anchoredPosition.x);
		}
	}

	[Fact]
	public void Settings_switch_subtitles_and_the_glare()
	{
		using (var g = new Game().Begin())
		{
			// Clicking ReduceGlare sets glareEnabled to true while switching the dirt overlay,
			// fisheye and vignetting off, so a true flag means the glare is reduced.
			g.Do("click SettingsIcon", "click ReduceGlare");
			Assert.True(g.Db.glareEnabled);
			Assert.False(g.Get<Image>("Dirt").enabled);
			Assert.False(g.Get<Fisheye>("GameCamera").enabled);
			Assert.False(g.Get<Vignetting>("GameCamera").enabled);
			// A second click brings the overlays back; the Subtitles click turns subtitles off, so
			// the clip played next shows no Subtitle object.
			g.Do("click ReduceGlare", "click Subtitles");
			Assert.True(g.Get<Image>("Scanlines").enabled);
			Assert.True(g.Get<RawImage>("Reflection").enabled);
			g.Search("glasshouse").Do("click Thumb[0]", "click Play");
			Assert.Null(Game.Shown("Subtitle"));
		}
	}

	[Fact]
	public void Chat_ending_is_reached_past_108_clips_with_every_plot_flag()
	{
		using (var g = new Game().Begin())
		{
			// WatchAllThePlot passes the clip count and the plot flags the chat needs; after the
			// detail closes, 2 units let the chat icon reach full alpha, compared to one decimal
			// place.
			g.WatchAllThePlot();
			g.Do("click CloseDetail", "wait 2");
			Assert.Equal(1, g.Get<Image>("ChatIcon").color.a, 1);
			g.Do("click ChatIcon", "wait 0.5");
			Assert.Equal("完事儿了吗？", g.Text("ChatLog/ChatLine[2]"));
			g.Do("type yes", "key Return", "wait 4.5");
			Assert.Equal("MotherQuestion", g.Db.chatWindow.GetComponent<ChatBox>().state);
			Assert.True(g.Emotion.isFlaring);
			g.Do("type yes", "key Return", "wait 5");
			Assert.Equal("LockedOff", g.Db.chatWindow.GetComponent<ChatBox>().state);
			Assert.Equal("<hangs up>", g.Text("ChatLog/ChatLine[15]"));
			Assert.False(g.Get<InputField>("ChatField").interactable);
			Assert.NotNull(Game.Shown("ChatButton"));
		}
	}

	[Fact]
	public void Quit_saves_and_restarts_and_after_the_chat_rolls_the_credits()
	{
		using (var g = new Game().Begin())
		{
			// Escape on the desktop opens the quit prompt; Yes writes the save and returns to the
			// title, now with Continue, where Escape sets host.quit.
			g.Do("key Escape");
			Assert.NotNull(Game.Shown("QuitWindow"));
			g.Do("click Yes", "wait 2.5");
			Assert.True(g.SaveExists);
			Assert.NotNull(Game.Shown("ContinueButton"));
			g.Do("key Escape");
			Assert.True(g.host.quit);
			g.Continue();
			// The chat state is forced to LockedOff in place of playing the chat through; two
			// Escape presses and 2.5 units later the credits are expected instead of the title,
			// with finishedGame set.
			g.Db.chatWindow.GetComponent<ChatBox>().state = "LockedOff";
			g.Do("key Escape", "key Escape", "wait 2.5");
			Assert.NotNull(Game.Shown("CreditsCanvas"));
			Assert.True(g.Db.finishedGame);
		}
	}

	[Fact]
	public void Credits_roll_from_the_title_once_finished_and_restart_at_their_end()
	{
		using (var g = new Game().Begin())
		{
			// finishedGame is set and saved by hand so that the restarted title offers
			// CreditsButton, which the first test shows is absent without a save.
			g.Db.finishedGame = true;
			g.Db.mySaveController.Save();
			g.Start().Do("click CreditsButton", "wait 2.5");
			Assert.Null(Game.Shown("TitleCanvas"));
			Assert.NotNull(Game.Shown("CreditsScroll"));
			Assert.Contains("Achievement_GameEnding", g.Get<SteamStatsAndAchievements>("Steam").unlocked);
			// 12 more units end the scroll and the title returns; a second roll is cut short with
			// Skip and lands on the title too, where Continue is offered because a save exists.
			g.Do("wait 12");
			Assert.NotNull(Game.Shown("TitleCanvas"));
			g.Do("click CreditsButton", "wait 2.5", "click Skip", "wait 2.5");
			Assert.NotNull(Game.Shown("ContinueButton"));
		}
	}

	[Fact]
	public void Mirror_game_flips_discs_and_passes_the_turn()
	{
		using (var g = new Game().Begin().Do("click MirrorIcon", "wait 0.2"))
		{
			// Square i is row i / 8, column i % 8, so 20 is row 2, column 4 and 28 is row 3,
			// column 4, just below it.
			Assert.Equal("cross", g.Get<Image>("Board/Square[20]").overrideSprite.name);
			// Square 19 is expected not to be a move: red keeps its opening 2 discs and the turn
			// does not pass.
			g.Do("click Board/Square[19]", "wait 0.1");
			Assert.Equal("P1: 2", g.Text("RedScore"));
			// Square 20 places a red disc and flips 28, so red goes 2 + 1 + 1 = 4, blue 2 − 1 = 1,
			// and the turn passes to player two.
			g.Do("click Board/Square[20]", "wait 0.1");
			Assert.Equal("red", g.Get<Image>("Board/Square[28]").overrideSprite.name);
			Assert.Equal("P1: 4", g.Text("RedScore"));
			Assert.Equal("P2: 1", g.Text("BlueScore"));
			Assert.Equal("轮到玩家二了！", g.Text("Turn"));
		}
	}

	[Fact]
	public void Atmosphere_runs_the_clock_the_loading_bar_and_the_fader()
	{
		using (var g = new Game().Begin())
		{
			// Day and month are fixed at 16 and 06; only the year comes from the clock, as its
			// last two digits.
			Assert.Equal("16  06  " + System.DateTime.Now.Year.ToString().Substring(2, 2), g.Text("Date"));
			g.Do("wait 2");
			Assert.Null(Game.Shown("GameFader"));
			g.Do("click SearchField", "type ferry", "key Return", "wait 0.5");
			// Half a unit into the 1.2-unit search the loading blocks are 80 wide and the gurgle
			// sound plays.
			Assert.Equal(80, g.Get<Image>("Blocks").rectTransform.sizeDelta.x);
			Assert.True(g.Get<AudioSource>("Gurgle0").isPlaying);
			// Clicking the search field again sets the head moving towards its leaning-in angles.
			g.Do("click SearchField");
			Assert.True(g.Db.myHeadController.moving);
			Assert.Equal(g.Db.myHeadController.leaningInAngles, g.Db.myHeadController.destinationAngles);
		}
	}

	[Fact]
	public void Video_scene_loads_a_clip_by_number_and_plays_pauses_and_speeds_it()
	{
		// Game(2) starts at scene 2 instead of the loading scene; the QTPlayer and VideoTexture
		// objects checked here are found there.
		using (var g = new Game(2))
		{
			var qt = g.Get<QTMovie>("QTPlayer");
			// LoadClip is expected to load D536.avi from StreamingAssets and put the loaded
			// texture on the Screen image, the same object, not a copy.
			g.Do("click LoadClip");
			Assert.True(qt.movieLoaded);
			Assert.EndsWith("/StreamingAssets/D536.avi", qt.videoTextureScript.videoPaths[0]);
			Assert.Same(qt.videoTextureScript.RenderTex, g.Get<RawImage>("Screen").texture);
			g.Do("click Play");
			Assert.False(qt.videoTextureScript.IsPaused);
			// The drag value 3 becomes the speed directly, and Stop pauses the video rather than
			// unloading it.
			g.Do("drag QTPlayer 3", "click Stop");
			Assert.Equal(3, qt.videoTextureScript.VideoSpeed);
			Assert.True(qt.videoTextureScript.IsPaused);
			// Clicking the videoTextureGO object pauses it and sets its speed to 2.
			g.Do("click videoTextureGO");
			Assert.True(g.Get<VideoTexture>("videoTextureGO").IsPaused);
			Assert.Equal(2, g.Get<VideoTexture>("videoTextureGO").VideoSpeed);
			// After 3 units the TestVideo object holds a path ending in demo.m4v.
			g.Do("wait 3");
			Assert.EndsWith("/demo.m4v", g.Get<VideoTexture>("TestVideo").videoPaths[0]);
		}
	}

	[Fact]
	public void Steam_hears_of_searches_clips_and_achievement_clips()
	{
		using (var g = new Game().Begin().Search("tattoo").Watch(1))
		{
			var steam = g.Get<SteamStatsAndAchievements>("Steam");
			// One search and one full watch reach the Steam counters as 1 each, and the second
			// tattoo thumbnail is the only clip of the two to unlock an achievement.
			Assert.Equal(1, steam.searches);
			Assert.Equal(1, steam.clips);
			Assert.Equal(new[] { "Achievement_Clip_Tattoo" }, steam.unlocked);
		}
	}
}
