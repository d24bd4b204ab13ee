/*
 * Runs a timing challenge in which a marker swings left and right and the player throws a spear at
 * it. Start randomises the target art's facing, the marker speed and the spear's lane, and sizes
 * the trigger box around the spear's start. Update animates the bobbing, pulsing, turning spear
 * and the marker until ThrowSpear is called. ThrowSpear counts a hit when the marker is within
 * 0.95 of centre and starts CoroutineThrowSpear, which flies the spear, plays a sound, shakes the
 * object on a hit and reports the result to the score or tutorial code.
 */
using UnityEngine;
using System.Collections;

public class SpearToTarget : MonoBehaviour
{
	public Transform spear;
	public Transform target;
	public Transform marker;

	Vector3 targetStartPosition;
	Vector3 spearStartPosition;

	float tempRotationY;
	float tempPosY;
	float tempScale;

	/// <summary>
	/// Once true, Update stops animating, the triggers stop toggling the spear and ThrowSpear does
	/// nothing.
	/// </summary>
	bool playerThrowSpear;

	float[] arrayPositionX;

	BoxCollider boxCollider;

	float[] arrayMarkerSpeed;
	float markerSpeed;

	void Start ()
	{
		float[] arrayChangeX = new float[]{ -1f, 1f };
		// A -1 x scale mirrors the target's first child, chosen at random.
		target.GetChild (0).transform.localScale = new Vector3 (arrayChangeX [Random.Range (0, arrayChangeX.Length)], 1f, 1f);

		playerThrowSpear = false;

		arrayPositionX = new float[] { -2f, 2f };

		// The sign sets the direction the swing starts in and the size sets its rate; 3 to 7 rad/s
		// gives full swings of about 2.1 s down to 0.9 s.
		arrayMarkerSpeed = new float[] { -3f, 3f, -4f, 4f, -5f, 5f, -6f, 6f, -7f, 7f };
		markerSpeed = arrayMarkerSpeed [Random.Range (0, arrayMarkerSpeed.Length)];

		targetStartPosition = new Vector3 (0f, 0f, 0f);
		target.localPosition = targetStartPosition;

		spearStartPosition = new Vector3 (arrayPositionX [Random.Range (0, arrayPositionX.Length)], 1f, -10f);
		spear.localPosition = spearStartPosition;

		boxCollider = GetComponent<BoxCollider> ();
		// A 2-unit box around the spear's start in its lane.
		boxCollider.center = new Vector3 (spearStartPosition.x, 1f, spearStartPosition.z);
		boxCollider.size = new Vector3 (2f, 2f, 2f);
	}


	void Update ()
	{
		if (!playerThrowSpear) {
			
			float targetSpeedY = 2f;
			float targetAmplitudeY = 0.5f;
			float targetExtraPosY = 1.5f;
			// Height oscillates between 1.0 and 2.0 (1.5 plus or minus 0.5).
			tempPosY = Mathf.Sin (Time.time * targetSpeedY) * targetAmplitudeY + targetExtraPosY;

			float targetSpeedScale = 5f;
			float targetAmplitudeScale = 0.25f;
			float targetExtraScale = 1.25f;
			// Scale pulses between 1.0 and 1.5.
			tempScale = Mathf.Sin (Time.time * targetSpeedScale) * targetAmplitudeScale + targetExtraScale;


			float targetSpeedRotation = 2f;
			float targetAmplitudeRotation = 135f;
			float targetExtraRotation = 0f;
			// Yaw swings between -135 and 135 degrees.
			tempRotationY = Mathf.Cos (Time.time * targetSpeedRotation) * targetAmplitudeRotation + targetExtraRotation;


			spear.localPosition = new Vector3 (spear.localPosition.x, tempPosY, spear.localPosition.z);
			spear.localRotation = Quaternion.Euler (-45f, tempRotationY, 0f);
			spear.localScale = new Vector3 (tempScale, tempScale, tempScale);


			//marker
			float currentPosX = Mathf.Sin (Time.time * markerSpeed) * 3f;
			marker.localPosition = new Vector3 (currentPosX, marker.localPosition.y, marker.localPosition.z);
		}  
	}


	void OnTriggerEnter (Collider collider)
	{
		if (collider.tag == "Player") {
			
			if (!playerThrowSpear) {
				// Hidden while the player is inside the box and shown again on exit, but only
				// before the throw.
				spear.gameObject.SetActive (false);
			}
		}
	}

	void OnTriggerExit (Collider collider)
	{
		if (collider.tag == "Player") {

			if (!playerThrowSpear) {
				spear.gameObject.SetActive (true);
			} 
		}
	}


	public void ThrowSpear ()
	{
		if (!playerThrowSpear) {

			playerThrowSpear = true;

			boxCollider.center = new Vector3 (0, 0, 0);
			boxCollider.size = new Vector3 (0.5f, 0.5f, 0.5f);


			float markerLocalEndPosX = marker.localPosition.x;

			int itIsGoalForPlayer;

			// Example: a marker at x 0.6 is a goal and at 1.2 a miss; the position is read at the
			// call, before the coroutine's delay.
			if (markerLocalEndPosX < 0.95f && markerLocalEndPosX > -0.95f) {
				itIsGoalForPlayer = 1;
			} else {
				itIsGoalForPlayer = 0;
			}


			StartCoroutine (CoroutineThrowSpear (itIsGoalForPlayer, marker.localPosition));

		}
	}

	IEnumerator CoroutineThrowSpear (int itIsGoal, Vector3 markerLocalPos)
	{
		// Short pause before the flight; Update has already stopped, because playerThrowSpear was
		// set.
		yield return new WaitForSeconds (0.12f);

		spear.gameObject.SetActive (true);
		spear.localScale = new Vector3 (1f, 1f, 1f);
		// Aims at the marker before a hit hides it.
		spear.transform.LookAt (marker.transform);

		float transitionTime = 0.12f;
		float currentTransitionTime = 0f;
		float transitionIncreaser = 0f;

		Vector3 spearEndPosition;

		if (itIsGoal == 1) {

			marker.gameObject.SetActive (false);
			var pointLocalAmplifyed_Goal = markerLocalPos - spear.localPosition;
			// Multiplying by 0 makes a hit end exactly at the marker's x; y is then randomised and
			// z fixed at -1.
			pointLocalAmplifyed_Goal = pointLocalAmplifyed_Goal * 0f;
			spearEndPosition = markerLocalPos + pointLocalAmplifyed_Goal;
			spearEndPosition = new Vector3 (spearEndPosition.x, Random.Range (1.25f, 2.75f), -1f);

		} else {

			transitionTime = 0.2f;
			var pointLocalAmplifyed_Miss = markerLocalPos - spear.localPosition;
			// A miss overshoots by 40% of the spear-to-marker offset; e.g. spear x 2 and marker x
			// -1.5 give end x -2.9, over a 0.2 s flight.
			pointLocalAmplifyed_Miss = pointLocalAmplifyed_Miss * 0.4f;
			spearEndPosition = markerLocalPos + pointLocalAmplifyed_Miss;
			spearEndPosition = new Vector3 (spearEndPosition.x, Random.Range (1.25f, 2.75f), spearEndPosition.z);

		}
		
		// The flight starts from the stored start position; Vector3.Lerp clamps the last step,
		// where the ratio can pass 1.
		while (currentTransitionTime <= transitionTime) {
			currentTransitionTime += Time.deltaTime;
			transitionIncreaser = currentTransitionTime / transitionTime;

			spear.localPosition = Vector3.Lerp (spearStartPosition, spearEndPosition, transitionIncreaser);
			yield return null;
		}


		if (itIsGoal == 1) {
			AudioManager.instance.PlayHitWoodSound ();

			StartCoroutine (TurbulanceObject ());

			Debug.Log ("SpearToTarget. player throw spear. goal.");
		} else {

			AudioManager.instance.PlayAirSound ();
			spear.gameObject.SetActive (false);

			Debug.Log ("SpearToTarget. player throw spear. miss.");
		}

		//set challenge if it is challenge (itIsGoal)
		if (!ControlTipsManager.instance.controlTipsMode) { 
			// itIsGoal, 1 or 0, is passed straight on as the challenge score.
			HighScoreCounter.instance.Set_ChallengeScore (itIsGoal);
			GameplayController.instance.SetChallengeScore ();

		} else { //send tap if it is tutorial)
			ControlTipsManager.instance.TappedBottomPanel();
			Debug.Log ("SpearToTarget. player throw spear. tutorial.");
		}
	}


	/// <summary>
	/// Shakes this whole object after a hit with a 0.75 s wobble that fades linearly to zero, then
	/// restores the start position.
	/// </summary>
	IEnumerator TurbulanceObject ()
	{
		Vector3 startPos = transform.localPosition;

		float duration = 0.75f;
		float currentDuration = duration;

		float speedZ = Random.Range (10f, 15f);
		float speedX;

		// The x shake runs in the opposite sign to the spear's lane.
		if (spearStartPosition.x > 0f) {
			speedX = -speedZ;
		} else {
			speedX = speedZ;
		}

		float strenght = Random.Range (0.5f, 0.7f);
		float currentStrenght = strenght;

		float currentTime = Time.time;

		while (currentDuration >= 0f) {
			currentDuration -= Time.deltaTime;

			// Example: strength 0.6 at half the duration gives a z amplitude of 0.3 and an x
			// amplitude of 0.1.
			currentStrenght = currentDuration * strenght / duration;

			float posZ = Mathf.Sin (speedZ * (Time.time - currentTime)) * currentStrenght;
			float posX = Mathf.Sin (speedX * (Time.time - currentTime)) * (currentStrenght / 3f);

			transform.localPosition = new Vector3 (startPos.x + posX, startPos.y, startPos.z + posZ);

			yield return null;
		}

		// Snaps back exactly, since the last frame can leave a small offset.
		transform.localPosition = startPos;
	}

}
