/*
 * A component whose Start, Update and Main methods are all empty.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class SetupEventValues : MonoBehaviour {

	public virtual void Start() {
	}

	public virtual void Update() {
	}

	public virtual void Main() {
	}
}
