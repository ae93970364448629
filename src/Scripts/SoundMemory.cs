/*
 * Records the attached AudioSource's volume once at Start in the public initialVolume field; later
 * volume changes do not update it.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using UnityEngine.UI;

[System.Serializable]
public class SoundMemory : MonoBehaviour {

	public float initialVolume;

	public virtual void Start() {
		initialVolume = ((AudioSource)GetComponent(typeof(AudioSource))).volume;
	}

	public virtual void Update() {
	}

	public virtual void Main() {
	}




}
