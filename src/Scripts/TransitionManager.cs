/*
 * Runs the quit transition. Quit saves, except when the chat is LockedOff before the game is
 * finished, then starts a timed fade and a sound. Update shrinks the panel and fades the overlays
 * until the deadline passes. NowDoExit then either marks the game finished, saves and shows the
 * credits camera, or reloads the current level.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine.UI;

[System.Serializable]
public class TransitionManager : MonoBehaviour {
	public NewUIDatabase myDB;
	public ChatBox myChat;
	public Camera creditsCamera;
	public FluroTubeManager fTube1;
	public FluroTubeManager fTube2;
	public Fisheye myFish;
	public SaveLoad mySaveLoad;
	public RectTransform myParentPanel;
	public LightFlicker faceLight;
	public EmotionManager myEmotionManager;

	private float maxX;
	private float maxY;
	public bool fading;

	public float timetoDie;
	public float fadeTime = 2;
	public Image ftb;
	public Image ftw;
	public AudioSource soundFX;

	public virtual void Start() {
		// The panel's full size is captured at Start and used as the 100% size while the fade
		// shrinks it.
		maxX = myParentPanel.sizeDelta.x;
		maxY = myParentPanel.sizeDelta.y;

	}

	public virtual System.Collections.IEnumerator NowDoExit()  {
		// Clearing fading first stops Update from starting this coroutine again on later frames.
		fading = false;
		ftb.color = new Color(0, 0, 0, 1);
		yield return null;
		if(myChat.state == "LockedOff" && !myDB.finishedGame) {
			myDB.finishedGame = true;
			mySaveLoad.Save();
			creditsCamera.gameObject.SetActive(true);
			fTube1.gameObject.SetActive(false);
			fTube2.gameObject.SetActive(false);
		} else {
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	public virtual void Update() {
		if(fading) {
			if(Time.time > timetoDie) {
				StartCoroutine(NowDoExit());
			} else {
				// fadeAmount rises from 0 to 1 over fadeTime, while imageFade stays 0 for the
				// first half and then rises to 1. With fadeTime 2 and 0.5 s left: fadeAmount is
				// 0.75, imageFade is 0.5, the panel is 0.625×maxX by 0.5×maxY, and the white alpha
				// is min(3, 1) = 1.
				float fadeAmount = 1 - ((timetoDie -Time.time) / fadeTime);
				float imageFade = (Mathf.Max(1 - (timetoDie - Time.time) / fadeTime, .5f)- .5f) * 2;

				myParentPanel.sizeDelta = new Vector2(maxX/2 + maxX/2 * (1-fadeAmount), maxY/3 + maxY/3 * 2 * (1-fadeAmount));
				ftb.color = new Color(0,0,0, imageFade);
				ftw.color = new Color(1,1,1, Mathf.Min(fadeAmount*4,1));
				faceLight.baseLight = fadeAmount * .85f;
			}
		}
	}

	public virtual void Quit() {
		if(fading == false) {
			if(myChat.state == "LockedOff" && !myDB.finishedGame) {
				
			} else {
				mySaveLoad.Save();
			}			
			timetoDie = Time.time + fadeTime;
			fading = true;
			ftb.color = new Color(0,0,0,0);
			ftw.color = new Color(1,1,1,0);

			ftb.gameObject.SetActive(true);
			ftw.gameObject.SetActive(true);
			myEmotionManager.DuckAudio();
			soundFX.Play();

		}
	}


	public virtual void Main() {
	}	
}
