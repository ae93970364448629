/*
 * GoToCredits starts a two-second music and black-image fade, after which the credits camera is
 * activated every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CreditsButton : MonoBehaviour {

	public Image fadeBlack;
	public AudioFader music;

	public Camera newCamera;

	public float timeToTrigger;
	public bool triggered = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(triggered == true){
			if(Time.time > timeToTrigger){
			newCamera.gameObject.SetActive(true);
			}else{
				// Alpha climbs from 0 to 1 across the two seconds; one second left gives 0.5.
				fadeBlack.color = new Color(0, 0, 0, 1-((timeToTrigger - Time.time)/2));
			}
		}

	}

	public void GoToCredits(){

		music.StartFade(2);

		timeToTrigger = Time.time + 2;
		triggered = true;

	}

}
