/*
 * Each mouse click on this object flips the pause state of the VideoTexture found on it at Start.
 */
using UnityEngine;

[System.Serializable]
public class JSPauseExample : MonoBehaviour {

	public VideoTexture videoTextureScript;

	// Use this for initialization
	void Start () {
		videoTextureScript = this.GetComponent("VideoTexture") as VideoTexture;
	}

	
	void OnMouseDown() {
		if (videoTextureScript.IsPaused) {
			videoTextureScript.IsPaused = false;
		}
		else {
			videoTextureScript.IsPaused = true;
		}
	}

}
