using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ContinueFade : MonoBehaviour {


	public float timeToDie = 0;
	public bool dying = false;
	public Image fadeTB;

	public Image gameFTB;

	public AudioSource myNewMusic;

	public Canvas gameCanvas;
	public Camera gameCamera;

	public AudioSource titleMusic;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(dying == true){
		
			float holdValue = 1 - (timeToDie - Time.time);
		
			fadeTB.color = new Color(0, 0, 0, holdValue);

			//If we are done dying
			if(Time.time > timeToDie){

					titleMusic.Stop ();
					myNewMusic.Play ();

					gameCanvas.gameObject.SetActive(true);
					gameCamera.gameObject.SetActive(true);
					
					//Fade in the game FTB
					gameFTB.gameObject.SetActive(true);
					gameFTB.CrossFadeAlpha(0, 2.0f, false);

					dying = false;

			}
		
		}

	}

	public void KillMe () {

		((Button) this.GetComponent(typeof(Button))).enabled = false;

		timeToDie = Time.time + 2;

		//Tell music to fade
		((AudioFader) titleMusic.GetComponent(typeof(AudioFader))).StartFade(2);

		dying = true;

	}

}
