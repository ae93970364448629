/*
 * Runs a two-player Othello game on an 8x8 grid of UI buttons, with player 1 drawn red and player
 * 2 blue. CreateNewBoard creates 64 buttons, stores them at index x + y*8, places the four
 * starting discs and marks the legal moves. PlayMove checks a clicked square through IsValid,
 * which also flips captured discs, then passes the turn. CountScores recounts the discs and
 * refreshes the labels, while CanPlayerMove repaints every empty square and reports whether the
 * current player can move. A full board, or no moves for either player, ends the game; ResetGame
 * destroys the buttons and rebuilds them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;


[System.Serializable]
public class OthelloController : MonoBehaviour {
	
	public Button buttonPrefab;
	/// <summary>
	/// Must already hold at least 64 slots, since CreateNewBoard assigns into it by index without
	/// allocating it.
	/// </summary>
	public OthelloButton[] buttonArray;
	/// <summary>
	/// Current player: 1 or 2, matching the button values, where 0 means an empty square.
	/// </summary>
	public int playerID = 1;
	public Text myText;
	public int redScore = 2;
	public int blueScore = 2;
	public Text redText;
	public Text blueText;
	public GameObject winPanel;
	public Texture2D redSprite;
	public Texture2D blueSprite;
	public Texture2D tile;
	public Texture2D cross;
	public AudioSource winSoundFX;
	public NewUIDatabase myDB;
	
	public virtual void Start () {
		StartCoroutine(CreateNewBoard());
	}
	
	public virtual void Update () {
	}
	
	public virtual int BoardValue ( int x , int y ) {
		// Row-major index, so (3,4) reads slot 3 + 32 = 35.
		return buttonArray[x + (y * 8)].value;
	}
	
	public virtual void SetBoardValue ( int x , int y , int val ) {
		buttonArray[x + (y * 8)].value = val;
		// Any value other than 1, including 0, gets the blue sprite.
		if (val == 1) {
			((Image)buttonArray[x + (y * 8)].GetComponent(typeof(Image))).overrideSprite = Sprite.Create(redSprite, new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 1);
		}
		else {
			((Image)buttonArray[x + (y * 8)].GetComponent(typeof(Image))).overrideSprite = Sprite.Create(blueSprite, new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 1);
		}
		((Image)buttonArray[x + (y * 8)].GetComponent(typeof(Image))).color = new Color(1F, 1F, 1F, 1F);
	}
	
	public virtual IEnumerator PlayMove ( int id , OthelloButton but ) {
		// Converts the button index back to coordinates, so id 19 gives (3,2).
		int x = id % 8;
		int y = id / 8;
		// An illegal click places nothing and keeps the turn, but the scores and move markers
		// below are still refreshed.
		if (IsValid(x, y, playerID, true)) {
			SetBoardValue(x, y, playerID);
			if (playerID == 1) {
				playerID = 2;
			}
			else {
				playerID = 1;
			}
		}
		CountScores();
		yield return null;
		// With no legal move the turn passes; if the other player is also stuck, the game ends,
		// unless the board is full, where CountScores has already ended it.
		if (!CanPlayerMove()) {
			print("NO VALID MOVE!");
			if (playerID == 1) {
				playerID = 2;
			}
			else {
				playerID = 1;
			}
			if (!CanPlayerMove() && (redScore + blueScore) != 64) {
				EndOfGame();
			}
		}
		if (playerID == 2) {
			myText.text = "轮到玩家二了！";
			myText.color = Color.blue;
		}
		else {
			myText.text = "轮到玩家一了！";
			myText.color = Color.red;
		}
	}
	
	/// <summary>
	/// Also repaints each empty square as a move marker in the player's colour or as a plain tile;
	/// occupied squares are left as they are.
	/// </summary>
	public virtual bool CanPlayerMove () {
		bool retVal = false;
		int i = 0;
		while (i < 64) {
			if (buttonArray[i].value == 0) {
				if (IsValid(i % 8, i / 8, playerID, false)) {
					if (playerID == 1) {
						((Image)buttonArray[i].GetComponent(typeof(Image))).overrideSprite = Sprite.Create(cross, new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 1);
						((Image)buttonArray[i].GetComponent(typeof(Image))).color = new Color(1F, 0F, 0F, 1F);
					}
					else {
						((Image)buttonArray[i].GetComponent(typeof(Image))).overrideSprite = Sprite.Create(cross, new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 1);
						((Image)buttonArray[i].GetComponent(typeof(Image))).color = new Color(118F/255F, 0F, 1F, 1F);
					}
					retVal = true;
				}
				else {
					((Image)buttonArray[i].GetComponent(typeof(Image))).overrideSprite = Sprite.Create(tile, new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 1);
					((Image)buttonArray[i].GetComponent(typeof(Image))).color = new Color(1F, 1F, 1F, 1F);
				}
			}
			i = i + 1;
		}
		return retVal;
	}
	
	public virtual IEnumerator CreateNewBoard () {
		Button newBut;
		RectTransform butRect;
		int count = 0;
		OthelloButton butOB;
		while (count < 64) {
			newBut = (Button)UnityEngine.Object.Instantiate(buttonPrefab);
			newBut.transform.SetParent(transform);
			butRect = (RectTransform)newBut.GetComponent(typeof(RectTransform));
			// Cells are 32 units wide and rows run downward, so count 10 gives (64, -32).
			butRect.anchoredPosition = new Vector2((count % 8) * 32, -(count / 8) * 32);
			butOB = (OthelloButton)newBut.gameObject.GetComponent(typeof(OthelloButton));
			butOB.myID = count;
			buttonArray[count] = butOB;
			count++;
		}
		SetBoardValue(3, 3, 1);
		SetBoardValue(4, 3, 2);
		SetBoardValue(3, 4, 2);
		SetBoardValue(4, 4, 1);
		yield return null;
		CanPlayerMove();
		redScore = 2;
		blueScore = 2;
		UpdateScoreGUI();
	}
	
	public virtual void CountScores () {
		int redCount = 0;
		int blueCount = 0;
		for (int i = 0; i < 64; ++i) {
			if (buttonArray[i].value == 1) {
				redCount++;
			}
			else if (buttonArray[i].value == 2) {
				blueCount++;
			}
		}
		redScore = redCount;
		blueScore = blueCount;
		UpdateScoreGUI();
		// A full board ends the game at once, whatever moves remain.
		if ((redScore + blueScore) == 64) {
			EndOfGame();
		}
	}
	
	public virtual void EndOfGame () {
		winPanel.SetActive(true);
		winSoundFX.Play();
		// Equal scores fall through to the draw branch.
		if (redScore > blueScore) {
			((Text)winPanel.GetComponentInChildren(typeof(Text))).text = "玩家一\n获胜！";
			((Text)winPanel.GetComponentInChildren(typeof(Text))).color = Color.red;
		}
		else {
			if (redScore < blueScore) {
				((Text)winPanel.GetComponentInChildren(typeof(Text))).text = "玩家二\n获胜！";
				((Text)winPanel.GetComponentInChildren(typeof(Text))).color = Color.blue;
			}
			else {
				((Text)winPanel.GetComponentInChildren(typeof(Text))).text = "DRAW!";
				((Text)winPanel.GetComponentInChildren(typeof(Text))).color = new Color(0.5f, 0F, 0.5f, 1);
				myDB.DoSteamAchievement("Achievement_Game_Draw");
			}
		}
		
	}
	
	public virtual void ResetGame () {
		winPanel.SetActive(false);
		StartCoroutine(DeleteGame());
	}
	
	public virtual IEnumerator DeleteGame () {
		for (int i = 0; i < 64; ++i) {
			UnityEngine.Object.Destroy(buttonArray[i].gameObject);
		}
		// Destroyed objects go away at the end of the frame, so the rebuild waits one frame.
		yield return null;
		StartCoroutine(CreateNewBoard());
		// StartCoroutine runs CreateNewBoard up to its first yield, so the four starting discs are
		// already set and this counts 2 and 2.
		CountScores();
	}
	
	public virtual void UpdateScoreGUI () {
		redText.text = ("P1: " + redScore);
		blueText.text = ("P2: " + blueScore);
	}
	
	/// <summary>
	/// Legal only if some adjacent opponent disc starts a straight line that ends on one of the
	/// player's own discs. With change_ok it flips the discs in that line, but it never fills (x,y)
	/// itself; PlayMove does that.
	/// </summary>
	public virtual bool IsValid ( int x , int y , int colour , bool change_ok ) {
		int startX;
		if (x <= 0) startX = 0; else startX = x - 1;
		
		int startY;
		if (y <= 0) startY = 0; else startY = y - 1;
		
		int endX;
		if (x >= 7) endX = 7; else endX = x + 1;
		
		int endY;
		if (y >= 7) endY = 7; else endY = y + 1;
		
		/* initialise variable to return */
		bool retVal = false;
		if (BoardValue(x, y) != 0) {
			return false;
		}
		else {
			for (int i = startX; i <= endX; i++) {
				for (int j = startY; j <= endY; j++) {
					if ((i == x) && (j == y)) {
						continue;
					}
					int checkCol = BoardValue(i, j);
					if (checkCol != 0) {
						if (checkCol != colour) {
							int dx = i - x;
							int dy = j - y;
							int count = 1;
							// Walks outward from (x,y) and stops at the board edge, at an empty
							// square, or at an own disc, which closes a capture. From (2,3) with
							// an opponent at (3,3) and an own disc at (4,3), the walk stops at
							// count 2.
							for (;;) {
								int u = x + (count * dx);
								int v = y + (count * dy);
								if (u < 0 || v < 0 || u > 7 || v > 7) {
									break;
								}
								if (BoardValue(u, v) == 0) {
									break;
								}
								if (BoardValue(u, v) == colour) {
									retVal = true;
									if (change_ok) {
										// Flips only the discs strictly between, k = 1 to count-1;
										// in the example above that is (3,3) alone.
										for (int k = 1; k < count; k++) {
											int s = x + (k * dx);
											int t = y + (k * dy);
											SetBoardValue(s, t, colour);
										}
									}
									break;
								}
								count++;
							}
						}
					}
				}
			}
			return retVal;
		}
	}
	
}
