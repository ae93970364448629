using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class AnimatedLoad : MonoBehaviour {

	public float addedtime = 0;

	public int dots = 0;
	public bool startedLoad = false;

	public AsyncOperation async;

	void Start () {

	}

	IEnumerator LoadTheGame(){


		async = Application.LoadLevelAsync("BROKEN_SCENE");
		
		print ("Started load!");

		// Loop until the level is loaded
		while (!async.isDone)
		{

			//Add up my deltaTime
			addedtime = addedtime + Time.deltaTime;

			print (addedtime);

			//If a second has passed, change the dot count and update the text
			if(addedtime > 1){


				addedtime = 0;
				dots = dots + 1;

				// Cycles 0 to 3, so the label steps through three dots and wraps back to plain
				// "Loading" every four seconds.
				if(dots > 3){dots = 0;}

				string textforscreen = null;

				if(dots == 0){textforscreen = "Loading";}
				if(dots == 1){textforscreen = "Loading.";}
				if(dots == 2){textforscreen = "Loading..";}
				if(dots == 3){textforscreen = "Loading...";}


				((Text) this.GetComponent(typeof(Text))).text = textforscreen;


			}


			// Wait until the next frame
			yield return null;
		}
	}

	void Update(){


		// Update runs every frame, and this flag makes sure the load coroutine starts only once.
		if(startedLoad == false){
			print ("Requesting load!");
			startedLoad = true;
			StartCoroutine (LoadTheGame ());
			print ("Requesting load! (BACK)");
		}


	}
	

}
