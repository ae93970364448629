/*
 * Writes the game's state to a binary file under the persistent data path and restores it from
 * that file. Save gathers values from the database component, the desktop and recycle-bin icons,
 * the windows array and the chat lines into one SaveData object, then serializes it with a
 * BinaryFormatter using VersionDeserializationBinder. Load reads the object back and pushes each
 * value into the same components. Both sides depend on matching orders: tags and flags follow
 * dataUID order, and window entries follow the windows array, so reordering either between a save
 * and a load puts values on the wrong entries.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.UI;

[System.Serializable]
public class SaveLoad : MonoBehaviour {

	public NewUIDatabase myMegaDatabase;
	public GameObject myChatContainer;
	public ChatBox myChatBox;
	public ChatIconMaster myChatIcon;
	public GameObject[] windows;
	public GameObject detailWindow;
	public SettingsWindow settingsWindow;
	public FragmentManager fragmentWindow;	

	/// <summary>
	/// File name only; Save(), Load(), SaveExists() and DeleteSave() join it to
	/// Application.persistentDataPath with a slash.
	/// </summary>
	public string currentFilePath = "SaveData.cjc";

	public virtual void Awake() {		
		// Done in Awake so the variable is already set before any Save or Load call made from
		// Start or later.
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}
	
	public virtual void Start() {
		
	}
	
	public virtual void Update() {
		
	}

	public virtual void Save() {
		string filePath = Application.persistentDataPath + "/" + currentFilePath;
		Save(filePath);
	}

	/// <summary>
	/// Prints each dataUID record's index with its element 4, which is the value Save stores as
	/// that record's flag, then prints every history entry.
	/// </summary>
	public virtual void DebugDump() {	
		int i = 0;
		foreach (object rawEntry in myMegaDatabase.dataUID) {
			object entry = rawEntry;
			if (!(entry is ArrayList)) {
				entry = RuntimeServices.Coerce(entry, typeof(ArrayList));
			}
			ArrayList q = (ArrayList)entry;
			print((("flag(" + i) + ") = ") + q[4]);
			i += 1;
		}
		foreach (object rawEntry in myMegaDatabase.historyList) {
			object entry = rawEntry;
			if (!(entry is string)) {
				entry = RuntimeServices.Coerce(entry, typeof(string));
			}
			string s = ((string)(entry));
			print("history: " + s);
		}
	}

	public virtual void Save(string filePath) {


		SaveData saveData = new SaveData();

		UnityScript.Lang.Array exhumedTags = new UnityScript.Lang.Array();
		UnityScript.Lang.Array exhumedFlags = new UnityScript.Lang.Array();
		// k indexes both arrays together, so position k in tags and flags matches the k-th dataUID
		// record, and Load reads them back in that same order.
		int k = 0;
		
		foreach( object rawEntry in myMegaDatabase.dataUID ) {
			object entry = rawEntry;
			if ( !(entry is ArrayList) ) {
				entry = RuntimeServices.Coerce( entry, typeof(ArrayList) );
			}
			ArrayList data = (ArrayList)entry;
			// Only element 7, the tag, and element 4, the flag, of each record are saved.
			exhumedTags[k] = data[7];
			exhumedFlags[k] = data[4];
			k++;
		}
		

		UnityScript.Lang.Array iconsInDesktopList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array posxInDesktopList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array posyInDesktopList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array iconsInBinList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array posxInBinList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array posyInBinList = new UnityScript.Lang.Array();
		RectTransform recty = null;
		// Recycle-bin children are read first, then desktop children. Each child's name, anchored
		// X and anchored Y go into three parallel arrays, so index n in all three describes the
		// same icon.
		foreach (Transform icon in myMegaDatabase.recycleBin.transform) {						
			iconsInBinList.Add(icon.gameObject.name);
			recty = (RectTransform)icon.GetComponent(typeof(RectTransform));
		    posxInBinList.Add(recty.anchoredPosition.x);
			posyInBinList.Add(recty.anchoredPosition.y);
		}

		foreach (Transform icon in myMegaDatabase.desktopContainer.transform) {						
			iconsInDesktopList.Add(icon.gameObject.name);
			recty = (RectTransform)icon.GetComponent(typeof(RectTransform));
		    posxInDesktopList.Add(recty.anchoredPosition.x);
			posyInDesktopList.Add(recty.anchoredPosition.y);
		}



		saveData.subtitlesEnabled = myMegaDatabase.subtitlesEnabled;
		saveData.glareEnabled = myMegaDatabase.glareEnabled;
		saveData.dbMaxQuery = myMegaDatabase.databaseMaximumQuery;
		saveData.queryText = myMegaDatabase.summaryText.text;
		// ToBuiltin copies each UnityScript Array into a typed array of the given element type,
		// which is the form the SaveData fields hold.
		saveData.playerTags = (string[]) exhumedTags.ToBuiltin(typeof(string));
		saveData.playerFlags = (bool[]) exhumedFlags.ToBuiltin(typeof(bool));
		saveData.playerHistory = (string[]) myMegaDatabase.historyList.ToBuiltin(typeof(string));			
		// refreshFaves runs before favedClips is read, so the saved favourites include its update.
		myMegaDatabase.refreshFaves();		
		saveData.playerFaves = (int[]) myMegaDatabase.favedClips.ToBuiltin(typeof(int));
		saveData.lastWatchedID = myMegaDatabase.lastMovieWatched;				
		// The query is stored as an int array and passed back unchanged to FillQuery on load.
		saveData.playerQuery = (int[]) myMegaDatabase.RecordQuery().ToBuiltin(typeof(int));
		saveData.finishedGame = myMegaDatabase.finishedGame;
		saveData.iconsInDesktop = (string[]) iconsInDesktopList.ToBuiltin(typeof(string));
		saveData.positionsInDesktopX = (float[]) posxInDesktopList.ToBuiltin(typeof(float));
		saveData.positionsInDesktopY = (float[]) posyInDesktopList.ToBuiltin(typeof(float));
		saveData.iconsInBin = (string[]) iconsInBinList.ToBuiltin(typeof(string));
		saveData.positionsInBinX = (float[]) posxInBinList.ToBuiltin(typeof(float));
		saveData.positionsInBinY = (float[]) posyInBinList.ToBuiltin(typeof(float));

		UnityScript.Lang.Array windowPosX = new UnityScript.Lang.Array();
		UnityScript.Lang.Array windowPosY = new UnityScript.Lang.Array();
		UnityScript.Lang.Array windowStat = new UnityScript.Lang.Array();

		// One entry per element of windows, in array order. Positions are world-space transform X
		// and Y; Z is not saved, and Load keeps each window's current Z.
		for(int j = 0; j < windows.Length; j++) {
			windowPosX.Add(windows[j].transform.position.x);
			windowPosY.Add(windows[j].transform.position.y);
			// activeInHierarchy is false under an inactive parent even if the window itself is
			// active, and Load applies this value with SetActive.
			windowStat.Add(windows[j].activeInHierarchy);
		}
		saveData.windowsPositionsX = (float[]) windowPosX.ToBuiltin( typeof(float) );
		saveData.windowsPositionsY = (float[]) windowPosY.ToBuiltin( typeof(float) );
		saveData.windowsOpen = (bool[]) windowStat.ToBuiltin( typeof(bool) );
		saveData.searchString = myMegaDatabase.myTextField.text;
		saveData.detailID = myMegaDatabase.lastDetailID;

		UnityScript.Lang.Array chatTexts = new UnityScript.Lang.Array();
		UnityScript.Lang.Array chatColors = new UnityScript.Lang.Array();

		// Every child of the chat container needs a Text component. Its color is reduced to a
		// name: exact grey, red or blue keep that name, and any other color becomes dGrey, which
		// Load turns back into (0.2, 0.2, 0.2, 1).
		foreach (Transform line in myChatContainer.transform) {						
			Text texCom = (Text)line.GetComponent(typeof(Text));
			chatTexts.Add(texCom.text);
			
			if(texCom.color == Color.grey) {
				chatColors.Add("grey");
			} else if (texCom.color == Color.red) {
				chatColors.Add("red");
			} else if (texCom.color == Color.blue) {
				chatColors.Add("blue");
			} else {
				chatColors.Add("dGrey");
			}			
		}

		saveData.chatStrings = (string[]) chatTexts.ToBuiltin(typeof(string));
		saveData.chatColors = (string[]) chatColors.ToBuiltin(typeof(string));
		saveData.chatResponse = myChatBox.waitingForResponse;
		saveData.chatState = myChatBox.state;
		saveData.chatButton = myChatBox.myChatButton.gameObject.activeSelf;
		saveData.chatInputActive = myChatBox.myInputField.interactable;

		// FileMode.Create replaces any existing file at the path.
		FileStream file = File.Open (filePath, FileMode.Create);		
		BinaryFormatter bf = new BinaryFormatter ();
		bf.Binder = new VersionDeserializationBinder ();
		bf.Serialize (file, saveData);
		file.Close ();

	}

	public virtual void Load() {
		string filePath = Application.persistentDataPath + "/" + currentFilePath;
		Load(filePath);
	}

	public virtual bool SaveExists() {
		string filePath = Application.persistentDataPath + "/" + currentFilePath;		
		return File.Exists(filePath);

	}

	public virtual void DeleteSave() {
		string filePath = Application.persistentDataPath + "/" + currentFilePath;	
		// Checking first means the call does nothing when no save file exists.
		if(File.Exists(filePath)) {

			File.Delete(filePath);

		}
	}

	public virtual void Load(string filePath) {		
		// FileMode.Open needs the file to exist, which SaveExists can check beforehand. The
		// finally block closes the stream whether or not Deserialize throws.
		FileStream file = File.Open (filePath, FileMode.Open);		
		BinaryFormatter bf = new BinaryFormatter ();
		bf.Binder = new VersionDeserializationBinder ();
		object loaded;
		try {
			loaded = bf.Deserialize( file );
		} finally {
			file.Close ();
		}
		// A result that is not already SaveData goes through Boo runtime coercion before the cast.
		if( !(loaded is SaveData) ) {
			loaded = RuntimeServices.Coerce( loaded, typeof(SaveData) );
		}
		SaveData saveData = (SaveData)loaded;

		// The typed arrays from the file are converted into UnityScript Arrays and replace the
		// database's lists outright.
		myMegaDatabase.favedClips = (UnityScript.Lang.Array) saveData.playerFaves;
		myMegaDatabase.historyList = (UnityScript.Lang.Array) saveData.playerHistory;		
		myMegaDatabase.databaseMaximumQuery = saveData.dbMaxQuery;
		myMegaDatabase.summaryText.text = saveData.queryText;
		// recordsRead restarts at zero and is recounted below from the restored flags.
		myMegaDatabase.recordsRead = 0;

		String[] receivedTags = saveData.playerTags;
		bool[] receivedFlags = saveData.playerFlags;
		int j = 0;

		// Tags and flags are written back by position j, so the saved arrays need at least as many
		// entries as dataUID has records. For each record whose restored flag is true, recordsRead
		// rises by one, and each of elements 10 to 14 that is true sets plotFlags 0 to 4 to 1. For
		// example, a read record with element 12 true sets plotFlags[2].
		foreach(object rawEntry in myMegaDatabase.dataUID) {
			object entry = rawEntry;
			if( !(entry is ArrayList) ) {
				entry = RuntimeServices.Coerce( entry, typeof(ArrayList) );
			}
			ArrayList q = (ArrayList)entry;
			q[7] = receivedTags[j];
			q[4] = receivedFlags[j];
			j += 1;
			if (RuntimeServices.EqualityOperator(q[4], true)) {				
				myMegaDatabase.recordsRead += 1;
				if (RuntimeServices.EqualityOperator(q[10], true)) {
					myMegaDatabase.plotFlags[0] = 1;
				}
				if (RuntimeServices.EqualityOperator(q[11], true)) {
					myMegaDatabase.plotFlags[1] = 1;
				}		
				if (RuntimeServices.EqualityOperator(q[12], true)) {
					myMegaDatabase.plotFlags[2] = 1;
				}
				if (RuntimeServices.EqualityOperator(q[13], true)) {
					myMegaDatabase.plotFlags[3] = 1;
				}
				if (RuntimeServices.EqualityOperator(q[14], true)) {
					myMegaDatabase.plotFlags[4] = 1;
				}
			}
		}
		// Both redraws come after historyList and favedClips were replaced above, so they show the
		// loaded lists.
		myMegaDatabase.DrawHistoryList();
		myMegaDatabase.FillFavorites();

		myMegaDatabase.lastMovieWatched = saveData.lastWatchedID;
		myMegaDatabase.subtitlesEnabled = saveData.subtitlesEnabled;
		myMegaDatabase.glareEnabled = saveData.glareEnabled;
		myMegaDatabase.lastDetailID = saveData.detailID;
		myMegaDatabase.myTextField.text = saveData.searchString;

		myMegaDatabase.FillQuery(saveData.playerQuery);

		// Called after lastDetailID is restored, so the text box shows the saved detail entry.
		myMegaDatabase.DoTextBox(myMegaDatabase.lastDetailID, myMegaDatabase.lastClickyBox);
		myMegaDatabase.finishedGame = saveData.finishedGame;

		int i = 0;
		// Window w takes the w-th saved X, Y and open state, so the saved arrays need at least
		// windows.Length entries.
		for(int w = 0; w < windows.Length; w++) { 
			windows[w].transform.position = new Vector3(saveData.windowsPositionsX[i], 
				saveData.windowsPositionsY[i], windows[w].transform.position.z);
			windows[w].SetActive(saveData.windowsOpen[i]);
			i++;
		}

		// Only a chat icon whose object is already active is marked initialized and faded and has
		// its Image set to white.
		if ( myChatIcon.gameObject.activeSelf == true ) {			
			myChatIcon.initialized = true;
			myChatIcon.faded = true;
			((Image)myChatIcon.GetComponent(typeof(Image))).color = Color.white;
		}

		// Icon names and positions are only stored on the database here; no icon is moved in this
		// method.
		myMegaDatabase.savedIconsDesktop = saveData.iconsInDesktop;
		myMegaDatabase.savedIconsBin = saveData.iconsInBin;
		myMegaDatabase.savedIconsDesktop_PosX = saveData.positionsInDesktopX;
		myMegaDatabase.savedIconsDesktop_PosY = saveData.positionsInDesktopY;
		myMegaDatabase.savedIconsBin_PosX = saveData.positionsInBinX;
		myMegaDatabase.savedIconsBin_PosY = saveData.positionsInBinY;

		// RefreshSettings copies the restored subtitle and glare flags into the toggles, but
		// returns early if it already ran this frame.
		settingsWindow.RefreshSettings();

		fragmentWindow.RefreshContent();

		i = 0;
		// Each saved line is re-added with its color name turned back into a Color. i counts the
		// lines and indexes chatColors in step, so chatColors needs an entry for every chat
		// string.
		foreach(string otherString in saveData.chatStrings) {
			Color receivedColor = new Color();
			if(saveData.chatColors[i] == "grey") {
				receivedColor = Color.grey;
			} else if (saveData.chatColors[i] == "red") {
				receivedColor = Color.red;
			} else if (saveData.chatColors[i] == "blue") {
				receivedColor = Color.blue;
			} else {
				receivedColor = new Color(.2f,.2f,.2f,1);
			}
			myChatBox.ReloadAddText(otherString, receivedColor);
			i++;
		}

		// firstTime is cleared only when at least one chat line was restored.
		if ( i > 0 ) {
			myChatBox.firstTime = false;
		}

		myChatBox.waitingForResponse = saveData.chatResponse;
		myChatBox.state = saveData.chatState;
		// waitTilTime is reset to 0 instead of being restored from the file.
		myChatBox.waitTilTime = 0;
		myChatBox.myInputField.interactable = saveData.chatInputActive;
		myChatBox.myChatButton.gameObject.SetActive(saveData.chatButton);

	}

	public virtual void Main() {

	}
}
