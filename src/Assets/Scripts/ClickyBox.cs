/*
 * Forwards its index to the shared NewUIDatabase when clicked or favourited, and MakeOld greys the
 * box and deletes every child object.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ClickyBox : MonoBehaviour {

	public int myIndex;

	public NewUIDatabase masterDatabaseObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void JustBeenClicked(){
	
		masterDatabaseObject.DoTextBox (myIndex, this);
	}

	public void MakeOld(){

		((Image) gameObject.GetComponent(typeof(Image))).color = new Color(0.75f, 0.75f, 0.75f, 1.0f);

		// Destroy is deferred to frame end, so this loop still sees every child.
		foreach (Transform child in this.transform){

			Destroy(child.gameObject);

		}

	}


	public void AddToFavorites(){

		masterDatabaseObject.FavoriteClip (myIndex);

	}
}
