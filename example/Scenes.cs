// The scenes, built in code as the editor would have saved them: the objects, the inspector's field values,
// the prefabs and the UI events. Blank placeholders stand for the art. The scripts do all the work.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each public method builds one scene; Host.Register calls it through a wrapper that first clears
/// Host's click handlers and onLoaded actions.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The parent is set before activation; an inactive object and everything below it are out of
	/// reach of Host's Find, ShowTexts and Describe.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>
	/// Adds a CanvasRenderer next to each graphic.
	/// </summary>
	static T UI<T>(string name, GameObject parent, bool active = true) where T : Graphic
	{
		GameObject go = Obj(name, parent, active);
		Add<CanvasRenderer>(go);
		return Add<T>(go);
	}

	static Text Label(string name, GameObject parent, string text, bool active = true)
	{
		Text t = UI<Text>(name, parent, active);
		t.text = text;
		return t;
	}

	/// <summary>
	/// Listeners are added in the order given.
	/// </summary>
	static Button Btn(string name, GameObject parent, params UnityAction[] onClick)
	{
		Button b = Add<Button>(UI<Image>(name, parent).gameObject);
		foreach (UnityAction a in onClick) b.onClick.AddListener(a);
		return b;
	}

	/// <summary>
	/// Close is the window's first child, which the chat window code reaches as children[0]; its
	/// HideParent listener is added before any added later.
	/// </summary>
	static GameObject Window(string name, GameObject parent, bool active)
	{
		GameObject w = UI<Image>(name, parent, active).gameObject;
		var close = Btn("Close", w);
		close.onClick.AddListener(Add<HideParentButton>(close.gameObject).HideParent);
		return w;
	}

	static InputField Field(string name, GameObject parent, EnvironmentAudioManager env)
	{
		var field = Add<InputField>(UI<Image>(name, parent).gameObject);
		Add<InputValidate>(field.gameObject).envAudio = env;
		return field;
	}

	/// <summary>
	/// Objects are named with their index: Sounds("Key", 6, audio) makes Key0 to Key5.
	/// </summary>
	static AudioSource[] Sounds(string name, int count, GameObject parent)
	{
		var sounds = new AudioSource[count];
		for (int i = 0; i < count; i++) sounds[i] = Add<AudioSource>(Obj(name + i, parent));
		return sounds;
	}

	/// <summary>
	/// Marks the object as an asset and takes it out of Engine.roots, from which Host's walks
	/// start, so the template is never found, printed or described.
	/// </summary>
	static T Prefab<T>(T c) where T : Component
	{
		c.gameObject.isAsset = true;
		Engine.roots.Remove(c.gameObject);
		return c;
	}

	/// <summary>
	/// Makes a blank texture of the given size, with a sprite covering all of it, pivot at its
	/// centre and one pixel per unit.
	/// </summary>
	static Sprite Art(string name, int width, int height)
	{
		var t = new Texture2D(width, height);
		t.name = name;
		return Sprite.Create(t, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 1);
	}

	/// <summary>
	/// Returns the same image so the call can wrap a UI call.
	/// </summary>
	static Image Tint(Image image, Color color)
	{
		image.color = color;
		return image;
	}

	public static void Loading()
	{
		// Tagged MainCamera like the game's cameras.
		Add<Camera>(Obj("LoadingCamera")).tag = "MainCamera";
		Add<AnimatedLoad>(Label("LoadingText", Obj("LoadingCanvas"), "Loading").gameObject);
	}

	public static void Video()
	{
		Add<Camera>(Obj("Main Camera")).tag = "MainCamera";
		Add<createFromJavascript>(Obj("VideoCreator"));
		GameObject canvas = Obj("Canvas");
		Add<Canvas>(canvas);
		GameObject playerGo = Obj("QTPlayer");
		var qt = Add<QTMovie>(playerGo);
		qt.videoTextureScript = Add<VideoTexture>(playerGo);
		qt.img = UI<RawImage>("Screen", canvas);
		Add<setSpeed>(playerGo);
		// The lambda passes AppleLoadMovie a fixed argument, since a button listener takes none.
		Btn("LoadClip", canvas, () => qt.AppleLoadMovie(536));
		Btn("Play", canvas, qt.PlayMovie);
		Btn("Stop", canvas, qt.StopMovie);
		Add<TestVideo>(Obj("TestVideo"));
	}

	public static void Game()
	{
		// The room: cameras, head, lights, fluorescent tubes and sounds.
		var titleCamera = Add<Camera>(Obj("TitleCamera"));
		// GameCamera below carries the same tag, but its object starts inactive.
		titleCamera.tag = "MainCamera";
		GameObject head = Obj("Head");
		var headMotion = Add<HeadMotion>(head);
		headMotion.leaningInVector = new Vector3(0, -5, 20);
		headMotion.watchingVector = new Vector3(0, 5, -20);
		headMotion.leaningInAngles = new Vector3(8, 0, 0);
		headMotion.leaningOutAngles = new Vector3(-4, 0, 0);
		// Inactive until something turns it on; the last title letter and the continue fade are
		// both handed this camera.
		GameObject gameCamGo = Obj("GameCamera", head, false);
		var gameCamera = Add<Camera>(gameCamGo);
		gameCamera.tag = "MainCamera";
		var emotion = Add<EmotionManager>(gameCamGo);
		var vignette = Add<Vignetting>(gameCamGo);
		// The settings window later receives the fisheye and vignette so its toggles can reach
		// them.
		var fisheye = Add<Fisheye>(gameCamGo);

		GameObject room = Obj("Room");
		GameObject faceLightGo = Obj("FaceLight", room);
		var faceLight = Add<Light>(faceLightGo);
		var faceFlicker = Add<LightFlicker>(faceLightGo);
		// TransitionManager is handed this flicker, and ChatBox the light it drives.
		faceFlicker.myLight = faceLight;
		faceFlicker.baseLight = 0.15f;
		faceFlicker.delta = 0.15f;
		var flares = new Light[3];
		// Three inactive flare lights, handed to EmotionManager as lightFACE.
		for (int i = 0; i < 3; i++) flares[i] = Add<Light>(Obj("FlareLight" + i, room, false));
		var tubes = new FluroTubeManager[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject tube = Obj("FluroTube" + (i + 1), room);
			Add<Renderer>(tube).material = new Material(Shader.Find("Unlit/Transparent"));
			tubes[i] = Add<FluroTubeManager>(tube);
			// Each tube gets its own two buzz sources, Buzz0 and Buzz1, as children; both tubes go
			// to DirtFlicker and TransitionManager.
			tubes[i].audioS = Sounds("Buzz", 2, tube);
			Add<FlurFlicker>(tube);
		}

		GameObject audio = Obj("Audio");
		var env = Add<EnvironmentAudioManager>(audio);
		env.keyboardSFX = Sounds("Key", 6, audio);
		env.mouseDownSFX = Sounds("MouseDown", 2, audio);
		env.mouseUpSFX = Sounds("MouseUp", 2, audio);
		env.enterSFX = Sounds("Enter", 2, audio);
		env.gurgleSFX = Sounds("Gurgle", 2, audio);
		// music[0] is shared by EmotionManager for ducking, the last title letter and the continue
		// fade; the whole array goes to the database.
		AudioSource[] music = Sounds("Music", 5, audio);
		AudioSource titleMusic = Sounds("TitleMusic", 1, audio)[0];
		// Title music starts as soon as the scene is built; its AudioFader is given to the credits
		// button.
		titleMusic.Play();
		var titleFader = Add<AudioFader>(titleMusic.gameObject);
		AudioSource[] ambience = Sounds("Ambience", 3, audio);
		foreach (AudioSource a in ambience) Add<SoundMemory>(a.gameObject);
		// Given out by index: 0 to Othello, 1 to chat, 2 to the chat icon, 3 to the transition.
		AudioSource[] effects = Sounds("Effect", 5, audio);
		var steam = Add<SteamStatsAndAchievements>(Obj("Steam"));

		// The game's screen: desktop, windows and the overlays on the glass.
		GameObject gameCanvasGo = Obj("GameCanvas", null, false);
		var gameCanvas = Add<Canvas>(gameCanvasGo);
		GameObject desktop = Obj("Desktop", gameCanvasGo);
		var desktopManager = Add<DesktopManager>(desktop);

		GameObject dbWin = Window("DatabaseWindow", gameCanvasGo, true);
		InputField search = Field("SearchField", dbWin, env);
		Text summary = Label("Summary", dbWin, "");
		// The hourglass starts hidden; its Blocks child is the bar the LoadingBar moves.
		Image hourglass = UI<Image>("LoadingBar", dbWin, false);
		var loadingBar = Add<LoadingBar>(hourglass.gameObject);
		loadingBar.loadBar = UI<Image>("Blocks", hourglass.gameObject);
		loadingBar.envSound = env;
		GameObject results = Obj("Results", dbWin);
		Add<ScrollRect>(results);
		Image resultPanel = UI<Image>("ResultPanel", results);
		Image sessionBar = UI<Image>("SessionBar", dbWin);
		Button historyButton = Btn("HistoryButton", dbWin);
		var opener = Add<HistoryPanelOpener>(historyButton.gameObject);
		historyButton.onClick.AddListener(opener.ShowHistory);
		// The history panel is a second window inside the database window, hidden until
		// ShowHistory runs.
		opener.historyPanel = Window("HistoryPanel", dbWin, false);
		GameObject historyList = Obj("HistoryList", Obj("Viewport", opener.historyPanel));

		// The detail panel starts hidden; ClipDetail on it gets its thumbnail, texts, player and
		// slider below.
		GameObject detailGo = UI<Image>("Detail", dbWin, false).gameObject;
		var clip = Add<ClipDetail>(detailGo);
		Button thumb = Btn("Thumbnail", detailGo);
		var thumbBox = Add<ClickyBox>(thumb.gameObject);
		// This same ClickyBox is later handed to the database as textBoxButton.
		thumb.onClick.AddListener(thumbBox.AddToFavorites);
		clip.myThumbnail = thumb.GetComponent<Image>();
		clip.myText = Label("ClipName", detailGo, "");
		clip.myRunTime = Label("Runtime", detailGo, "");
		Button play = Btn("Play", detailGo, clip.PlayTheVideo);
		InputField tags = Field("Tags", detailGo, env);
		Button detailClose = Btn("CloseDetail", detailGo);
		clip.guiOBJ = Label("PlayHint", detailGo, "▶").gameObject;
		// The player starts hidden inside the database window; its object, image and movie
		// component all go to ClipDetail.
		RawImage player = UI<RawImage>("Player", dbWin, false);
		clip.moviePlayerObjectPC = player.gameObject;
		clip.moviePlayerRawImage = player;
		clip.pcMovieGUI = Add<AVProWindowsMediaUGUIComponent>(player.gameObject);
		// A one-element array holding the only subtitle label.
		clip.subtitleText = new[] { Label("Subtitle", player.gameObject, "") };
		clip.mySlider = Add<Slider>(Obj("PlayerSlider", player.gameObject));
		clip.mySlider.handleRect = UI<Image>("Handle", clip.mySlider.gameObject).rectTransform;
		Add<SliderDragger>(clip.mySlider.handleRect.gameObject);
		var videoSlider = Add<VideoSlider>(clip.mySlider.gameObject);
		videoSlider.mySlider = clip.mySlider;
		videoSlider.myClip = clip;
		// The listener drops the float and calls OnValueChanged with no argument.
		clip.mySlider.onValueChanged.AddListener(v => videoSlider.OnValueChanged());
		Btn("ClosePlayer", player.gameObject, clip.PlayerCancels);
		clip.myEmotionManager = emotion;
		clip.myHeadController = headMotion;
		clip.loadingTexture = Art("loading", 320, 241).texture;

		GameObject settingsWin = Window("SettingsWindow", gameCanvasGo, false);
		var settings = Add<SettingsWindow>(settingsWin);
		// Each Toggle sits on a Label's object, so the toggle and its caption are one object to
		// Find.
		settings.mytoggle = Add<Toggle>(Label("Subtitles", settingsWin, "字幕").gameObject);
		settings.glareToggle = Add<Toggle>(Label("ReduceGlare", settingsWin, "减少眩光").gameObject);
		// Set before the listeners are added, so this starting value runs neither handler.
		settings.glareToggle.isOn = false;
		settings.mytoggle.onValueChanged.AddListener(v => settings.ChangeSubsOption());
		settings.glareToggle.onValueChanged.AddListener(v => settings.ChangeGlareoption());

		GameObject fragmentWin = Window("FragmentsWindow", gameCanvasGo, false);
		var fragments = Add<FragmentManager>(fragmentWin);
		fragments.myText_R = Label("Watched", fragmentWin, "");
		fragments.myText_B = Label("Unwatched", fragmentWin, "");
		fragments.myText_Y = Label("LastWatched", fragmentWin, "");
		// Describe reports these colours as tints, since they are not white.
		fragments.myText_R.color = Color.red;
		fragments.myText_B.color = Color.blue;
		fragments.myText_Y.color = Color.yellow;

		GameObject mirrorWin = Window("MirrorWindow", gameCanvasGo, false);
		var othello = Add<OthelloController>(Obj("Board", mirrorWin));
		// The scene places no buttons in these 64 slots; buttonPrefab below is the template.
		othello.buttonArray = new OthelloButton[64];
		othello.myText = Label("Turn", mirrorWin, "轮到玩家一了！");
		othello.redText = Label("RedScore", mirrorWin, "");
		othello.blueText = Label("BlueScore", mirrorWin, "");
		Button winPanel = Btn("WinPanel", mirrorWin, othello.ResetGame);
		// The win panel starts hidden; clicking it resets the game.
		winPanel.gameObject.SetActive(false);
		Label("Winner", winPanel.gameObject, "");
		othello.winPanel = winPanel.gameObject;
		othello.redSprite = Art("red", 32, 32).texture;
		othello.blueSprite = Art("blue", 32, 32).texture;
		othello.tile = Art("tile", 32, 32).texture;
		othello.cross = Art("cross", 32, 32).texture;
		othello.winSoundFX = effects[0];
		// Square is a template, out of Engine.roots, whose click goes to its own OthelloButton.
		Button square = Prefab(Btn("Square", null));
		square.onClick.AddListener(Add<OthelloButton>(square.gameObject).OthelloButtonClicked);
		othello.buttonPrefab = square;

		GameObject chatWin = Window("ChatWindow", gameCanvasGo, false);
		var chat = Add<ChatBox>(chatWin);
		// children[0] is the Close button from Window, so closing the chat hides it first, then
		// dims the light.
		chatWin.transform.children[0].GetComponent<Button>().onClick.AddListener(chat.DimLight);
		GameObject chatScroll = Obj("ChatScroll", chatWin);
		Add<ScrollRect>(chatScroll);
		chat.myTextContainer = UI<Image>("ChatLog", chatScroll);
		chat.myInputField = Add<InputField>(UI<Image>("ChatField", chatWin).gameObject);
		chat.myInputField.onValueChanged.AddListener(v => chat.MakeNoise());
		// The chat is submitted when editing ends, and every change to the field makes a noise.
		chat.myInputField.onEndEdit.AddListener(v => chat.SubmitChat());
		chat.userOfflineMsg = UI<Image>("UserOffline", chatWin, false);
		Label("Offline", chat.userOfflineMsg.gameObject, "用户已离线。");
		chat.myChatButton = Btn("ChatButton", chatWin, chat.reboot);
		chat.myChatButton.gameObject.SetActive(false);
		chat.acceptableStrings = new[] { "yes", "no", "yeah", "nope" };
		// Paired by index with acceptableStrings: "yes" and "yeah" are true, "no" and "nope"
		// false.
		chat.acceptableStringsBooleans = new[] { true, false, true, false };
		chat.faceLight = faceLight;
		chat.chimeSFX = effects[1];
		// Each chat line is made from this template Text.
		chat.textPrefab = Prefab(UI<Text>("ChatLine", null));
		chat.myEmotionManager = emotion;
		chat.myEnvSound = env;
		// A half-transparent black shade, shown with the chat window and hidden again by its Close
		// button.
		Image chatShade = Tint(UI<Image>("ChatShade", gameCanvasGo, false), new Color(0, 0, 0, 0.5f));
		chatWin.transform.children[0].GetComponent<Button>().onClick.AddListener(() => chatShade.gameObject.SetActive(false));
		// In order: open the chat window, show the shade, reboot the chat.
		Button chatIcon = Btn("ChatIcon", gameCanvasGo, () => chatWin.SetActive(true), () => chatShade.gameObject.SetActive(true), chat.reboot);
		// Fully transparent tint; the icon also starts inactive.
		Tint(chatIcon.GetComponent<Image>(), new Color(1, 1, 1, 0));
		var chatIconMaster = Add<ChatIconMaster>(chatIcon.gameObject);
		chatIconMaster.soundFX = effects[2];
		chatIcon.gameObject.SetActive(false);

		GameObject quitWin = Window("QuitWindow", gameCanvasGo, false);
		// Yes gets its listener further down, once the TransitionManager exists.
		Button yes = Btn("Yes", quitWin);
		GameObject notesWin = Window("NotesWindow", gameCanvasGo, false);
		Label("Notes", notesWin, "查询档案。");
		GameObject binWin = Window("BinWindow", gameCanvasGo, false);
		GameObject bin = Obj("RecycleBin", binWin);

		var icons = new[] { "DatabaseIcon", "SettingsIcon", "FragmentsIcon", "MirrorIcon", "BinIcon", "NotesIcon" };
		var opens = new[] { dbWin, settingsWin, fragmentWin, mirrorWin, binWin, notesWin };
		for (int i = 0; i < icons.Length; i++)
		{
			// Index 5, NotesIcon, goes in the recycle bin rather than on the desktop.
			Button icon = Btn(icons[i], i == 5 ? bin : desktop);
			// Index 4 is BinIcon, whose image the desktop manager is given.
			if (i == 4) desktopManager.binIcon = icon.GetComponent<Image>();
			var toggle = Add<ToggleGUI>(icon.gameObject);
			toggle.obj = opens[i];
			icon.onClick.AddListener(toggle.Toggle);
			// Icons stack down the left: i = 0 sits at y = -20 and i = 4 at -340; i = 5 wraps to
			// -20, its first slot in the bin.
			icon.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -20 - 80 * (i % 5));
		}
		desktopManager.myBin = bin;
		desktopManager.emptyBin = Art("bin_empty", 64, 64);
		desktopManager.fullBin = Art("bin_full", 64, 64);
		desktopManager.myFragment = fragments;

		var clock = Add<ClockManager>(Obj("Clock", gameCanvasGo));
		clock.hourHand = UI<Image>("HourHand", clock.gameObject);
		clock.minuteHand = UI<Image>("MinuteHand", clock.gameObject);
		clock.secondHand = UI<Image>("SecondHand", clock.gameObject);
		clock.myText = Label("Date", clock.gameObject, "");
		// The plot score label reads from the emotion manager and, below, the database.
		var plotScore = Add<Debug_PlotScore>(Label("PlotScore", gameCanvasGo, "").gameObject);
		plotScore.myEmotionManager = emotion;

		Image dirt = UI<Image>("Dirt", gameCanvasGo);
		var dirtFlicker = Add<DirtFlicker>(dirt.gameObject);
		// Both tubes are handed over so the dirt can follow their glare.
		dirtFlicker.glare1 = tubes[0];
		dirtFlicker.glare2 = tubes[1];
		Add<DirtFlickerNonFluro>(UI<Image>("Glare", gameCanvasGo).gameObject);
		Image scanlines = UI<Image>("Scanlines", gameCanvasGo);
		RawImage reflection = UI<RawImage>("Reflection", gameCanvasGo);
		// Black and hidden; EmotionManager drives it through a CanvasGroup whose alpha starts at
		// 0.
		Image dull = Tint(UI<Image>("DullScreen", gameCanvasGo, false), Color.black);
		Add<FadeUpQuick>(UI<Image>("ScreenGlow", gameCanvasGo).gameObject).fadeTime = 1;
		// Black, hidden and switched off when invisible; the last title letter uses it as
		// crossFader and the continue fade as gameFTB.
		Image gameFader = Tint(UI<Image>("GameFader", gameCanvasGo, false), Color.black);
		Add<TurnOffWhenInvisible>(gameFader.gameObject);
		Image transitionPanel = UI<Image>("TransitionPanel", gameCanvasGo);
		// Sized to 1920 by 1080 and handed to TransitionManager as its parent panel.
		transitionPanel.rectTransform.sizeDelta = new Vector2(1920, 1080);
		Image ftb = Tint(UI<Image>("FTB", gameCanvasGo, false), Color.black);
		// FTB is black and FTW keeps its default colour; both start hidden.
		Image ftw = UI<Image>("FTW", gameCanvasGo, false);

		settings.dirtImage = dirt;
		settings.scanImage = scanlines;
		settings.reflectionImage = reflection;
		settings.fishEye = fisheye;
		settings.chroma = vignette;

		emotion.musicForDucking = music[0];
		emotion.lightFACE = flares;
		emotion.lightSound = Sounds("FlareSound", 3, audio);
		emotion.dullScreen = Add<CanvasGroup>(dull.gameObject);
		emotion.dullScreen.alpha = 0;
		emotion.environmentSounds = ambience;
		// EmotionManager shares the same reflection image as the settings window.
		emotion.reflectionImage = reflection;

		// The title: letters, buttons, music; and the credits.
		GameObject titleCanvasGo = Obj("TitleCanvas");
		var titleCanvas = Add<Canvas>(titleCanvasGo);
		Add<Animator>(titleCanvasGo);
		// Transparent black at first; the continue fade and the credits button both use it as
		// their fade.
		Image titleFade = Tint(UI<Image>("TitleFade", titleCanvasGo), new Color(0, 0, 0, 0));
		string word = "ARCHIVE";
		var letters = new TitleLetter[word.Length];
		for (int i = 0; i < word.Length; i++)
			letters[i] = Add<TitleLetter>(Label("Letter" + i, titleCanvasGo, word.Substring(i, 1)).gameObject);
		// Chains each letter to the next; KickOff on the first starts the chain.
		for (int i = 0; i < word.Length - 1; i++) letters[i].nextLetter = letters[i + 1];
		TitleLetter last = letters[word.Length - 1];
		// Only the last letter gets the flag and the camera, canvas, fader and music for the
		// switch to the game.
		last.iAmTheLastOne = true;
		last.gameCamera = gameCamera;
		last.theCanvas = gameCanvas;
		last.crossFader = gameFader;
		last.mySoundFX = titleMusic;
		last.mynewMusic = music[0];
		Button startButton = Btn("StartButton", titleCanvasGo);
		Button continueButton = Btn("ContinueButton", titleCanvasGo);
		Button creditsButton = Btn("CreditsButton", titleCanvasGo);
		foreach (var pair in new[] { Tuple.Create(startButton, "开始"), Tuple.Create(continueButton, "继续"), Tuple.Create(creditsButton, "制作人员") })
		{
			Label("Label", pair.Item1.gameObject, pair.Item2);
			// KillMe is added first, so it runs before the listeners each button gets later.
			pair.Item1.onClick.AddListener(Add<KIllButton>(pair.Item1.gameObject).KillMe);
		}
		startButton.onClick.AddListener(Add<MainMenuClick>(startButton.gameObject).ClickMe);
		// Start thus runs KillMe, ClickMe, then KickOff.
		startButton.onClick.AddListener(letters[0].KickOff);
		var continueFade = Add<ContinueFade>(continueButton.gameObject);
		continueButton.onClick.AddListener(continueFade.KillMe);
		// Continue runs KillMe, the continue fade's KillMe, then reboots the chat.
		continueButton.onClick.AddListener(chat.reboot);
		continueFade.fadeTB = titleFade;
		continueFade.gameFTB = gameFader;
		continueFade.myNewMusic = music[0];
		continueFade.gameCanvas = gameCanvas;
		continueFade.gameCamera = gameCamera;
		continueFade.titleMusic = titleMusic;
		var credits = Add<CreditsButton>(creditsButton.gameObject);
		creditsButton.onClick.AddListener(credits.GoToCredits);
		credits.fadeBlack = titleFade;
		credits.music = titleFader;
		var platform = Add<PlatformSpecificButtonChoice>(titleCanvasGo);
		platform.appleButton = startButton;
		// Both choices name the same start button.
		platform.pcButton = startButton;
		// SelectButton runs from Host's onLoaded, after the whole scene is built, rather than
		// during the build.
		Host.onLoaded.Add(platform.SelectButton);

		GameObject creditsCanvasGo = Obj("CreditsCanvas", null, false);
		var creditsCanvas = Add<Canvas>(creditsCanvasGo);
		var creditsCamGo = Obj("CreditsCamera", null, false);
		Add<Camera>(creditsCamGo);
		Add<CreditsCamera>(creditsCamGo).myCanvas = creditsCanvas;
		// The credits camera starts inactive and is shared with TransitionManager.
		credits.newCamera = creditsCamGo.GetComponent<Camera>();
		GameObject scrollGo = Obj("CreditsScroll", creditsCanvasGo);
		var scroll = Add<CreditsScroll>(scrollGo);
		Label("CreditsText", scrollGo, "CornerStone\n警方档案系统");
		RawImage creditsMovie = UI<RawImage>("CreditsMovie", scrollGo, false);
		scroll.introCanvas = titleCanvas;
		scroll.gameCanvas = gameCanvas;
		// The scroll runs with speed 30 and maxY 2000.
		scroll.speed = 30;
		scroll.maxY = 2000;
		scroll.movieIMG = creditsMovie;
		// A 16 by 16 blank texture named black.
		scroll.loadingTexture = Art("black", 16, 16).texture;
		scroll.moviePlayerObjectPC = creditsMovie.gameObject;
		scroll.pcMovieGUI = Add<AVProWindowsMediaUGUIComponent>(creditsMovie.gameObject);
		Button skip = Btn("Skip", creditsCanvasGo);
		var creditsFade = Add<CreditsFade>(skip.gameObject);
		skip.onClick.AddListener(creditsFade.KillMe);
		// Transparent black; the Skip button fades through it.
		creditsFade.fadeTB = Tint(UI<Image>("CreditsFader", creditsCanvasGo), new Color(0, 0, 0, 0));

		// The database, its save and the transition out.
		GameObject dbGo = Obj("Database");
		var db = Add<NewUIDatabase>(dbGo);
		var saveLoad = Add<SaveLoad>(dbGo);
		var transition = Add<TransitionManager>(Obj("Transition"));
		// Added here because the TransitionManager only now exists.
		yes.onClick.AddListener(transition.Quit);

		// The CSV is read from Application.dataPath when the scene is built; if the file is
		// missing, ReadAllText throws and the build stops there.
		db.textDatabase = new TextAsset(File.ReadAllText(Application.dataPath + "/Database.csv"));
		db.myTextField = search;
		db.panelParent = resultPanel;
		db.panelParentSession = sessionBar;
		Button thumbPrefab = Prefab(Btn("Thumb", null));
		// The thumbnail and favourite templates both call JustBeenClicked on their own ClickyBox.
		thumbPrefab.onClick.AddListener(Add<ClickyBox>(thumbPrefab.gameObject).JustBeenClicked);
		db.imageBoxPrefab = thumbPrefab.GetComponent<Image>();
		Button favePrefab = Prefab(Btn("Fave", null));
		favePrefab.onClick.AddListener(Add<ClickyBox>(favePrefab.gameObject).JustBeenClicked);
		db.favedImageBoxPrefab = favePrefab.GetComponent<Image>();
		db.iconNewPrefab = Prefab(UI<Image>("New", null));
		db.iconNewPrefab.sprite = Art("new", 16, 16);
		Text historyItem = Prefab(UI<Text>("HistoryItem", null));
		// The history item is a Text with a Button added, so clicking it runs ClickHistoryItem.
		Add<Button>(historyItem.gameObject).onClick.AddListener(Add<HistoryItem>(historyItem.gameObject).ClickHistoryItem);
		db.historyItemPrefab = historyItem;
		db.historyParent = historyList;
		db.myHeadController = headMotion;
		db.myEmotionManager = emotion;
		db.musicArray = music;
		db.textBoxParent = clip;
		db.textBoxButton = thumbBox;
		db.summaryText = summary;
		db.userTags = tags;
		db.hourglass = hourglass;
		db.mySaveController = saveLoad;
		db.chatIcon = chatIcon.GetComponent<Image>();
		db.chatWindow = chatWin;
		db.chatShader = chatShade;
		db.myTransitionManager = transition;
		db.quitWindow = quitWin;
		db.continueButton = continueButton;
		db.startButton = startButton;
		db.creditsButton = creditsButton;
		db.desktopContainer = desktop;
		db.recycleBin = bin;
		// One zero-length array is assigned to both name fields, and one to all four position
		// fields.
		db.savedIconsDesktop = db.savedIconsBin = new string[0];
		db.savedIconsDesktop_PosX = db.savedIconsDesktop_PosY = db.savedIconsBin_PosX = db.savedIconsBin_PosY = new float[0];
		db.titleCamera = titleCamera;
		db.creditsCanvas = creditsCanvas;
		db.creditsFader = creditsFade;
		db.americanSpellings = new[] { "color", "favorite", "gray", "neighbor", "apologize", "jewelry" };
		// Paired by index with americanSpellings, as in color and colour.
		db.britishSpellings = new[] { "colour", "favourite", "grey", "neighbour", "apologise", "jewellery" };
		db.steamAchievementObject = steam;

		search.GetComponent<InputValidate>().dbObject = db;
		search.onValueChanged.AddListener(v => env.PlayKeyboardClick());
		search.onEndEdit.AddListener(v => search.GetComponent<InputValidate>().CheckSubmit());
		// Clicking SearchField through Host selects the field and then leans the head in.
		Host.clickHandlers[search.gameObject] = headMotion.LeanIn;
		tags.onValueChanged.AddListener(v => db.UpdateDetailText());
		detailClose.onClick.AddListener(db.ShutDetailText);
		// Closing the detail shuts the text first, then checks the score.
		detailClose.onClick.AddListener(db.CheckScore);

		saveLoad.myMegaDatabase = db;
		saveLoad.myChatContainer = chat.myTextContainer.gameObject;
		saveLoad.myChatBox = chat;
		saveLoad.myChatIcon = chatIconMaster;
		// Same order as the windows the desktop icons open.
		saveLoad.windows = new[] { dbWin, settingsWin, fragmentWin, mirrorWin, binWin, notesWin };
		saveLoad.detailWindow = detailGo;
		saveLoad.settingsWindow = settings;
		saveLoad.fragmentWindow = fragments;
		settings.myDB = db;
		fragments.myDB = db;
		desktopManager.myDB = db;
		othello.myDB = db;
		plotScore.myDatabase = db;
		scroll.myDB = db;
		scroll.myFader = creditsFade;

		transition.myDB = db;
		transition.myChat = chat;
		transition.creditsCamera = creditsCamGo.GetComponent<Camera>();
		transition.fTube1 = tubes[0];
		transition.fTube2 = tubes[1];
		transition.myFish = fisheye;
		transition.mySaveLoad = saveLoad;
		transition.myParentPanel = transitionPanel.rectTransform;
		transition.faceLight = faceFlicker;
		transition.myEmotionManager = emotion;
		transition.ftb = ftb;
		transition.ftw = ftw;
		// TransitionManager gets the fourth effect sound.
		transition.soundFX = effects[3];
	}
}
