/*
 * Plays randomized sound effects. Update triggers mouse press and release clicks, and other code
 * calls the Enter, gurgle and keyboard clicks. Keyboard clicks rotate through thirds of the
 * keyboardSFX array and are panned by the last typed character.
 */
using System;
using UnityEngine;

[Serializable]
public class EnvironmentAudioManager : MonoBehaviour
{
	public AudioSource[] keyboardSFX;
	public AudioSource[] mouseDownSFX;
	public AudioSource[] mouseUpSFX;
	public AudioSource[] enterSFX;
	public AudioSource[] gurgleSFX;
	private int alternateKeys;
	public bool turnOffAudio;
	public char lastChar;
	/// <summary>
	/// Keys are listed column by column from left to right, so a character's index gives its
	/// horizontal position.
	/// </summary>
	public string keyboardOrderString = "1qaz2wsx3edc4rfv5tgb 6yhn7ujm8ik,9ol.0p";

	public void Start()
	{
	}

	public void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			ClickedMouse(0);
		}

		if (Input.GetMouseButtonUp(0))
		{
			ClickedMouse(1);
		}
	}

	public void ClickedMouse(int i)
	{
		// 0 means press; any other value plays a release sound.
		if (i == 0)
		{
			this.mouseDownSFX[UnityEngine.Random.Range(0, this.mouseDownSFX.Length)].Play();
		}
		else
		{
			this.mouseUpSFX[UnityEngine.Random.Range(0, this.mouseUpSFX.Length)].Play();
		}
	}

	public void EnterKey()
	{
		if (!this.turnOffAudio)
		{
			this.enterSFX[UnityEngine.Random.Range(0, this.enterSFX.Length)].Play();
		}
	}

	public void DriveGurgle()
	{
		this.gurgleSFX[UnityEngine.Random.Range(0, this.gurgleSFX.Length)].Play();
	}

	public void PlayKeyboardClick()
	{
		if (!this.turnOffAudio)
		{
			AudioSource whichKey = null;
			int lastIndex = this.keyboardSFX.Length - 1;
			// Cycles 0 → 1 → 2 → 0, picking from the first, middle and last third of the array;
			// the random float is truncated to an index.
			if (this.alternateKeys == 0)
			{
				this.alternateKeys = 1;
				whichKey = this.keyboardSFX[(int)UnityEngine.Random.Range(0f, lastIndex / 3f)];
			}
			else if (this.alternateKeys == 1)
			{
				this.alternateKeys = 2;
				whichKey = this.keyboardSFX[(int)UnityEngine.Random.Range(lastIndex / 3f, lastIndex * 2f / 3f)];
			}
			else
			{
				this.alternateKeys = 0;
				whichKey = this.keyboardSFX[(int)UnityEngine.Random.Range(lastIndex * 2f / 3f, lastIndex)];
			}

			if (this.keyboardOrderString.Contains("" + this.lastChar))
			{
				float keyPosition = this.keyboardOrderString.LastIndexOf(this.lastChar);
				// For example, '1' (index 0) pans to -0.75, space (20 of 39) to about 0.02, and
				// 'p' (38) to about 0.71.
				keyPosition /= this.keyboardOrderString.Length;
				whichKey.panStereo = (keyPosition * 2 - 1) * 0.75f;
			}
			else if (this.lastChar == '\b')
			{
				whichKey.panStereo = 0.85f;
			}
			else
			{
				whichKey.panStereo = 0.5f;
			}

			whichKey.Play();
			// Resets to backspace, so the next click pans to 0.85 unless the caller sets lastChar
			// first.
			this.lastChar = '\b';
		}
	}

	public void Main()
	{
	}
}
