using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CreditsFade : MonoBehaviour {


	public float timeToDie = 0;
	public bool dying = false;
	public Image fadeTB;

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
				Application.LoadLevel(Application.loadedLevel);
			}
		
		}

	}

	public void KillMe () {
		
		((Button) this.GetComponent(typeof(Button))).enabled = false;
		
		timeToDie = Time.time + 2;
		dying = true;
		
	}
}
