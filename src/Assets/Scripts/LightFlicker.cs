/*
 * Animates a light on about half of all frames, chosen at random. It either swaps red and blue at
 * most every half second, or eases the intensity toward a random target in [baseLight, baseLight +
 * delta).
 */
using UnityEngine;
using System;

[Serializable]
public class LightFlicker: MonoBehaviour 
{
	public Light myLight;
	public float baseLight;
	public float delta;
	public bool changeColor;
	public float changeColorTime;

	public LightFlicker() 
	{
		baseLight = 4.5F;
		delta = 0.5F;
	}
	
	//sky lantern pale glow
	public  virtual void Start () 
	{
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (UnityEngine.Random.value> 0.5F)
		{
			if (changeColor == true)
			{
				if (Time.time > changeColorTime)
				{
					// Any colour other than red, including the starting one, switches to red.
					if (myLight.color == Color.red)
					{
						myLight.color = Color.blue;
					}
					else
					{
						myLight.color = Color.red;
					}
					changeColorTime =Time.time + 0.5F;
				} 
			} 
			else
			{
				float flicker = (UnityEngine.Random.value*delta)+baseLight;
				// Moves a quarter of the way to the target each time, for example 4.0 toward 4.8
				// gives (12 + 4.8) / 4 = 4.2.
				myLight.intensity =  ((myLight.intensity * 3)+(flicker))/4;
			}
		}
	}
}
