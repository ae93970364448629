/*
 * Deactivates this object's parent GameObject, so the object must have a parent.
 */
using System;
using UnityEngine;

[Serializable]
public class HideParentButton : MonoBehaviour
{
	public void Start()
	{
	}

	public void HideParent()
	{
		this.gameObject.transform.parent.gameObject.SetActive(false);
	}

	public void Update()
	{
	}

	public void Main()
	{
	}
}
