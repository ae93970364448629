/*
 * Sets the nearest Animator's "clicked" flag when ClickMe is called.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuClick : MonoBehaviour {
	public virtual void  Start (){
	}
	
	public virtual void Update (){
	}
	
	public virtual void ClickMe (){
		((Animator)GetComponentInParent(typeof(Animator))).SetBool("clicked", true);
	}
	
	public virtual void Main (){
	}
}
