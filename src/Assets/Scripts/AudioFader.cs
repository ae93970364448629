using UnityEngine;

[System.Serializable]
public class AudioFader : MonoBehaviour {

	private float fadeTime;
	public float pitchShift;
	public float dieTime;
	public bool working = false;

	public float globalScalar = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		//If we have requested a fade
		if(working == true){

		//If we are not done yet...
		if(Time.time < dieTime){
		
		//http://stackoverflow.com/questions/9266588/c-sharp-implementation-of-unitys-smoothstep-algorithm

		float val;

		//Setup your val to go from 0 to 1
		val = 1 - Mathf.Sin(((dieTime - Time.time) / fadeTime) * Mathf.PI * 0.5f);
		
		// val runs from 0 to 1 over the fade, and media is its inverted smoothstep, going from 1
		// down to 0. Halfway through, val is about 0.29 and media about 0.79.
		float media = (1 - val*val * (3.0f - 2.0f*val));

		//Volume lowers
		((AudioSource) this.GetComponent (typeof(AudioSource))).volume = media * globalScalar;

		//Pitch lowers
		((AudioSource) this.GetComponent (typeof(AudioSource))).pitch = Mathf.Lerp (1, pitchShift, (1 - media) );
	}else{
			//Fade hard
			((AudioSource) this.GetComponent (typeof(AudioSource))).volume = 0;
		}
	}
}
	
	public void StartFade(float fadeT){

		fadeTime = fadeT;
		// A fadeT of 0 puts dieTime at the current time, so Update skips the division and silences
		// at once.
		dieTime = Time.time + fadeTime;

		working = true; //We need to fade!
	}

}
