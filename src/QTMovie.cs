/*
 * Shows a video on a UI image and drives playback through a VideoTexture. AppleLoadMovie points it
 * at one numbered clip, paused, and clears movieLoaded; VideoTextureLoaded later puts the render
 * texture on the image and sets the flag.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class QTMovie : MonoBehaviour {

	public VideoTexture videoTextureScript;
	public RawImage img;
	public bool movieLoaded;

	public virtual void VideoTextureLoaded () {
		img.texture = (Texture)videoTextureScript.RenderTex;
		movieLoaded = true;
	}
	
	public virtual void PlayMovie () {
		videoTextureScript.IsPaused = false;
	}
	
	public virtual void StopMovie () {
		videoTextureScript.IsPaused = true;
	}

	public virtual void AppleLoadMovie ( int movieID ) {
		movieLoaded = false;
		// For movieID 3 the path ends in /D3.avi under the streaming assets folder.
		string path = Application.streamingAssetsPath + "/D" + movieID + ".avi";
		videoTextureScript.resizeVideoPaths(1);
		videoTextureScript.videoPaths[0] = path;
		videoTextureScript.load();
		videoTextureScript.IsPaused = true;
		videoTextureScript.VideoSpeed = 1f;
		videoTextureScript.LoopType = VideoTexture.VideoLoopType.None;
		videoTextureScript.VideoVolume = 1f;
	}
	
}
