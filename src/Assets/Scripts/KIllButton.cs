/*
 * Fades a button out over one second: KillMe disables the button and sets the deadline, and Update
 * lowers the child Text's alpha toward zero until then.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class KIllButton: MonoBehaviour 
{
	public float timeToDie;
	public bool dying;
	public Color myColor;
	// Use this for initialization
	public KIllButton() 
	{

	}
	
	public virtual void Start () 
	{
		myColor = ((Text) GetComponentInChildren(typeof(Text))).color;	

	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (dying == true)
		{
			// Alpha is the time left, for example 0.25 seconds after KillMe it is 0.75.
			float fade = timeToDie - Time.time;
			((Text) GetComponentInChildren(typeof(Text))).color = new Color(myColor.r,myColor.g,myColor.b,fade);
			if (Time.time > timeToDie)
			{
				dying = false;
			}
		}
	}
	public virtual void KillMe()
	{
		((Button)GetComponent (typeof (Button))).enabled = false;
		timeToDie =  (Time.time + 1.0F);
		dying = true;
	}
}
