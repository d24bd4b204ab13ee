/*
 * Runs the puck-shot challenge. The puck starts at one of two x positions and pulses in scale,
 * while a marker swings across the net along x at a random speed. ShootPuck fixes the result from
 * the marker's x at that moment. A coroutine then flies the puck toward the marker and reports the
 * goal or miss to HighScoreCounter and GameplayController. The box collider first surrounds the
 * puck's start and shrinks to a small box once the puck is shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuckToNet : MonoBehaviour {

	public Transform puck;
	public Transform net;
	public Transform marker;
	private Vector3 netStartPosition;
	private Vector3 puckStartPosition;
	private float tempRotationY;
	private float tempPosY;
	private float tempScale;
	private bool playerShootPuck;
	private float[] arrayPositionX;
	private BoxCollider boxCollider;
	private float[] arrayMarkerSpeed;
	private float markerSpeed;

	void Start ()
	{
		playerShootPuck = false;
		arrayPositionX = new float[]{ -3, 1 };

		// The speeds are signed, so the marker's swing can start in either direction at one of
		// five rates; integer Random.Range excludes the upper bound, so indices 0 to 9 can all be
		// picked.
		arrayMarkerSpeed = new float[]{ -3, 3, -4, 4, -5, 5, -6, 6, -7, 7 };
		markerSpeed = arrayMarkerSpeed [Random.Range (0, arrayMarkerSpeed.Length)];

		netStartPosition = new Vector3 (0f, 0f, 0f);
		net.localPosition = netStartPosition;

		puckStartPosition = new Vector3 (arrayPositionX[Random.Range(0,arrayPositionX.Length)], 0f, -9.5f);
		puck.localPosition = puckStartPosition;

		boxCollider = GetComponent<BoxCollider> ();
		// Places the collider box at the puck's start x and z, one unit up.
		boxCollider.center = new Vector3 (puckStartPosition.x, 1f, puckStartPosition.z);
		boxCollider.size = new Vector3 (2f, 2f, 2f);
	}

	void Update () 
	{
		if (!playerShootPuck)
		{
			float speedPosY = 2f;
			float minPosY = 1.5f;
			float magnitudePosY = 0.5f;
			tempPosY = Mathf.Sin (Time.time * speedPosY) * magnitudePosY + minPosY;

			float speedScale = 8f;
			float minimumScale = 1.9f;
			float magnitudeScale = 0.4f;
			// The scale pulses between 1.5 and 2.3.
			tempScale = Mathf.Sin (Time.time * speedScale) * magnitudeScale + minimumScale;

			float speedRotY = 2f;
			float minRotY = 0f;
			float magnitudeRotY = 135f;
			tempRotationY = Mathf.Cos (Time.time * speedRotY) * magnitudeRotY + minRotY;

			puck.localScale = new Vector3 (tempScale, tempScale, tempScale);

			// The marker swings between -3 and 3 in local x; a negative markerSpeed starts it
			// moving toward negative x.
			float tmpPos = Mathf.Sin (Time.time * markerSpeed)*3;
			marker.localPosition = new Vector3 (tmpPos, marker.localPosition.y, marker.localPosition.z);

		}
	}
    
	public void ShootPuck()
	{
        // A second call after the shot does nothing.
        if (!playerShootPuck)
        {
            playerShootPuck = true;
            boxCollider.center = new Vector3(0f, 0f, 0);
            boxCollider.size = new Vector3(0.5f, 0.5f, 0.5f);
            boxCollider.center = new Vector3(0f, 0f, 0);
            float tmpPosX = marker.localPosition.x;
            int itIsGoalInt;
            // A goal needs the marker's x strictly inside ±1.075: an x of 1.0 scores, while 1.2
            // misses.
            if (tmpPosX < 1.075f && tmpPosX > -1.075f)
            {
                itIsGoalInt = 1;
            }
            else
            {
                itIsGoalInt = 0;
			}
			StartCoroutine (CoroutineShootPuck (itIsGoalInt, marker.localPosition));
        }
	}
	/// <summary>
	/// Waits 0.22 seconds, then moves the puck in a straight line from its start to an end point
	/// that overshoots the marker, taking 0.08 seconds for a goal or 0.12 seconds for a miss. A
	/// goal goes 10 percent of the puck-to-marker vector past the marker, with z forced to 1; a
	/// miss goes 40 percent past. Example: puck x -3 and marker x 0.5 give a goal end x of 0.5 +
	/// 0.35 = 0.85.
	/// </summary>
	IEnumerator CoroutineShootPuck(int itIsGoal, Vector3 markerLocalPos)
	{
		yield return new WaitForSeconds (0.22f);
		puck.localScale = new Vector3 (1.2f, 1.2f, 1.2f);

		float transitionTime = 0.08f;
		float currentTransitionTime = 0;
		float transitionIncreaser = 0;
		Vector3 puckEndPosition;
        if (itIsGoal == 1)
        {
            marker.gameObject.SetActive(false);
			Vector3 markerPointerVector = markerLocalPos - puck.localPosition;
			markerPointerVector *= 0.1f;
			puckEndPosition = markerLocalPos + markerPointerVector;
			puckEndPosition = new Vector3 (puckEndPosition.x, puckEndPosition.y, 1f);

        }
        else
        {
			Vector3 markerPointerVector = markerLocalPos - puck.localPosition;
			markerPointerVector *= 0.4f;
			puckEndPosition = markerLocalPos + markerPointerVector;
			transitionTime = 0.12f;
        }
        
		// rotate puck to target
		puck.transform.LookAt(marker.transform);

		// move puck to its end position
		while (currentTransitionTime <= transitionTime)
		{
			currentTransitionTime += Time.deltaTime;
			transitionIncreaser = currentTransitionTime / transitionTime;
			puck.localPosition = Vector3.Lerp (puckStartPosition, puckEndPosition, transitionIncreaser);
			yield return null;
		}

		// спец HighScoreCounter для балла за ChallengeObject, он не оказывает влияния на множитель и сбрасывается по timeCounter
		if(itIsGoal == 1)
		{
			AudioManager.instance.PlayGoalHockeySound();
			Debug.Log("PuckToNet. player shoot puck. goal.");
		}
		else
        {
			AudioManager.instance.PlayShootPuckNoGoalSound();
			StartCoroutine(AudioManager.instance.PlayMissedNetSound(0.1f));
			Debug.Log("PuckToNet. player shoot puck. miss.");
		}

		// The value 1 for a goal or 0 for a miss is passed on as the challenge score.
		HighScoreCounter.instance.Set_ChallengeScore (itIsGoal);

		// анимируем Score, иначе не будет обновляться как долбанное вере. весь сет скор идет отсюда
		GameplayController.instance.SetChallengeScore ();
    }
	/// <summary>
	/// Shakes this object around its start position for 0.25 seconds. The z offset oscillates with
	/// an amplitude that falls linearly from a random 0.2–0.3 to zero, and the x offset uses one
	/// fifth of that amplitude. The x direction is reversed when the puck started at positive x.
	/// Afterwards the exact start position is restored.
	/// </summary>
	IEnumerator TurbulanceObject()
    {
        Vector3 startPos = transform.localPosition;
        float duration = 0.25f;
        float currentDuration = duration;
        // рандомизируем скорость и направление частоты осцилляции по оси x и z
        float speedZ = Random.Range(20f, 25f);
        float speedX;
        if (puckStartPosition.x > 0)
        {
            speedX = -speedZ;
        }
        else
        {
            speedX = speedZ;
        }
        // рандомайзим монотонное затухание сильнейшего отклонения, которое начинается из этой амплитуды
        float strenght = Random.Range(0.2f, 0.3f);
        float currentStrenght = strenght;
        // стартим время, чтобы анимация сразу с -sin начиналась
        float currentTime = Time.time;
        while (currentDuration >= 0)
        {
            currentDuration -= Time.deltaTime;
            // Example: with a strength of 0.25 and 0.125 seconds left, the amplitude is 0.125 ×
            // 0.25 / 0.25 = 0.125.
            currentStrenght = currentDuration * strenght / duration;
            float posZ = Mathf.Sin(speedZ * (Time.time - currentTime)) * currentStrenght;
            float posX = Mathf.Sin(speedX * (Time.time - currentTime)) * (currentStrenght / 5);
            transform.localPosition = new Vector3(startPos.x + posX, startPos.y, startPos.z + posZ);
            yield return null;
        }
        transform.localPosition = startPos;
    }
}
