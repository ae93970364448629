/*
 * Fades the title letters out one after another. KickOff starts a letter's four-second text fade
 * and sets state 1. Two seconds later Update either kicks off nextLetter or, on the last letter,
 * shows the canvas, camera and cross-fader, fades them in and starts the new music.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using UnityEngine.UI;

[System.Serializable]
public class TitleLetter : MonoBehaviour {

	public float timeToDie;
	public int state;
	public TitleLetter nextLetter;
	public bool iAmTheLastOne;
	public Camera gameCamera;
	public Canvas theCanvas;
	public Image crossFader;
	public AudioSource myAudio;
	public AudioSource mySoundFX;
	public AudioSource mynewMusic;

	public virtual void Start() {

	}

	public virtual void Update() {
		if(state == 1 && Time.time > timeToDie) {
			if(iAmTheLastOne) {
				theCanvas.gameObject.SetActive(true);
				gameCamera.gameObject.SetActive(true);
				crossFader.gameObject.SetActive(true);
				crossFader.CrossFadeAlpha(0, 2, false);
				AudioFader af = (AudioFader)mySoundFX.GetComponent(typeof(AudioFader));
				af.StartFade(2);
				mynewMusic.Play();
			} else {
				nextLetter.KickOff();
			}			
			// State 2 stops this block from running again on later frames.
			state = 2;
		}
	}

	public virtual void KickOff() {
		timeToDie = Time.time + 2;
		((Text)GetComponent(typeof(Text))).CrossFadeAlpha(0, 4, true);
		state = 1;
	}

	public virtual void Main() {
	}
}
