using UnityEngine;

[System.Serializable]
public class setSpeed : MonoBehaviour {

	public VideoTexture myTextureObject;

	public float speed = 0;
	
	void Start () {
		//Find the VideoTexture component script attached to this object
		myTextureObject = (VideoTexture)this.GetComponent(typeof(VideoTexture));

		if(!myTextureObject){
			Debug.Log("didnt find a videoTexture script");
		}else{
			Debug.Log("found a videoTexture script");
		}

	}

	void OnGUI() {
		// Make a horizontal slider control that returns a value between 0.0 and 4.0
		speed = GUI.HorizontalSlider (new Rect (25, 25, 100, 30), 
		                                      speed, 0.0f, 4.0f);
		
		if (GUI.changed) 
			myTextureObject.VideoSpeed = speed;
	}

}
