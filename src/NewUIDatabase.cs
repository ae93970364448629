/*
 * Loads a comma-separated table of video clips from a text asset into in-memory records, then runs
 * text searches over them and lays out the matching thumbnails, the favourites strip, the search
 * history and the desktop icons. Awake builds the records into dataUID and restores a save if one
 * exists. A query goes from MyButtonPressed to RunQuery, which fills databaseData and starts a
 * one-second hourglass. Update then calls PopulateDatabaseList to draw the results once the
 * hourglass expires. Watching, favouriting and tagging all write back into the shared records,
 * which the SaveLoad component persists through repeated Save calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class NewUIDatabase : MonoBehaviour
{
	public UnityEngine.TextAsset textDatabase;
	public UnityEngine.UI.InputField myTextField;
	public UnityEngine.UI.Text scrollBox1;
	public UnityEngine.UI.Image scrollImg1;
	public UnityEngine.UI.Image panelParent;
	public UnityEngine.UI.Image panelParentSession;
	public UnityEngine.UI.Image imageBoxPrefab;
	public UnityEngine.UI.Image favedImageBoxPrefab;
	public UnityEngine.UI.Text textBoxPrefab;
	public UnityEngine.UI.Image iconNewPrefab;
	public HeadMotion myHeadController;
	public EmotionManager myEmotionManager;
	public UnityEngine.AudioSource[] musicArray;
	/// <summary>
	/// Index into musicArray of the track now playing; -1 means MarkMovieWatched has not switched
	/// tracks yet, so the first plot clip always starts its track.
	/// </summary>
	private int currentTrack = -1;
	public ClipDetail textBoxParent;
	public ClickyBox textBoxButton;
	public UnityEngine.UI.Text summaryText;
	public UnityEngine.UI.InputField userTags;
	public UnityEngine.UI.Image hourglass;
	public SaveLoad mySaveController;
	public UnityEngine.UI.Text historyItemPrefab;
	public UnityEngine.GameObject historyParent;
	/// <summary>
	/// Each entry is the raw query followed by " (count)", e.g. "murder (12)"; RunQuery and
	/// DrawHistoryList cut entries apart at that separator.
	/// </summary>
	public UnityScript.Lang.Array historyList = new UnityScript.Lang.Array();
	public bool hourGlassOn;
	public int recordsRead;
	/// <summary>
	/// One ArrayList per clip, filled in Awake. Layout: 0 raw id, 1 second column, 2 transcript, 3
	/// normalised search text, 4 watched flag, 5 row index, 6 fourth column, 7 user tags, 8 clip
	/// number string used for thumbnails, 9 display tags, 10 to 14 plot booleans, 15 parsed integer
	/// passed to the detail view as a time.
	/// </summary>
	public ArrayList dataUID;
	/// <summary>
	/// Time.time at which Update should stop the hourglass and draw the results; set one second
	/// ahead by RunQuery.
	/// </summary>
	public float timeToStop;
	/// <summary>
	/// Clip row indices in favourite order; FavoriteClip prevents duplicates and refreshFaves
	/// rewrites the order to match the on-screen layout.
	/// </summary>
	public UnityScript.Lang.Array favedClips = new UnityScript.Lang.Array();
	public ClickyBox lastClickyBox;
	/// <summary>
	/// Five 0/1 flags, one per plot column (fields 10 to 14); PlotScore sums them and CheckScore
	/// requires all five.
	/// </summary>
	public int[] plotFlags;
	public UnityEngine.UI.Image chatIcon;
	public UnityEngine.GameObject chatWindow;
	public UnityEngine.UI.Image chatShader;
	public TransitionManager myTransitionManager;
	public bool finishedGame;
	public UnityEngine.GameObject quitWindow;
	public UnityEngine.UI.Button continueButton;
	public UnityEngine.UI.Button startButton;
	public UnityEngine.UI.Button creditsButton;
	public UnityEngine.GameObject desktopContainer;
	public UnityEngine.GameObject recycleBin;
	/// <summary>
	/// The name and position arrays for the desktop and the bin are read in parallel by MoveIcons,
	/// so entry k of a name array uses entry k of its PosX and PosY arrays.
	/// </summary>
	public string[] savedIconsDesktop;
	public string[] savedIconsBin;
	public float[] savedIconsDesktop_PosX;
	public float[] savedIconsDesktop_PosY;
	public float[] savedIconsBin_PosX;
	public float[] savedIconsBin_PosY;
	public UnityEngine.Camera titleCamera;
	public int lastDetailID;
	public int lastMovieWatched;
	public UnityEngine.Canvas creditsCanvas;
	public CreditsFade creditsFader;
	/// <summary>
	/// Caps how many result thumbnails PopulateDatabaseList draws; RunQuery raises it for the
	/// unlock commands.
	/// </summary>
	public int databaseMaximumQuery = 5;
	public bool subtitlesEnabled = true;
	public bool glareEnabled;
	/// <summary>
	/// Parallel to britishSpellings: CheckAmerican replaces americanSpellings[i] with
	/// britishSpellings[i], so the second array must be at least as long as the first.
	/// </summary>
	public string[] americanSpellings;
	public string[] britishSpellings;
	public SteamStatsAndAchievements steamAchievementObject;
	public string searchString = "Murder";
	public int DatabaseEntryStringWidth = 720;
	public UnityEngine.Vector2 scrollPosition = new Vector2();
	public ArrayList databaseData = new ArrayList();
	public float deltaLook;
	public float deltaAim;
	public virtual void  Awake ()
	{
		// Reset here and then possibly overwritten by mySaveController.Load below, so a save's
		// flags take precedence.
		plotFlags = new int[] {0, 0, 0, 0, 0};
		this.dataUID = new ArrayList();
		string[] recordArray = this.textDatabase.text.Split('\n');
		// Starts at 1 to skip the header row. Row i gets row index i - 1 in field 5, and callers
		// look clips up by that value in dataUID, which matches only while every earlier row has
		// more than one field.
		for (int i = 1; i < recordArray.Length; i++)
		{
			string[] myLine = recordArray[i].Split(',');
			ArrayList clip = new ArrayList();
			clip.Add(myLine[0]);
			// Rows with a single field, such as an empty trailing line, are dropped instead of
			// failing on myLine[1].
			if (myLine.Length > 1)
			{
				clip.Add(myLine[1]);
				clip.Add(myLine[2]);
				// Every non-alphanumeric character becomes a space, and a trailing space is added.
				// This lets ReadMatchingStrings find whole words by looking for " word ",
				// including the last word.
				string searchText = Regex.Replace(myLine[2], "[^a-zA-Z0-9]", " ") + " ";
				clip.Add(searchText);
				clip.Add(false);
				clip.Add(i - 1);
				clip.Add(myLine[3]);
				// Field 7 holds the player's own tags; it starts as this placeholder and is
				// overwritten from the userTags field by ShutDetailText and UpdateDetailText.
				clip.Add("BLANK");
				clip.Add(myLine[4]);
				// Semicolons in the sheet become commas and '#' becomes a line break for the
				// display tags in field 9.
				string realTags = Regex.Replace(myLine[5], "[;]", ",");
				realTags = Regex.Replace(realTags, "[#]", "\n");
				clip.Add(realTags);
				clip.Add(myLine[6] == "TRUE");
				clip.Add(myLine[7] == "TRUE");
				clip.Add(myLine[8] == "TRUE");
				clip.Add(myLine[9] == "TRUE");
				clip.Add(myLine[10] == "TRUE");
				// Field 15 is later halved by DoTextBox once the clip has been watched.
				clip.Add(UnityBuiltins.parseInt(myLine[11]));
				this.dataUID.Add(clip);
			}
		}
		// With a save present, Start is hidden and Continue stays; Credits stays only if the
		// loaded save has finishedGame set. Without a save, only Start remains.
		if (this.mySaveController.SaveExists())
		{
			this.startButton.gameObject.SetActive(false);
			this.mySaveController.Load();
			if (!this.finishedGame)
			{
				this.creditsButton.gameObject.SetActive(false);
			}
		}
		else
		{
			this.continueButton.gameObject.SetActive(false);
			this.creditsButton.gameObject.SetActive(false);
		}

	}
	public virtual void  Update ()
	{
		// Escape closes the topmost thing in a fixed priority: a playing video, then quitting from
		// the title camera, then the credits, then confirming an open quit window, then the chat
		// window, and otherwise it opens the quit window.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (this.textBoxParent.moviePlaying)
			{
				this.textBoxParent.AbortTheVideo();
			}
			else
			{
				if (Camera.current == this.titleCamera)
				{
					Application.Quit();
				}
				else
				{
					if (this.creditsCanvas.gameObject.activeInHierarchy)
					{
						this.creditsFader.KillMe();
					}
					else
					{
						if (this.quitWindow.gameObject.activeInHierarchy)
						{
							this.myTransitionManager.Quit();
						}
						else
						{
							if (this.chatWindow.activeInHierarchy)
							{
								this.chatWindow.SetActive(false);
								this.chatShader.gameObject.SetActive(false);
							}
							else
							{
								this.quitWindow.gameObject.SetActive(true);
							}
						}
					}
				}
			}
		}
		// Results are held back until the hourglass time set by RunQuery passes;
		// PopulateDatabaseList clears hourGlassOn, so this fires once per query.
		if (this.hourGlassOn)
		{
			if (Time.time >= this.timeToStop)
			{
				this.PopulateDatabaseList();
			}
		}
	}
	/// <summary>
	/// Lowercases the input, then applies each pair in array order, so a replacement can feed a
	/// later pattern. The returned string is always lowercase, even when nothing matched.
	/// </summary>
	public virtual string CheckAmerican (string str)
	{
		str = str.ToLower();
		for (int i = 0; i < this.americanSpellings.Length; i++)
		{
			if (str.Contains(this.americanSpellings[i]))
			{
				str = str.Replace(this.americanSpellings[i], this.britishSpellings[i]);
			}
		}
		return str;
	}
	public virtual void  PopulateDatabaseList ()
	{
		// Both branches report the number of matches; the singular case has its own wording.
		if (this.databaseData.Count == 1)
		{
			this.summaryText.text = "已找到1条目。";
		}
		else
		{
			this.summaryText.text = this.databaseData.Count.ToString() + "条目已找到。";
		}
		// The count above includes every match, while only the first databaseMaximumQuery get
		// thumbnails; this appends the access-limit note when results are cut.
		if (this.databaseData.Count > this.databaseMaximumQuery)
		{
			this.summaryText.text = this.summaryText.text + " 访问权限受限 可访问前" + this.databaseMaximumQuery + " 项条目。";
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.panelParent.transform);
		while (enumerator.MoveNext())
		{
			Transform myChildTransform = (Transform)enumerator.Current;
			// Destroy is deferred until the end of the frame, so old thumbnails disappear together
			// with the new ones being added below.
			UnityEngine.Object.Destroy(myChildTransform.gameObject);
			UnityRuntimeServices.Update(enumerator, myChildTransform);
		}
		int queryNumber = 0;
		System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.databaseData);
		while (enumerator2.MoveNext())
		{
			ArrayList clip = (ArrayList)enumerator2.Current;
			// queryNumber keeps counting past the cap so the loop visits every result, but
			// thumbnails are built only for the first databaseMaximumQuery.
			if (queryNumber < this.databaseMaximumQuery)
			{
				object[] myArray = clip.ToArray();
				UnityRuntimeServices.Update(enumerator2, clip);
				UnityEngine.UI.Image imageBox = UnityEngine.Object.Instantiate(this.imageBoxPrefab);
				imageBox.transform.SetParent(this.panelParent.transform, false);
				// Thumbnails sit 105 units apart from the left edge: the third result (queryNumber
				// 2) goes at x = 210.
				imageBox.rectTransform.anchoredPosition = new Vector2(105 * queryNumber, 0);
				// The sprite rectangle assumes 320 by 241 thumbnail textures, centred pivot, one
				// pixel per unit.
				imageBox.overrideSprite = Sprite.Create(this.getThumbnail((string)myArray[8]), new Rect(0, 0, 320, 241), new Vector2(0.5f, 0.5f), 1);
				ClickyBox clickyBox = (ClickyBox)imageBox.GetComponent(typeof(ClickyBox));
				clickyBox.masterDatabaseObject = this;
				clickyBox.myIndex = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(myArray[5]);
				// Watched clips are greyed out; unwatched clips get the "new" badge placed at (20,
				// -20) inside the thumbnail.
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(myArray[4], true))
				{
					((UnityEngine.UI.Image)imageBox.GetComponent(typeof(UnityEngine.UI.Image))).color = new Color(0.75f, 0.75f, 0.75f, 1);
				}
				else
				{
					UnityEngine.UI.Image noticeImageBox = UnityEngine.Object.Instantiate(this.iconNewPrefab);
					noticeImageBox.transform.SetParent(imageBox.transform, false);
					noticeImageBox.rectTransform.anchoredPosition = new Vector2(20, -20);
				}
			}
			// The strip width is 105 per drawn thumbnail, capped at the limit: 8 results with a
			// limit of 5 gives min(840, 525) = 525. The scroll view is then reset to its left end.
			queryNumber++;
		}
		((UnityEngine.UI.Image)this.panelParent.GetComponent(typeof(UnityEngine.UI.Image))).rectTransform.sizeDelta = new Vector2(Mathf.Min(105 * queryNumber, 105 * this.databaseMaximumQuery), 85);
		((ScrollRect)this.panelParent.transform.parent.GetComponent(typeof(ScrollRect))).horizontalNormalizedPosition = 0;
		// Hides the hourglass so Update stops calling this method until the next query.
		this.hourGlassOn = false;
		this.hourglass.transform.gameObject.SetActive(false);
	}
	public virtual void  ShutDetailText ()
	{
		// Saves the tag field back into field 7 of the clip last opened by DoTextBox before hiding
		// the detail view; ReadMatchingStrings then searches these tags.
		ArrayList clip = (ArrayList)this.dataUID[this.textBoxButton.myIndex];
		clip[7] = this.userTags.text;
		this.textBoxParent.gameObject.SetActive(false);
	}
	public virtual void  UpdateDetailText ()
	{
		// Same write-back as ShutDetailText, but leaves the detail view open.
		ArrayList clip = (ArrayList)this.dataUID[this.textBoxButton.myIndex];
		clip[7] = this.userTags.text;
	}
	public virtual void  MyButtonPressed ()
	{
		// RunQuery is a coroutine because the random command waits a frame.
		StartCoroutine(RunQuery());
	}
	public virtual void  DeleteGame ()
	{
		this.mySaveController.DeleteSave();
		// Reloading the active scene runs Awake again, which now finds no save and shows only
		// Start.
		Application.LoadLevel(Application.loadedLevel);
	}
	public virtual System.Collections.IEnumerator RunQuery ()
	{
		((InputValidate)this.myTextField.GetComponent(typeof(InputValidate))).envAudio.turnOffAudio = true;
		// Line breaks are removed from the typed query. The InputValidate component's turnOffAudio
		// flag is set only while the text is rewritten and is restored right after.
		this.myTextField.text = this.myTextField.text.Replace("\r", string.Empty).Replace("\n", string.Empty);
		((InputValidate)this.myTextField.GetComponent(typeof(InputValidate))).envAudio.turnOffAudio = false;
		// Available only after finishing the game. The body lists every past query with its count
		// suffix removed, each wrapped in '%' (e.g. "%murder%%knife%"), and hands it to SendEmail.
		if (this.myTextField.text.ToLower() == "admin_share" && this.finishedGame)
		{
			var body = "Query list = ";
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.historyList);
			while (enumerator.MoveNext())
			{
				string current = (string)enumerator.Current;
				body = body + "%" + current.Substring(0, current.IndexOf(" (")) + "%";
				UnityRuntimeServices.Update(enumerator, current);
			}
			string subject = "Her Story Wordcloud Submission";
			this.SendEmail(body, subject);
			this.myTextField.text = string.Empty;
			this.summaryText.text = "Database share initialized.";
			yield break;
		}
		// No else follows, so checks continue after DeleteGame; the scene reload it requests takes
		// effect later.
		if (this.myTextField.text.ToLower() == "admin_delete")
		{
			this.DeleteGame();
		}
		// Starts the same one-second hourglass as a normal search. It waits one frame, then makes
		// databaseData a one-element list from GetRandom; Update draws it when the hourglass ends.
		// This branch does not save.
		if (this.myTextField.text.ToLower() == "admin_random" && this.finishedGame)
		{
			this.textBoxParent.gameObject.SetActive(false);
			this.timeToStop = Time.time + 1;
			this.hourglass.transform.gameObject.SetActive(true);
			((LoadingBar)this.hourglass.GetComponent(typeof(LoadingBar))).StartBar(1);
			this.hourGlassOn = true;
			this.myHeadController.LeanOut();
			yield return null;
			ArrayList randomResult = new ArrayList();
			randomResult.Add(this.GetRandom());
			this.databaseData = randomResult;
			this.myTextField.text = string.Empty;
			this.DoSteamAchievement("Achievement_Random");
		}
		else if (this.myTextField.text.ToLower() == "admin_unlock" && this.finishedGame)
		{
			// Raises the thumbnail cap from its default of 5 to 15 and reports the new limit.
			this.databaseMaximumQuery = 15;
			this.myTextField.text = string.Empty;
			this.summaryText.text = "账号已解锁。最大搜索数量已扩充至" + this.databaseMaximumQuery + ".";
			this.DoSteamAchievement("Achievement_Unlock");
		}
		else if (this.myTextField.text == "XYZZY_1789")
		{
			// This exact, case-sensitive input sets the cap to 275.
			this.databaseMaximumQuery = 275;
			this.myTextField.text = string.Empty;
			this.summaryText.text = "账号已解锁。最大搜索数量已扩充至" + this.databaseMaximumQuery + ".";
		}
		else if (this.myTextField.text.ToLower().Contains("admin_"))
		{
			this.myTextField.text = string.Empty;
			if (this.finishedGame)
			{
				this.summaryText.text = "无法识别用户命令。";
			}
			else
			{
				this.summaryText.text = "抱歉。当前权限禁止使用此用户命令。";
			}
		}
		else
		{
			// Holds the last history entry's query so that repeating the same search, ignoring
			// case, adds no new history line.
			string currentText = string.Empty;
			this.textBoxParent.gameObject.SetActive(false);
			this.timeToStop = Time.time + 1;
			this.hourglass.transform.gameObject.SetActive(true);
			((LoadingBar)this.hourglass.GetComponent(typeof(LoadingBar))).StartBar(1);
			this.hourGlassOn = true;
			this.myHeadController.LeanOut();
			// Spelling normalisation runs before the search. A query wrapped in double quotes must
			// match a whole transcript, and any other query matches word by word.
			string searchString = this.CheckAmerican(this.myTextField.text);
			if (searchString.StartsWith("\"") && searchString.EndsWith("\""))
			{
				this.databaseData = this.ReadExactStrings(searchString);
			}
			else
			{
				this.databaseData = this.ReadMatchingStrings(searchString);
			}
			// The count suffix is cut at " (" to get the bare query. With no history yet, leftover
			// history widgets are cleared instead.
			if (this.historyList.length > 0)
			{
				currentText = (string)this.historyList[this.historyList.length - 1];
				currentText = currentText.Substring(0, currentText.IndexOf(" ("));
			}
			else
			{
				System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.historyParent.transform);
				while (enumerator2.MoveNext())
				{
					Transform child = (Transform)enumerator2.Current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator2, child);
				}
			}
			// A new query is pushed as "text (count)". Its label is cut above 15 characters to 13
			// plus "...": a 16-character query with 3 results shows its first 13 characters, then
			// "... (3)".
			if (this.myTextField.text.ToLower() != currentText.ToLower())
			{
				this.historyList.Push(this.myTextField.text + " (" + this.databaseData.Count + ")");
				UnityEngine.UI.Text history = UnityEngine.Object.Instantiate(this.historyItemPrefab);
				string truncText = null;
				if (this.myTextField.text.Length > 15)
				{
					truncText = this.myTextField.text.Substring(0, 13) + "... (" + this.databaseData.Count + ")";
				}
				else
				{
					truncText = this.myTextField.text + " (" + this.databaseData.Count.ToString() + ")";
				}
				history.text = truncText;
				((HistoryItem)history.GetComponent(typeof(HistoryItem))).rawSearch = this.myTextField.text;
				history.transform.SetParent(this.historyParent.transform, false);
				// Each history line is 20 units below the previous one, starting at y = -10. The
				// panel height is max(20n + 20, 148), so it grows only after 7 entries: 7 gives
				// 160.
				history.rectTransform.anchoredPosition = new Vector2(10, -10 - 20 * (this.historyList.length - 1));
				((HistoryItem)history.GetComponent(typeof(HistoryItem))).masterDatabaseObject = this.gameObject;
				((RectTransform)this.historyParent.GetComponent(typeof(RectTransform))).sizeDelta = new Vector2(220, Mathf.Max(20 * this.historyList.length + 20, 148));
				if (this.steamAchievementObject != null)
				{
					if (this.steamAchievementObject.gameObject.activeSelf)
					{
						this.steamAchievementObject.SetSearchesStat(this.historyList.length);
					}
				}
			}
			// Every normal search is saved, including repeats that added no history line.
			this.mySaveController.Save();
		}
	}
	public virtual void  DrawHistoryList ()
	{
		// Rebuilds the whole history panel from historyList, for example after loading a save,
		// using the same spacing and 15-character cut as RunQuery.
		if (this.historyList.Count > 0)
		{
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.historyParent.transform);
			while (enumerator.MoveNext())
			{
				Transform myChildTransform = (Transform)enumerator.Current;
				UnityEngine.Object.Destroy(myChildTransform.gameObject);
				UnityRuntimeServices.Update(enumerator, myChildTransform);
			}
			int queryNumber = 0;
			System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.historyList);
			while (enumerator2.MoveNext())
			{
				string s = (string)enumerator2.Current;
				UnityEngine.UI.Text history = UnityEngine.Object.Instantiate(this.historyItemPrefab);
				// Splitting "murder (12)" on '(' gives "murder " with a trailing space as the
				// query, and " (" + "12)" as the count text. The trailing space is kept in
				// rawSearch here.
				string searchText = s.Split('(')[0];
				UnityRuntimeServices.Update(enumerator2, s);
				string countText = " (" + s.Split('(')[1];
				UnityRuntimeServices.Update(enumerator2, s);
				if (searchText.Length > 15)
				{
					history.text = searchText.Substring(0, 13) + "..." + countText;
					((HistoryItem)history.GetComponent(typeof(HistoryItem))).rawSearch = searchText;
				}
				else
				{
					history.text = searchText + countText;
					((HistoryItem)history.GetComponent(typeof(HistoryItem))).rawSearch = searchText;
				}
				history.transform.SetParent(this.historyParent.transform, false);
				history.rectTransform.anchoredPosition = new Vector2(10, -10 - 20 * queryNumber);
				((HistoryItem)history.GetComponent(typeof(HistoryItem))).masterDatabaseObject = this.gameObject;
				queryNumber++;
			}
			((RectTransform)this.historyParent.GetComponent(typeof(RectTransform))).sizeDelta = new Vector2(220, Mathf.Max(20 * this.historyList.length + 20, 148));
		}
	}
	public virtual UnityEngine.Texture2D getThumbnail (string dayIndexString)
	{
		// Builds "thumbs/D" plus the clip number with all spaces removed, and loads it from a
		// Resources folder; Resources.Load returns null when nothing is found at that path.
		string path = Regex.Replace("thumbs/D" + dayIndexString, " ", string.Empty);
		return (UnityEngine.Texture2D)Resources.Load(path, typeof(UnityEngine.Texture2D));
	}
	/// <summary>
	/// Returns the row indices of the thumbnails now in the results panel, in child order.
	/// FillQuery can rebuild the same panel from such a list.
	/// </summary>
	public virtual UnityScript.Lang.Array RecordQuery ()
	{
		UnityScript.Lang.Array queryList = new UnityScript.Lang.Array();
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.panelParent.transform);
		while (enumerator.MoveNext())
		{
			Transform myChildTransform = (Transform)enumerator.Current;
			int myUID = ((ClickyBox)myChildTransform.GetComponent(typeof(ClickyBox))).myIndex;
			UnityRuntimeServices.Update(enumerator, myChildTransform);
			queryList.Add(myUID);
		}
		return queryList;
	}
	/// <summary>
	/// Rebuilds the results panel from explicit row indices without applying databaseMaximumQuery.
	/// It also restores lastClickyBox if the last opened clip is among them.
	/// </summary>
	public virtual void  FillQuery (int[] list)
	{
		if (this.panelParent.transform.childCount != 0)
		{
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.panelParent.transform);
			while (enumerator.MoveNext())
			{
				Transform myChildTransform = (Transform)enumerator.Current;
				UnityEngine.Object.Destroy(myChildTransform.gameObject);
				UnityRuntimeServices.Update(enumerator, myChildTransform);
			}
		}
		int queryNumber = 0;
		for (int i = 0; i < list.Length; i++)
		{
			UnityEngine.UI.Image imageBox = UnityEngine.Object.Instantiate(this.imageBoxPrefab);
			imageBox.transform.SetParent(this.panelParent.transform, false);
			imageBox.rectTransform.anchoredPosition = new Vector2(105 * queryNumber, 0);
			// Looks up dataUID by position, so each value in list must be a valid row index.
			ArrayList thisClip = (ArrayList)this.dataUID[list[i]];
			imageBox.overrideSprite = Sprite.Create(this.getThumbnail((string)thisClip[8]), new Rect(0, 0, 320, 241), new Vector2(0.5f, 0.5f), 1);
			ClickyBox clickyBox = (ClickyBox)imageBox.GetComponent(typeof(ClickyBox));
			clickyBox.masterDatabaseObject = this;
			clickyBox.myIndex = list[i];
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[4], true))
			{
				((UnityEngine.UI.Image)imageBox.GetComponent(typeof(UnityEngine.UI.Image))).color = new Color(0.75f, 0.75f, 0.75f, 1);
			}
			else
			{
				UnityEngine.UI.Image noticeImageBox = UnityEngine.Object.Instantiate(this.iconNewPrefab);
				noticeImageBox.transform.SetParent(imageBox.transform, false);
				noticeImageBox.rectTransform.anchoredPosition = new Vector2(20, -20);
			}
			// Relinks lastClickyBox to the newly created box, so MarkMovieWatched's MakeOld calls
			// reach a live object after the rebuild.
			if (this.lastDetailID == list[i])
			{
				this.lastClickyBox = clickyBox;
			}
			queryNumber++;
		}
		((UnityEngine.UI.Image)this.panelParent.GetComponent(typeof(UnityEngine.UI.Image))).rectTransform.sizeDelta = new Vector2(Mathf.Min(105 * queryNumber, 105 * this.databaseMaximumQuery), 85);
		((ScrollRect)this.panelParent.transform.parent.GetComponent(typeof(ScrollRect))).horizontalNormalizedPosition = 0;
	}
	/// <summary>
	/// Opens the detail view for one clip and records it as the last one opened, which
	/// MarkMovieWatched and the tag write-back methods later rely on.
	/// </summary>
	public virtual void  DoTextBox (int myIndex, ClickyBox cbox)
	{
		this.lastClickyBox = cbox;
		this.lastDetailID = myIndex;
		ArrayList myArray = (ArrayList)this.dataUID[myIndex];
		int myParsedTime = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(myArray[15]);
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(myArray[4], true))
		{
			// Watched clips pass half the stored time, with integer division: 41 becomes 20.
			myParsedTime /= 2;
		}
		// Field 8, the clip number string, is passed both as the thumbnail key and converted to an
		// int.
		this.textBoxParent.FillDetails(this.getThumbnail((string)myArray[8]), myArray[2].ToString(), System.Convert.ToInt32(myArray[6]), System.Convert.ToInt32(myArray[8]), (string)myArray[9], myParsedTime, this, myIndex);
		this.textBoxButton.myIndex = myIndex;
		this.textBoxButton.masterDatabaseObject = this;
		((InputValidate)this.userTags.GetComponent(typeof(InputValidate))).envAudio.turnOffAudio = true;
		this.userTags.text = myArray[7].ToString();
		((InputValidate)this.userTags.GetComponent(typeof(InputValidate))).envAudio.turnOffAudio = false;
		this.textBoxParent.gameObject.SetActive(true);
	}
	/// <summary>
	/// Only the first call for a clip changes state. It counts the clip as read, checks
	/// achievements, plot flags and music, and marks its thumbnails old. The save at the end runs
	/// on every call.
	/// </summary>
	public virtual void  MarkMovieWatched (int myIndex)
	{
		ArrayList thisClip = (ArrayList)this.dataUID[myIndex];
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[4], true))
		{
			thisClip[4] = true;
			this.recordsRead++;
			if (this.steamAchievementObject != null)
			{
				if (this.steamAchievementObject.gameObject.activeSelf)
				{
					this.steamAchievementObject.SetClipsStat(this.recordsRead);
				}
			}
			// The progress achievements fire only when the count lands exactly on 136, 204 or 271.
			// recordsRead rises by one per newly watched clip, so each value is reached once.
			if (this.recordsRead == 136)
			{
				this.DoSteamAchievement("Achievement_50Percent");
			}
			else
			{
				if (this.recordsRead == 204)
				{
					this.DoSteamAchievement("Achievement_75Percent");
				}
				else
				{
					if (this.recordsRead == 271)
					{
						this.DoSteamAchievement("Achievement_100Percent");
					}
				}
			}
			// Field 8 holds the clip number as a string, so these comparisons are against string
			// literals.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[8], "536"))
			{
				this.DoSteamAchievement("Achievement_Clip_Song");
			}
			else
			{
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[8], "505"))
				{
					this.DoSteamAchievement("Achievement_Clip_Tattoo");
				}
				else
				{
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[8], "755"))
					{
						this.DoSteamAchievement("Achievement_Clip_Kiss");
					}
					else
					{
						if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[8], "323"))
						{
							this.DoSteamAchievement("Achievement_Clip_Rapunzel");
						}
						else
						{
							if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[8], "431"))
							{
								this.DoSteamAchievement("Achievement_Clip_Masterchef");
							}
							else
							{
								if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[8], "503"))
								{
									this.DoSteamAchievement("Achievement_Clip_Coffee");
								}
							}
						}
					}
				}
			}
			// The plot flags are checked in order and each one overwrites the chosen track, so the
			// last set flag wins: a clip with flags 11 and 14 picks track 4, and one with 10 and
			// 13 picks track 0.
			int myMusicTrack = -1;
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[10], true))
			{
				this.plotFlags[0] = 1;
				myMusicTrack = 0;
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[11], true))
			{
				this.plotFlags[1] = 1;
				myMusicTrack = 1;
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[12], true))
			{
				this.plotFlags[2] = 1;
				myMusicTrack = 1;
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[13], true))
			{
				this.plotFlags[3] = 1;
				myMusicTrack = 0;
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[14], true))
			{
				this.plotFlags[4] = 1;
				myMusicTrack = 4;
			}
			// Music changes only when a flagged clip asks for a different track; the old track is
			// stopped before the EmotionManager's ducking source is swapped and played.
			if (myMusicTrack != -1)
			{
				if (this.currentTrack != myMusicTrack)
				{
					this.myEmotionManager.musicForDucking.Stop();
					this.myEmotionManager.musicForDucking = this.musicArray[myMusicTrack];
					this.myEmotionManager.musicForDucking.Play();
					this.currentTrack = myMusicTrack;
				}
			}
			// The same clip can appear in both the results and favourites panels. The box that was
			// clicked is marked old directly, and any box with the same index in the other panel
			// is marked too.
			if (this.lastClickyBox != null)
			{
				this.lastClickyBox.MakeOld();
				if (this.lastClickyBox.transform.parent == this.panelParentSession.transform)
				{
					System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.panelParent.transform);
					while (enumerator.MoveNext())
					{
						Transform myChildTransform = (Transform)enumerator.Current;
						ClickyBox cb = (ClickyBox)myChildTransform.GetComponent(typeof(ClickyBox));
						UnityRuntimeServices.Update(enumerator, myChildTransform);
						if (cb != null)
						{
							if (cb.myIndex == myIndex)
							{
								cb.MakeOld();
							}
						}
					}
				}
				else
				{
					System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.panelParentSession.transform);
					while (enumerator2.MoveNext())
					{
						Transform myChildTransform2 = (Transform)enumerator2.Current;
						ClickyBox cb2 = (ClickyBox)myChildTransform2.GetComponent(typeof(ClickyBox));
						UnityRuntimeServices.Update(enumerator2, myChildTransform2);
						if (cb2 != null)
						{
							if (cb2.myIndex == myIndex)
							{
								cb2.MakeOld();
							}
						}
					}
				}
			}
		}
		this.mySaveController.Save();
	}
	/// <summary>
	/// Ranges from 0 to 5 because each flag is only ever set to 1.
	/// </summary>
	public virtual int PlotScore ()
	{
		return this.plotFlags[0] + this.plotFlags[1] + this.plotFlags[2] + this.plotFlags[3] + this.plotFlags[4];
	}
	public virtual ArrayList getClip (int myIndex)
	{
		return (ArrayList)this.dataUID[myIndex];
	}
	/// <summary>
	/// The chance of picking the first unwatched clip is (recordsRead / 271)^3 / 2, which grows
	/// with progress: at 136 read it is about 0.063, and with all 271 read it is 0.5. If every clip
	/// is watched, that branch returns the first clip.
	/// </summary>
	public virtual object GetRandom ()
	{
		float readShare = this.recordsRead;
		readShare /= 271;
		float bias = readShare * readShare * readShare / 2;
		if (UnityEngine.Random.Range(0f, 1f) >= bias)
		{
			// Squaring a uniform value skews picks toward early rows: 0.5 gives 0.25 × 270 = 67.5,
			// which is row 67. The clamp keeps the index within 0 to 270, so dataUID needs at
			// least 271 rows.
			float rand = UnityEngine.Random.Range(0f, 1f);
			rand = rand * rand * 270;
			int index = (int)rand;
			if (index > 270)
			{
				index = 270;
			}
			if (index < 0)
			{
				index = 0;
			}
			return this.dataUID[index];
		}
		else
		{
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.dataUID);
			while (enumerator.MoveNext())
			{
				ArrayList clip = (ArrayList)enumerator.Current;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(clip[4], true))
				{
					return clip;
				}
			}
			return this.dataUID[0];
		}
	}
	/// <summary>
	/// A clip already in favedClips is ignored. Otherwise it is appended, the strip is redrawn, and
	/// the game is saved, since FillFavorites returns true.
	/// </summary>
	public virtual void  FavoriteClip (int myIndex)
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.favedClips);
		while (enumerator.MoveNext())
		{
			int i = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator.Current);
			if (i == myIndex)
			{
				return;
			}
		}
		this.favedClips.push(myIndex);
		if (this.FillFavorites())
		{
			this.mySaveController.Save();
		}
	}
	public virtual bool FillFavorites ()
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.panelParentSession.transform);
		while (enumerator.MoveNext())
		{
			Transform myChildTransform = (Transform)enumerator.Current;
			// Children are deactivated before the deferred Destroy, so refreshFaves, which reads
			// only active children, ignores them in the same frame.
			myChildTransform.gameObject.SetActive(false);
			UnityRuntimeServices.Update(enumerator, myChildTransform);
			UnityEngine.Object.Destroy(myChildTransform.gameObject);
			UnityRuntimeServices.Update(enumerator, myChildTransform);
		}
		int queryNumber = 0;
		System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.favedClips);
		while (enumerator2.MoveNext())
		{
			int i = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator2.Current);
			ArrayList thisClip = (ArrayList)this.dataUID[i];
			// Boxes are laid out in favedClips order, 105 units apart. Unlike the results strip,
			// the width 105 × count is not capped.
			UnityRuntimeServices.Update(enumerator2, i);
			UnityEngine.UI.Image imageBox = UnityEngine.Object.Instantiate(this.favedImageBoxPrefab);
			imageBox.transform.SetParent(this.panelParentSession.transform, false);
			imageBox.rectTransform.anchoredPosition = new Vector2(105 * queryNumber, 0);
			imageBox.overrideSprite = Sprite.Create(this.getThumbnail((string)thisClip[8]), new Rect(0, 0, 320, 241), new Vector2(0.5f, 0.5f), 1);
			ClickyBox clickyBox = (ClickyBox)imageBox.GetComponent(typeof(ClickyBox));
			clickyBox.masterDatabaseObject = this;
			clickyBox.myIndex = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(thisClip[5]);
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisClip[4], true))
			{
				((UnityEngine.UI.Image)imageBox.GetComponent(typeof(UnityEngine.UI.Image))).color = new Color(0.75f, 0.75f, 0.75f, 1);
			}
			else
			{
				UnityEngine.UI.Image noticeImageBox = UnityEngine.Object.Instantiate(this.iconNewPrefab);
				noticeImageBox.transform.SetParent(imageBox.transform, false);
				noticeImageBox.rectTransform.anchoredPosition = new Vector2(20, -20);
			}
			queryNumber++;
		}
		((UnityEngine.UI.Image)this.panelParentSession.GetComponent(typeof(UnityEngine.UI.Image))).rectTransform.sizeDelta = new Vector2(105 * queryNumber, 85);
		return true;
	}
	/// <summary>
	/// Reads the favourites strip left to right by world x position and rewrites favedClips in that
	/// order. The active boxes are expected to match favedClips one to one, since entries are
	/// overwritten by position.
	/// </summary>
	public virtual void  refreshFaves ()
	{
		UnityScript.Lang.Array childList = new UnityScript.Lang.Array();
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.panelParentSession.transform);
		while (enumerator.MoveNext())
		{
			Transform myChildTransform = (Transform)enumerator.Current;
			if (myChildTransform.gameObject.activeSelf)
			{
				childList.Add(myChildTransform);
				UnityRuntimeServices.Update(enumerator, myChildTransform);
			}
		}
		int i = 0;
		childList.sort(delegate(object a, object b) {
			return this.compareX((Transform)a, (Transform)b);
		});
		System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(childList);
		while (enumerator2.MoveNext())
		{
			Transform element = (Transform)enumerator2.Current;
			this.favedClips[i] = ((ClickyBox)element.GetComponent(typeof(ClickyBox))).myIndex;
			UnityRuntimeServices.Update(enumerator2, element);
			i++;
		}
	}
	/// <summary>
	/// Comparison for the sort in refreshFaves: ascending world x, with equal x counted as equal.
	/// </summary>
	public virtual int compareX (UnityEngine.Transform a, UnityEngine.Transform b)
	{
		if (a.position.x < b.position.x)
		{
			return -1;
		}
		if (a.position.x > b.position.x)
		{
			return 1;
		}
		return 0;
	}
	/// <summary>
	/// Returns clips whose whole transcript equals the query after both are reduced to lowercase
	/// letters and digits, so surrounding quotes and punctuation are ignored. Typing "Hello, world"
	/// in quotes matches only a clip whose transcript reduces to "helloworld".
	/// </summary>
	public virtual System.Collections.ArrayList ReadExactStrings (string searchString)
	{
		System.Collections.ArrayList finalList = new System.Collections.ArrayList();
		searchString = Regex.Replace(searchString.ToLower(), "[^a-zA-Z0-9]", string.Empty);
		searchString = Regex.Replace(searchString.ToLower(), " ", string.Empty);
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.dataUID);
		while (enumerator.MoveNext())
		{
			ArrayList work = (ArrayList)enumerator.Current;
			string clippedLine = Regex.Replace(work[3].ToString().ToLower(), "[^a-zA-Z0-9]", string.Empty);
			UnityRuntimeServices.Update(enumerator, work);
			// Field 3 already has every non-alphanumeric character turned into a space, so
			// removing spaces leaves only letters and digits, the same form as searchString.
			clippedLine = Regex.Replace(work[3].ToString().ToLower(), " ", string.Empty);
			UnityRuntimeServices.Update(enumerator, work);
			if (clippedLine == searchString)
			{
				finalList.Add(work);
				UnityRuntimeServices.Update(enumerator, work);
			}
		}
		return finalList;
	}
	/// <summary>
	/// A clip matches only when every query word appears as a whole word in its search text (field
	/// 3) or its user tags (field 7). Matches are returned in table order.
	/// </summary>
	public virtual System.Collections.ArrayList ReadMatchingStrings (string searchString)
	{
		System.Collections.ArrayList finalList = new System.Collections.ArrayList();
		searchString = Regex.Replace(searchString.ToLower(), "[^a-zA-Z0-9]", " ");
		// Runs of spaces collapse to one before splitting, so "knife,  blood" gives the words
		// "knife" and "blood".
		searchString = Regex.Replace(searchString, " {2,}", " ");
		string[] searchArray = searchString.Split(' ');
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.dataUID);
		while (enumerator.MoveNext())
		{
			ArrayList work = (ArrayList)enumerator.Current;
			string clippedLine = work[3].ToString().ToLower() + " " + Regex.Replace(work[7].ToString().ToLower(), "[^a-zA-Z0-9]", " ") + " ";
			UnityRuntimeServices.Update(enumerator, work);
			int myMarker = 0;
			for (int i = 0; i < searchArray.Length; i++)
			{
				string strippedSearch = " " + searchArray[i] + " ";
				string sSearch = strippedSearch;
				string esSearch = strippedSearch;
				// Each word also matches simple plural and singular forms. "boxes" tries " boxes
				// ", " box " and " boxe ". "cats" tries " cats " and " cat ". "dog" tries " dog ",
				// " dogs " and " doges ".
				if (searchArray[i].EndsWith("es"))
				{
					sSearch = strippedSearch.Remove(strippedSearch.Length - 3) + " ";
					esSearch = strippedSearch.Remove(strippedSearch.Length - 2) + " ";
				}
				else
				{
					if (searchArray[i].ToLower().EndsWith("s"))
					{
						sSearch = strippedSearch.Remove(strippedSearch.Length - 2) + " ";
					}
					else
					{
						esSearch = " " + searchArray[i].ToLower() + "es ";
						sSearch = " " + searchArray[i].ToLower() + "s ";
					}
				}
				if (clippedLine.Contains(strippedSearch) || clippedLine.Contains(sSearch) || clippedLine.Contains(esSearch))
				{
					myMarker++;
				}
			}
			// A word counts once even if it matches several times, so myMarker equals the word
			// count only when every word matched.
			if (myMarker == searchArray.Length)
			{
				finalList.Add(work);
				UnityRuntimeServices.Update(enumerator, work);
			}
		}
		return finalList;
	}
	/// <summary>
	/// Shows the chat icon only when more than 108 clips have been read and all five plot flags are
	/// set.
	/// </summary>
	public virtual void  CheckScore ()
	{
		if (this.recordsRead > 108)
		{
			if (this.PlotScore() == 5)
			{
				this.chatIcon.gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Restores saved icon layout: every icon from the desktop and the bin is gathered, then each
	/// saved name moves the icons with that name into the named container at the saved position.
	/// </summary>
	public virtual void  MoveIcons ()
	{
		UnityScript.Lang.Array icons = new UnityScript.Lang.Array();
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.desktopContainer.transform);
		while (enumerator.MoveNext())
		{
			Transform myChildTransform = (Transform)enumerator.Current;
			icons.Add(myChildTransform.gameObject);
			UnityRuntimeServices.Update(enumerator, myChildTransform);
		}
		System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.recycleBin.transform);
		while (enumerator2.MoveNext())
		{
			Transform myChildTransform2 = (Transform)enumerator2.Current;
			icons.Add(myChildTransform2.gameObject);
			UnityRuntimeServices.Update(enumerator2, myChildTransform2);
		}
		RectTransform myRectTransform = null;
		int counter = 0;
		System.Collections.IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(this.savedIconsDesktop);
		while (enumerator3.MoveNext())
		{
			string iconName = (string)enumerator3.Current;
			System.Collections.IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(icons);
			while (enumerator4.MoveNext())
			{
				GameObject icon = (GameObject)enumerator4.Current;
				if (icon.name == iconName)
				{
					icon.transform.SetParent(this.desktopContainer.transform, false);
					UnityRuntimeServices.Update(enumerator4, icon);
					myRectTransform = (RectTransform)icon.GetComponent(typeof(RectTransform));
					UnityRuntimeServices.Update(enumerator4, icon);
					myRectTransform.anchoredPosition = new Vector3(this.savedIconsDesktop_PosX[counter], this.savedIconsDesktop_PosY[counter]);
					// Moving each restored icon to last sibling makes the saved order the draw
					// order, so later names are drawn on top.
					icon.transform.SetAsLastSibling();
					UnityRuntimeServices.Update(enumerator4, icon);
				}
			}
			// counter advances even when no icon has the saved name, so the positions stay aligned
			// with their names.
			counter++;
		}
		counter = 0;
		System.Collections.IEnumerator enumerator5 = UnityRuntimeServices.GetEnumerator(this.savedIconsBin);
		while (enumerator5.MoveNext())
		{
			string iconName = (string)enumerator5.Current;
			System.Collections.IEnumerator enumerator6 = UnityRuntimeServices.GetEnumerator(icons);
			while (enumerator6.MoveNext())
			{
				GameObject icon = (GameObject)enumerator6.Current;
				if (icon.name == iconName)
				{
					icon.transform.SetParent(this.recycleBin.transform, false);
					UnityRuntimeServices.Update(enumerator6, icon);
					myRectTransform = (RectTransform)icon.GetComponent(typeof(RectTransform));
					UnityRuntimeServices.Update(enumerator6, icon);
					myRectTransform.anchoredPosition = new Vector3(this.savedIconsBin_PosX[counter], this.savedIconsBin_PosY[counter]);
					icon.transform.SetAsLastSibling();
					UnityRuntimeServices.Update(enumerator6, icon);
				}
			}
			counter++;
		}
	}
	/// <summary>
	/// Opens the user's mail client through a mailto link. The body is encoded with XOR, wrapped in
	/// angle brackets, and URL-escaped. Both the encoded and the decoded body are printed to the
	/// log.
	/// </summary>
	public virtual void  SendEmail (string body, string subject)
	{
		string recipient = "wordcloud@game.example";
		subject = this.MyEscapeURL(subject);
		print(this.XOR(body));
		print(this.UNXOR(this.XOR(body)));
		body = "<" + this.XOR(body) + ">";
		body = this.MyEscapeURL(body);
		Application.OpenURL("mailto:" + recipient + "?subject=" + subject + "&body=" + body);
	}
	public virtual string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+", "%20");
	}
	/// <summary>
	/// Despite the name, each character is shifted up by its position modulo the key's length; the
	/// key's characters themselves are not used. "ab" becomes "ac". Convert.ToChar throws
	/// OverflowException if a shifted code passes the char range.
	/// </summary>
	public virtual string XOR (string message)
	{
		string key = "!() ()!";
		string secure_message = string.Empty;
		int ord = default(int);
		int mod = default(int);
		for (int i = 0; i < message.Length; i++)
		{
			ord = message[i];
			mod = i % key.Length;
			secure_message = secure_message + System.Convert.ToChar(ord + mod);
		}
		return secure_message;
	}
	/// <summary>
	/// Reverses XOR by subtracting the same position-based shift, so UNXOR(XOR(s)) returns s.
	/// </summary>
	public virtual string UNXOR (string message)
	{
		string key = "!() ()!";
		string unsecure_message = string.Empty;
		int ord = default(int);
		int mod = default(int);
		for (int i = 0; i < message.Length; i++)
		{
			ord = message[i];
			mod = i % key.Length;
			unsecure_message = unsecure_message + System.Convert.ToChar(ord - mod);
		}
		return unsecure_message;
	}
	/// <summary>
	/// Asks for an achievement only when the achievement object is assigned and active, and logs
	/// the request.
	/// </summary>
	public virtual void  DoSteamAchievement (string ach_id)
	{
		if (this.steamAchievementObject != null)
		{
			if (this.steamAchievementObject.gameObject.activeSelf)
			{
				UnityEngine.Debug.Log("Requesting Steam Achievement: " + ach_id);
				this.steamAchievementObject.RequestUnlockAchievement(ach_id);
			}
		}
	}
	public virtual void  Main ()
	{
	}
}
