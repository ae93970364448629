using UnityEngine;

[System.Serializable]
public class CreditsCamera : MonoBehaviour {

	public Canvas myCanvas;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable () {
		myCanvas.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
