/*
 * Every frame, sets this object's Image alpha to a sine-cosine flicker, scaled by the average
 * alpha of two glare materials.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class DirtFlicker : MonoBehaviour
{
	public float max = 1f;
	public float min;
	public float speed = 10f;
	public FluroTubeManager glare1;
	public FluroTubeManager glare2;

	public void Start()
	{
	}

	public void Update()
	{
		Image myImage = (Image)GetComponent(typeof(Image));
		// The sine-cosine product stays within -1 to 1, so delta stays between min-(max-min) and
		// max; with the defaults 0 and 1, that is -1 to 1.
		float delta = Mathf.Sin(Time.time * speed) * Mathf.Cos(Time.time * 2 * speed) * (max - min) + min;
		float glareIntensity = (glare1.myMaterial.color.a + glare2.myMaterial.color.a) / 2;
		// A glare average of 0 halves the flicker, and an average of 1 leaves it unchanged.
		float finalIntensity = delta * (0.5f + glareIntensity * 0.5f);
		Color tempColor = myImage.color;
		tempColor.a = finalIntensity;
		myImage.color = tempColor;
	}

	public void Main()
	{
	}
}
