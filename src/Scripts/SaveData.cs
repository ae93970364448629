/*
 * Carries game state as plain public fields, with no methods or checks: arrays may be null, and
 * nothing keeps related arrays, such as the X and Y position lists, the same length. Serializable
 * lets a serializer write and read every field.
 */
using System;

[Serializable]
public class SaveData {

	public bool subtitlesEnabled;
	public bool glareEnabled;
	public int dbMaxQuery;
	public string queryText;
	public string[] playerTags;
	public bool[] playerFlags;
	public string[] playerHistory;
	public int[] playerFaves;
	public int lastWatchedID;
	public int[] playerQuery;
	public bool finishedGame;
	public string[] iconsInDesktop;
	public float[] positionsInDesktopX;
	public float[] positionsInDesktopY;
	public string[] iconsInBin;
	public float[] positionsInBinX;
	public float[] positionsInBinY;
	public float[] windowsPositionsX;
	public float[] windowsPositionsY;
	public bool[] windowsOpen;
	public string searchString;
	public int detailID;
	public string[] chatStrings;
	public string[] chatColors;
	public int chatResponse;
	public string chatState;
	public bool chatButton;
	public bool chatInputActive;
}
