/*
 * At start, builds a plane primitive in front of the origin, gives it an unlit transparent
 * material, attaches video, pause and scaling components, and sets up one video to play once.
 */
using UnityEngine;

[System.Serializable]
public class createFromJavascript : MonoBehaviour {

	// Use this for initialization
	void Start () {		

		string myVideoPath = "http://www.videodemo.example/OSXVTP/demo.mov";
		

		GameObject myPlane = GameObject.CreatePrimitive (PrimitiveType.Plane);

		myPlane.name = "videoTextureGO";
		myPlane.transform.position = new Vector3 (0, 1, 2);
		myPlane.transform.eulerAngles = new Vector3 (90, 180, 0);

		myPlane.GetComponent<Renderer>().material = new Material (Shader.Find ("Unlit/Transparent"));
		
		VideoTexture myVideoTexture = myPlane.AddComponent<VideoTexture> ();
		JSPauseExample myJSPauseScript = myPlane.AddComponent<JSPauseExample> ();		
		PlaneScaler myPlaneScaler = myPlane.AddComponent<PlaneScaler> ();		

		// The path list must be sized to one before index 0 is written.
		myVideoTexture.resizeVideoPaths(1);
		myVideoTexture.videoPaths[0] = myVideoPath;

		myVideoTexture.IsPaused = false;
		myVideoTexture.VideoSpeed = 2;
		myVideoTexture.LoopType = VideoTexture.VideoLoopType.PlayOnce;
		myVideoTexture.VideoVolume = 0.5f;

	}
	

}
