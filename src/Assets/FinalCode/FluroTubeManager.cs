/*
 * Sways this object and varies its material alpha in a slow shallow pulse while idle. At random it
 * switches to a two-second flicker with a random sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FluroTubeManager : MonoBehaviour
{
	public float xdelta = 10f;
	public float ydelta = 10f;
	public float speed = 1f;
	public Vector3 originalPos;
	public AudioSource[] audioS;
	public int state;
	public float startedState;
	public float duration = 2f;
	public Material myMaterial;

	public void Start()
	{
		this.originalPos = transform.position;
		this.myMaterial = ((Renderer)this.GetComponent(typeof(Renderer))).material;
	}

	public void Update()
	{
		// The same sine moves x and z, so the object sways diagonally; ydelta scales the z offset.
		transform.position = new Vector3(this.originalPos.x + Mathf.Sin(Time.time * speed) * this.xdelta, this.originalPos.y, this.originalPos.z + Mathf.Sin(Time.time * speed) * this.ydelta);
		float newAlpha;
		Color tempColor;
		if (this.state == 0)
		{
			tempColor = myMaterial.color;
			tempColor.a = 1f;
			myMaterial.color = tempColor;
			// A 0.15% chance per frame, roughly once every 11 seconds at 60 fps. States 1 and 2
			// behave the same in Update.
			if (UnityEngine.Random.Range(0f, 1f) > 0.9985f)
			{
				if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
				{
					this.state = 1;
					audioS[UnityEngine.Random.Range(0, audioS.Length)].Play();
				}
				else
				{
					this.state = 2;
					audioS[UnityEngine.Random.Range(0, audioS.Length)].Play();
				}

				this.startedState = Time.time;
				this.duration = 2f;
			}
			else
			{
				// The idle pulse keeps alpha between 0.875 and 1.
				newAlpha = 1f - Mathf.Abs(Mathf.Sin(Time.time - this.startedState)) * 0.125f;
				tempColor = myMaterial.color;
				tempColor.a = newAlpha;
				myMaterial.color = tempColor;
			}
		}
		else if (Time.time > this.startedState + this.duration)
		{
			this.state = 0;
			// Resetting the start time restarts the idle pulse from full alpha.
			this.startedState = Time.time;
		}
		else
		{
			// A fast ripple of about 19 dips sits under a half-sine envelope, so alpha drops to at
			// most 0.9, deepest midway.
			newAlpha = Mathf.Abs(Mathf.Sin((Time.time - this.startedState) / duration * 60)) * Mathf.Abs(Mathf.Sin((Time.time - this.startedState) / duration * Mathf.PI));
			newAlpha = 1f - newAlpha * 0.1f;
			tempColor = myMaterial.color;
			tempColor.a = newAlpha;
			myMaterial.color = tempColor;
		}
	}

	public void Main()
	{
	}
}
