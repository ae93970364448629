using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ChatIconMaster : MonoBehaviour {

	public bool initialized = false;
	public bool fading = false;
	public bool faded = false;

	public float delayTimeEnd;
	public float fadeTimeEnd;

	public AudioSource soundFX;

	// Use this for initialization
	void Start () {
	
		if(initialized == false){
			delayTimeEnd = 0.5f + Time.time;
			fadeTimeEnd = 1.5f + Time.time;

			initialized = true;
		}
	
	}
	
	// Update is called once per frame
	void Update () {

		//If we are not fading and not faded and we have waited enough...
		if(fading == false && faded == false && Time.time > delayTimeEnd){
			fading = true;
			soundFX.PlayDelayed (1);
		}

		if(fading == true){
		
			Image targetImage = (Image) this.GetComponent(typeof(Image));

			targetImage.color = new Color(1, 1, 1, 1 - ((fadeTimeEnd - Time.time)/ 1));

			if(Time.time > fadeTimeEnd){
				fading = false;
				faded = true;
			}
		
		}

	}
}
