/*
 * Writes a live readout of database progress, plot score, emotion score and camera aspect ratio
 * into this object's Text each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Debug_PlotScore : MonoBehaviour {

	public NewUIDatabase myDatabase;
	public EmotionManager myEmotionManager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		Text holdText = null;

		holdText = (Text) this.GetComponent(typeof(Text));

		int plotScore = myDatabase.PlotScore ();
		int emotionScore = Mathf.FloorToInt(myEmotionManager.emotionScore);

		// Integer division truncates the percentage: 100 records gives 10000/270 = 37.
		holdText.text = "Records Read:" + ((myDatabase.recordsRead * 100)/270) + "%\n" + "Plot Score: " + plotScore + "\n" + "Emotion Score:" + emotionScore + " AR: " + Camera.main.aspect;
	}
}
