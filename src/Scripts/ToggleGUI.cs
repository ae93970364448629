/*
 * Toggle switches the assigned object between active and inactive.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class ToggleGUI : MonoBehaviour {

	public GameObject obj;
	public Material flippedMaterial;

	public virtual void Start() {
		
	}

	public virtual void Update() {
		
	}

	public virtual void Toggle() {
		// activeInHierarchy is false under an inactive parent, so in that case Toggle sets obj
		// active even if it already is.
		if (obj.activeInHierarchy) {
			obj.SetActive(false);
		} else {
			obj.SetActive(true);
		}
	}

	public virtual void Main() {
	}
}
