/*
 * Ramps the alpha of this object's Image from start to end over fadeTime seconds. The ramp begins
 * at Start or whenever StartFade is called; the defaults go from opaque to transparent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FadeUpQuick : MonoBehaviour
{
	public float fadeTime;
	public float dieTime;
	public bool working;
	public float start = 1f;
	public float end;

	public void Start()
	{
		StartFade();
	}

	public void Update()
	{
		if (this.working)
		{
			if (Time.time < this.dieTime)
			{
				// The remaining-time fraction goes from 1 to 0, so scale goes from 0 to 1 before
				// smoothstep eases it.
				float scale = 1 - Mathf.Sin((dieTime - Time.time) / fadeTime * Mathf.PI * 0.5f);
				float smoothedScale = scale * scale * (3 - 2 * scale);
				Image myImage = (Image)this.GetComponent(typeof(Image));
				myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, (smoothedScale * (this.end - this.start) + this.start));
			}
			else
			{
				this.working = false;
			}
		}
	}

	public void StartFade(float fadeT)
	{
		this.fadeTime = fadeT;
		this.dieTime = Time.time + this.fadeTime;
		this.working = true;
	}

	public void StartFade()
	{
		this.StartFade(this.fadeTime);
	}

	public void Main()
	{
	}
}
