/*
 * Links a UI slider to movie playback, using the position as a fraction of duration from 0 to 1.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using UnityEngine.UI;

[System.Serializable]
public class VideoSlider : MonoBehaviour {

	public AVProWindowsMediaMovie myAVP;
	public Slider mySlider;

	public float lastSet;

	public ClipDetail myClip;

	public virtual void OnEnable() {

		float duration = myAVP.MovieInstance.DurationSeconds;
		float position = myAVP.MovieInstance.PositionSeconds/duration;
		lastSet = position;
		mySlider.value = position;

	}

	public virtual void Update() {
		// While subtitleDirty is set, Update leaves the slider alone, so a pending scrub is not
		// overwritten.
		if(!myClip.subtitleDirty) {
				float duration = myAVP.MovieInstance.DurationSeconds;
				float position = myAVP.MovieInstance.PositionSeconds/duration;
				lastSet = position;
				mySlider.value = position;
		}
	}

	public virtual void OnValueChanged() {
		// Comparing with lastSet ignores the value changes that OnEnable and Update make
		// themselves. A user move pauses the movie and stores the position in seconds; for
		// example, 0.25 on a 120 s movie gives 30.
		if(mySlider.value != lastSet) {
				float duration = myAVP.MovieInstance.DurationSeconds;
				float position = duration * mySlider.value;
				myAVP.Pause();
				myClip.movieScrub = position;
				myClip.subtitleDirty = true;
			}
	}


	public virtual void Main() {
	}
}
