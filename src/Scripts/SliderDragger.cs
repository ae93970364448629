/*
 * Records this element's canvas color on each enable; when CheckSpeed runs, it resumes the linked
 * movie only if that color has returned and playback has stopped.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using UnityEngine.UI;

[System.Serializable]
public class SliderDragger : MonoBehaviour {

	private Color initColor;
    private CanvasRenderer cr;
	public AVProWindowsMediaMovie myAVP;

	public virtual void OnEnable() {
		cr = ((CanvasRenderer)GetComponent(typeof(CanvasRenderer)));
		initColor = cr.GetColor();
	}

	public virtual void CheckSpeed() {
		Color thisColor = cr.GetColor();
		if(thisColor == initColor && !myAVP.MovieInstance.IsPlaying) {
			myAVP.Play();
		}
	}		
	
	public virtual void Main() {
	}
}
