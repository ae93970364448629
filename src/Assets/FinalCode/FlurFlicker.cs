/*
 * Holds one public Material reference and has no behaviour of its own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FlurFlicker : MonoBehaviour
{
	public Material myMaterial;

	public void Main()
	{
	}
}
