/*
 * Grows a stepped loading bar over a given duration: StartBar sets the deadline and plays a sound,
 * and Update resizes the bar from the elapsed fraction until the deadline passes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


//1-20 for 5,20,35 etc. bar size
[Serializable]
public class LoadingBar : MonoBehaviour 
{
	public Image loadBar;
	public float timeToDie;
	public bool working;
	public float timeDelta;

	public EnvironmentAudioManager envSound;

	public LoadingBar() 
	{

	}
	
	public virtual void Start () 
	{
	}

	public virtual  void Update () 
	{
		if (working == true)
		{
			if (Time.time < timeToDie)
			{
				// Elapsed fraction scaled to 0 to 155, for example 4 seconds into a 10-second bar
				// gives 62.
				float tempPercent = (1-((timeToDie-Time.time)/timeDelta))*155;

				int tempBlocks =	(int)(tempPercent/15);
				// Snaps to 15-unit blocks plus 5, so 62 becomes 4 blocks and a width of 65, and
				// the width never exceeds 155.
				float tempSize = tempBlocks*15+5;
				loadBar.rectTransform.sizeDelta = new Vector2(tempSize,11);
			} 
			else
			{
				// The bar keeps its last width once work ends.
				working = false;	
			}
		}
	}
	public virtual void StartBar(float deltaT)
	{

		timeDelta = deltaT;
		timeToDie = (Time.time + deltaT);
		working = true;

		envSound.DriveGurgle ();//sound
	}
}
