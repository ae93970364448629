/*
 * Records each character typed into the input field in the environment audio manager, and submits
 * to the database when Return is held.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class InputValidate : MonoBehaviour
{
	public NewUIDatabase dbObject;
	public EnvironmentAudioManager envAudio;

	public void Start()
	{
		InputField inputField = (InputField)this.GetComponent(typeof(InputField));
		// The hook is set in Start, so only characters typed after Start reach checkChar.
		inputField.onValidateInput = new InputField.OnValidateInput(this.checkChar);
	}

	public void Update()
	{
	}

	/// <summary>
	/// Returns the character unchanged, so input is never altered; only the last character is
	/// recorded.
	/// </summary>
	public char checkChar(string text, int charIndex, char addedChar)
	{
		this.envAudio.lastChar = addedChar;
		return addedChar;
	}

	public void CheckSubmit()
	{
		// GetKey checks that Return is held at call time; the enter sound plays even when no
		// database is set.
		if (Input.GetKey(KeyCode.Return))
		{
			this.envAudio.EnterKey();
			if (this.dbObject != null)
			{
				this.dbObject.MyButtonPressed();
			}
		}
	}

	public void Main()
	{
	}
}
