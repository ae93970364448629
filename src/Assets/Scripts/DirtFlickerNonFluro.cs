using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DirtFlickerNonFluro : MonoBehaviour
{

	public float max = 1; //The max light value to move to
	public float min; //The min light value to move to
	public float semiDelta = 0.1f;

	public float speed = 10; //The speed between moving from min to max
	public float semiSpeed = 10;

	void Start(){
	}

	void Update(){
		//First get the image this script is attached to for reference
		Image theImage = (Image)this.GetComponent(typeof(Image));


		float bigTween = Mathf.Sin (Time.time * speed) * Mathf.Cos (Time.time * 2 * speed) * (max - min) + min;
		float semiTween = Mathf.Sin (Time.time * semiSpeed) * Mathf.Cos (Time.time * 2 * semiSpeed) * semiDelta;

		float targetAlpha = bigTween + semiTween;

		theImage.color = new Color ( theImage.color.r, theImage.color.g, theImage.color.b, targetAlpha);

	}
}
