/*
 * Holds an Apple and a PC button, and when SelectButton runs it gives selection focus to the PC
 * one.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


[System.Serializable]
public class PlatformSpecificButtonChoice : MonoBehaviour {
	
	public Button appleButton;
	public Button pcButton;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void SelectButton () {
		pcButton.Select();
	}
	
}
