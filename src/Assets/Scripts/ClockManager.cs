/*
 * Shows a date string and turns three clock-hand images to match the system clock, once when
 * enabled and again every frame; the hour input is held at 7.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class ClockManager : MonoBehaviour {

	public Image hourHand;
	public Image minuteHand;
	public Image secondHand;

	public Text myText;

	string myString;

	// Use this for initialization
	void Start () {
		// Substring(2,2) keeps the last two digits of a four-digit year, e.g. 2024 gives 24.
		myString = "16  06  " + System.DateTime.Now.Year.ToString().Substring(2,2);
		myText.text = myString;
	
	}
	
	public void OnEnable () {
		float myMinute = System.DateTime.Now.Minute;
		float myHour = 7;
		float mySecond = System.DateTime.Now.Second;

		// Maps a value to Z degrees: minute 0 gives 360-(0-90)=450, minute 15 gives 360, so larger
		// values turn the hand clockwise.
		float minuteRotation = 360 - ((((myMinute/60)*360)-90));
		float hourRotation = 360 - ((((myHour/12)*360)-90));
		float secondRotation = 360 - ((((mySecond/60)*360)-90));

		hourHand.rectTransform.eulerAngles = new Vector3(0, 0, hourRotation);
		minuteHand.rectTransform.eulerAngles = new Vector3(0, 0, minuteRotation);
		secondHand.rectTransform.eulerAngles = new Vector3(0, 0, secondRotation);
	}

	// Update is called once per frame
	void Update () {

		float myMinute = System.DateTime.Now.Minute;
		float myHour = 7;
		float mySecond = System.DateTime.Now.Second;

		float minuteRotation = 360 - (((myMinute/60)*360)-90);
		float hourRotation = 360 - (((myHour/12)*360)-90);
		float secondRotation = 360 - (((mySecond/60)*360)-90);

		hourHand.rectTransform.eulerAngles = new Vector3(0, 0, hourRotation);
		minuteHand.rectTransform.eulerAngles = new Vector3(0, 0, minuteRotation);
		secondHand.rectTransform.eulerAngles = new Vector3(0, 0, secondRotation);
	}
}
