/*
 * Keeps the subtitle and glare toggles in step with the database flags, and turns a set of screen
 * overlay effects off or on when the glare option changes.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using UnityEngine.UI;

[System.Serializable]
public class SettingsWindow : MonoBehaviour {

	public NewUIDatabase myDB;
	public Toggle mytoggle;
	public Toggle glareToggle;

	public Image dirtImage;
	public RawImage reflectionImage;
	public Image scanImage;
	public Fisheye fishEye;
	public Vignetting chroma;

	/// <summary>
	/// RefreshSettings sets this and Update clears it each frame, so several refreshes in one
	/// frame, such as OnEnable followed by a Load, copy the flags only once.
	/// </summary>
	public bool alreadyRefreshedThisFrame;

	public virtual void Start() {
		
	}

	public virtual void OnEnable() {

		RefreshSettings();
	}

	public virtual void Update() {
		alreadyRefreshedThisFrame = false;
		}

	public virtual void ChangeSubsOption() {
		myDB.subtitlesEnabled = mytoggle.isOn;
	}

	public virtual void RefreshSettings() {
		if (alreadyRefreshedThisFrame) { 
			return;
		}
		alreadyRefreshedThisFrame = true;
		mytoggle.isOn = myDB.subtitlesEnabled;
		glareToggle.isOn = myDB.glareEnabled;



	}

	public virtual void ChangeGlareoption() {
		myDB.glareEnabled = glareToggle.isOn;
		// With glareToggle on, the dirt, scan, reflection, fisheye and vignetting effects are all
		// disabled; with it off, all five are enabled again.
		if (glareToggle.isOn) {
			dirtImage.enabled = false;
			scanImage.enabled = false;
			fishEye.enabled = false;
			chroma.enabled = false;
			reflectionImage.enabled = false;
		} else {
			dirtImage.enabled = true;
			scanImage.enabled = true;
			fishEye.enabled = true;
			chroma.enabled = true;
			reflectionImage.enabled = true;
		}

	}

	public virtual void Main() {
	}
}
