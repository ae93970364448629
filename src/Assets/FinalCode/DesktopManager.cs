/*
 * On each enable, asks the database to reposition its icons, then picks the bin sprite from the
 * bin's current contents.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class DesktopManager : MonoBehaviour
{
	public NewUIDatabase myDB;
	public GameObject myBin;
	public Image binIcon;
	public Sprite emptyBin;
	public Sprite fullBin;
	public FragmentManager myFragment;

	public void Start()
	{
	}

	public void OnEnable()
	{
		myDB.MoveIcons();
		// Any child under the bin counts as full; zero children shows the empty sprite.
		if (myBin.transform.childCount>0)
		{
			binIcon.overrideSprite=fullBin;
		}
		else
		{
			binIcon.overrideSprite=emptyBin;
		}
	}
	
	public void Update()
	{
	}

	public void Main()
	{
	}
}
