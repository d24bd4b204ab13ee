/*
 * Moves the object against its forward axis at a speed that eases toward a target, and lowers and
 * shrinks it gradually. Its target speed is 0 until a trigger exit. After the exit it takes
 * SpeedCounter.speedOut, sinks toward y -6, scales toward 0.65, and is destroyed 5 seconds later.
 * On death, the speed is interpolated down to zero using SpeedCounter's transition value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShipMoveDestroy : MonoBehaviour 
{
	private float targetSpeedZ;

	private float targetPosY;
	private float targetScale;
	private float shipSpeedZ;
	private float currentPosY;
	private float currentScale;
	private bool playerOut;
	private float shipSpeedDieWin;
	private float currentSize;

	void Start ()
	{
		targetSpeedZ = 0;
		targetPosY = 0;
		targetScale = 1;
		currentPosY = transform.position.y;
		currentScale = 1;
		shipSpeedZ = 0;
	}
	void Update ()
	{
		if (playerOut)
		{
			targetSpeedZ = SpeedCounter.instance.speedOut;
			targetPosY = -6;
			targetScale = 0.65f;
		}
		if (!GameManager.instance.isDead)
		{
			// SmoothStep with t 0.1 moves the speed part of the way toward the target each frame;
			// the last live speed is saved as the start of the slowdown on death.
			shipSpeedZ = Mathf.SmoothStep (shipSpeedZ, targetSpeedZ, 0.1f);
			shipSpeedDieWin = shipSpeedZ;
		}

		if (GameManager.instance.isDead)
		{
			playerOut = false;
			// The speed falls from the last live speed to 0 as SpeedCounter.transitionIncreaser
			// runs from 0 to 1.
			shipSpeedZ = Mathf.Lerp (shipSpeedDieWin, 0, SpeedCounter.transitionIncreaser);
		}

		// Each frame covers 0.5 percent of the remaining gap, so y and scale approach their
		// targets ever more slowly, at a rate tied to frame rate.
		currentPosY = Mathf.Lerp (currentPosY, targetPosY, 0.005f);
		currentScale = Mathf.Lerp (currentScale, targetScale, 0.005f);
		transform.position += transform.forward * Time.deltaTime * -shipSpeedZ;
		transform.position = new Vector3 (transform.position.x, currentPosY, transform.position.z);
		transform.localScale = new Vector3 (currentScale, currentScale, currentScale);


	}
	/// <summary>
	/// Any trigger exit starts the departure, and the object is removed 5 seconds later.
	/// </summary>
	void OnTriggerExit ()
	{
		playerOut = true;
		Destroy (this.gameObject, 5);
	}
	IEnumerator TurnShipTrailOff ()
	{
		float currentTime = 0;
		float time = 2;
		while (currentTime < time) {

			currentTime += Time.deltaTime;
			float transitionIncreaser = currentTime / time;

			yield return null;
		}
	
	}
}
