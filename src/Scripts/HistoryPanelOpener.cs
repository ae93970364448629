/*
 * Makes the assigned history panel object active when ShowHistory is called; the other methods are
 * empty.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class HistoryPanelOpener : MonoBehaviour {

	public GameObject historyPanel;

	public virtual void ShowHistory() {
		historyPanel.transform.gameObject.SetActive(true);
	}

	public virtual void Start() {
	}

	public virtual void Update() {
	}

	public virtual void Main() {
	}
}
