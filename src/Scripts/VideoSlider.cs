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

		float duration = new float();
		float position = new float();
		duration = myAVP.MovieInstance.DurationSeconds;
		position = myAVP.MovieInstance.PositionSeconds/duration;
		lastSet = position;
		mySlider.value = position;

	}

	public virtual void Update() {
		bool assTrue = true;
		float duration = new float();
		float position = new float();
		if(myClip.subtitleDirty != assTrue) {
				duration = myAVP.MovieInstance.DurationSeconds;
				position = myAVP.MovieInstance.PositionSeconds/duration;
				lastSet = position;
				mySlider.value = position;
		}
	}

	public virtual void OnValueChanged() {
		if(mySlider.value != lastSet) {
				float duration = new float();
				float position = new float();

				duration = myAVP.MovieInstance.DurationSeconds;
				position = duration * mySlider.value;
				myAVP.Pause();
				myClip.movieScrub = position;
				myClip.subtitleDirty = true;
			}
	}


	public virtual void Main() {
	}
}
