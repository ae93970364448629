/*
 * Moves and turns this object toward a destination while adding a continuous wobble to position,
 * rotation and x scale. The Lean methods set moving and a destination position and angles relative
 * to the position captured in Start. Update then steps toward that destination every frame. While
 * moving is false, the angles wobble around baseAngles and the destination follows
 * currentPosition. This class only ever sets moving to true.
 */
using System;
using UnityEngine;

[Serializable]
public class HeadMotion : MonoBehaviour
{
	public Vector3 initialPosition;
	public Vector3 currentPosition;
	public Vector3 destinationPosition;
	public Vector3 destinationAngles;
	public Vector3 leaningInVector;
	public Vector3 baseAngles;
	public Vector3 leaningInAngles;
	public Vector3 leaningOutAngles;
	public Vector3 watchingVector;
	public bool moving;
	/// <summary>
	/// Set in Start; until then Update and the Lean methods do nothing, because initialPosition is
	/// not yet captured.
	/// </summary>
	public bool initialized;
	public float wobbleX = 50f;
	public float wobbleY = 25f;
	public float wobbleZ = 50f;
	public float wobbleSpeedX = 1f;
	public float wobbleSpeedY = -1f;
	public float wobbleSpeedZ = 2f;
	public float maxVelocity = 50f;
	public float angleWobbleXdelta = 1f;
	public float angleWobbleYdelta = 1f;
	public float angleWobbleZdelta = 1f;
	public float angleWobbleXspeed = 1f;
	public float angleWobbleYspeed = 1f;
	public float angleWobbleZspeed = 1f;
	public float scaleWobbledelta = 0.25f;
	public float scaleWobbleSpeed = 0.4f;

	public void Start()
	{
		this.initialPosition = this.gameObject.transform.position;
		this.currentPosition = this.gameObject.transform.position;
		this.initialized = true;
	}

	public void Update()
	{
		if (this.initialized)
		{
			// Wobbled target: x swings by sin(t)·cos(2t), and y and z by plain sines, around
			// destinationPosition.
			Vector3 delta = new Vector3(this.destinationPosition.x + this.wobbleX * Mathf.Sin(Time.time * wobbleSpeedX) * Mathf.Cos(Time.time * wobbleSpeedX * 2), this.destinationPosition.y + this.wobbleY * Mathf.Sin(Time.time * wobbleSpeedY), this.destinationPosition.z + this.wobbleZ * Mathf.Sin(Time.time * wobbleSpeedZ));
			Vector3 deltaDistance = delta - this.gameObject.transform.position;
			// The step is per frame and not scaled by deltaTime. Under maxVelocity/10 (5 by
			// default) the object stays put; up to maxVelocity it jumps straight to the target;
			// beyond that it moves exactly maxVelocity, so a target 120 away moves it 50.
			if (deltaDistance.magnitude > maxVelocity / 10)
			{
				if (deltaDistance.magnitude > maxVelocity)
				{
					this.gameObject.transform.position = this.gameObject.transform.position + maxVelocity / deltaDistance.magnitude * deltaDistance;
				}
				else
				{
					this.gameObject.transform.position = this.gameObject.transform.position + deltaDistance;
				}
			}
			else if (this.moving)
			{
				// Being close enough counts as arrival, and the destination becomes the new
				// resting position.
				this.currentPosition = this.destinationPosition;
			}

			if (!this.moving)
			{
				this.destinationAngles = new Vector3(Mathf.Sin(Time.time * this.angleWobbleXspeed + this.angleWobbleXspeed) * this.angleWobbleXdelta + this.baseAngles.x, Mathf.Sin(Time.time * this.angleWobbleYspeed + this.angleWobbleYspeed) * this.angleWobbleYdelta + this.baseAngles.y, Mathf.Sin(Time.time * this.angleWobbleZspeed + this.angleWobbleZspeed) * this.angleWobbleZdelta + this.baseAngles.z);
			}

			Quaternion dest = Quaternion.Euler(this.destinationAngles.x, this.destinationAngles.y, this.destinationAngles.z);
			// Turns a fixed fraction of the remaining angle each frame, so the rotation eases in
			// rather than turning at constant speed.
			this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, dest, Time.deltaTime * 0.35f);
			if (!this.moving)
			{
				this.destinationPosition = this.currentPosition;
			}

			// Overwrites the x scale every frame with a value between 9.75 and 10.25 (defaults),
			// replacing any editor value.
			float scaleX = Mathf.Sin(Time.time * scaleWobbleSpeed) * scaleWobbledelta + 10;
			Vector3 tempScale = (this.gameObject.transform.localScale);
			tempScale.x = scaleX;
			this.gameObject.transform.localScale = tempScale;
		}
	}

	public void LeanIn()
	{
		if (this.initialized)
		{
			this.moving = true;
			this.destinationPosition = this.initialPosition + this.leaningInVector;
			this.destinationAngles = this.leaningInAngles;
		}
	}

	public void LeanBack()
	{
		if (this.initialized)
		{
			this.moving = true;
			// Uses watchingVector as the offset with leaningOutAngles as the rotation.
			this.destinationPosition = this.initialPosition + this.watchingVector;
			this.destinationAngles = this.leaningOutAngles;
		}
	}

	public void LeanOut()
	{
		if (this.initialized)
		{
			this.moving = true;
			this.destinationPosition = this.initialPosition;
			this.destinationAngles = this.baseAngles;
		}
	}

	public void Main()
	{
	}
}
