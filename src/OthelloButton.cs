/*
 * Lets a board square pass a click to the controller on its parent, which plays the move for this
 * square's ID as a coroutine.
 */
using UnityEngine;
using System;


[System.Serializable]
public class OthelloButton : MonoBehaviour {
	
	public OthelloController controller;
	public int myID;
	public int value;
	
	public virtual void Start () {
		// The parent must carry an OthelloController, or clicks will find controller null.
		controller = (OthelloController)transform.parent.GetComponent(typeof(OthelloController));
	}
	
	public virtual void Update () {
	
	}
	
	public virtual void OthelloButtonClicked () {
	    StartCoroutine(controller.PlayMove(myID, this));
	}
	
}
