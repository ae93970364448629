/*
 * About three seconds after Start, adds a VideoTexture component to this object and sets it to
 * play the demo movie from streaming assets at full volume, looping with a transition.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using UnityEngine.UI;

[System.Serializable]
public class TestVideo : MonoBehaviour {

	public VideoTexture videoTextureScript;
	public float timeFire;
	public bool fired;

	public virtual void Start() {
		timeFire = Time.time + 3.0f;
	}

	public virtual void Update() {
		// Nothing happens until the deadline passes; after that, the fired flag stops PlayTheVideo
		// from adding a second component.
		if(Time.time <= timeFire) {
			return;
		}
		if(!fired) {
			PlayTheVideo();
			fired = true;
		}
	}

	public virtual void PlayTheVideo() {
		videoTextureScript = (VideoTexture)(gameObject.AddComponent(typeof(VideoTexture)));
		string movie01 = Application.streamingAssetsPath + "/demo.m4v";
		videoTextureScript.resizeVideoPaths(1);
		videoTextureScript.videoPaths[0] = movie01;
		videoTextureScript.IsPaused = false;
		videoTextureScript.VideoVolume = 1.0f;
		videoTextureScript.LoopType = VideoTexture.VideoLoopType.LoopSimpleWithTransition;
	}

	public virtual void Main() {
	}
}
