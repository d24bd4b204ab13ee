/*
 * Runs once when a spawned objects holder starts. It builds a candidate list, picks one prefab at
 * random, gates the pick with SpeedCounter's spawn timers and instantiates it as a child. The list
 * starts with the coin. In the tutorial, once the bottom panel can be tapped, the coin is replaced
 * by the football-to-net object; during a challenge, the matching challenge prefab is added. A
 * pick whose timer has not yet allowed it becomes SpawnManager's _null prefab instead, so
 * something is always instantiated, and a successful pick moves its timer forward.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnObjects : MonoBehaviour
{
	/// <summary>
	/// Candidates for this holder; with the coin plus one challenge prefab, each has a 1 in 2
	/// chance.
	/// </summary>
	List<GameObject> listObjects_Current = new List<GameObject> (); //current list to spawn

	/// <summary>
	/// Two lateral lanes for coins, right or left of centre.
	/// </summary>
	float[] arrayPositionsX;

	/// <summary>
	/// Set by the first ResponsePlatform contact.
	/// </summary>
	bool parented;

	void Start ()
	{
		arrayPositionsX = new float[] { 2f, -2f };

		parented = false;

		listObjects_Current.Clear ();

		listObjects_Current.Add (SpawnManager.instance.object_Coin);


		if (ControlTipsManager.instance.controlTipsMode) { //TUTORIAL MODE

			if (ControlTipsManager.instance.canTapBottomPanel) {
				// The coin is dropped here, so the football object is the only tutorial candidate.
				listObjects_Current.Clear ();
				listObjects_Current.Add (SpawnManager.instance.object_AmerFootballBallToNet);
			} else {
				Debug.Log ("SpawnObjectManager. we are not tapping bottom panel.");
			}
			
		} else { //NORMAL MODE

			// itIsChallengeNow is an int flag; only the value 1 adds a challenge prefab.
			if (ChallengesManager.instance.itIsChallengeNow == 1) { //set for challenge mode
				Debug.Log ("SpawnObjectManager. challenge now.");

				if (ChallengesManager.instance.currentChallengeSystemName == ChallengesManager.instance.CHALL_SpearToTarget) {
					listObjects_Current.Add (SpawnManager.instance.object_SpearToTarget);
				} else if (ChallengesManager.instance.currentChallengeSystemName == ChallengesManager.instance.CHALL_AxeToTarget) {
					listObjects_Current.Add (SpawnManager.instance.object_AxeToTarget);
				} else if (ChallengesManager.instance.currentChallengeSystemName == ChallengesManager.instance.CHALL_PuckToNet) {
					listObjects_Current.Add (SpawnManager.instance.object_PuckToNet);
				} else if (ChallengesManager.instance.currentChallengeSystemName == ChallengesManager.instance.CHALL_AmerFootballBallToNet) {
					listObjects_Current.Add (SpawnManager.instance.object_AmerFootballBallToNet);
				} else {
					Debug.Log ("SpawnObjectManager. WARNING! no objects was found for challenge: " + ChallengesManager.instance.currentChallengeSystemName);
				}

			} else {
				Debug.Log ("SpawnObjectManager. no challenge now.");
			}
  		}


		// Integer Random.Range excludes its upper bound, so every index is reachable and none runs
		// past the end; the list is never empty because the coin or the tutorial object is always
		// in it.
		GameObject selectedObject = listObjects_Current [Random.Range (0, listObjects_Current.Count)];

		//CHECK SPAWN TIMES. IF COIN --> Count and get time from where it could be back

		if (selectedObject == SpawnManager.instance.object_Coin) {
			
			// Must run first, because it overwrites canSpawn_currentCoinObject from the current
			// time.
			SpeedCounter.instance.Check_IfWeCanSpawn_NextCoin ();

			if (SpeedCounter.instance.canSpawn_currentCoinObject) {
				Debug.Log ("SpawnObjectManager. coin spawned: " + selectedObject.name + " spawn time: " + SpeedCounter.instance.current_coinObject_SpawnTime + " current time: " + SpeedCounter.instance.time);
				// Schedules the next coin; e.g. the first coin becomes allowed at 5 s, and
				// spawning it at 6 s moves the next one to 16 s.
				SpeedCounter.instance.GetTimeWhen_CurrentCoinObject_CouldBeSpawned_And_SetIntervalForNextOne ();
			} else {
				selectedObject = SpawnManager.instance._null;
				Debug.Log ("SpawnObjectManager. coin not spawned. spawn time: " + SpeedCounter.instance.current_coinObject_SpawnTime + " current time: " + SpeedCounter.instance.time);
			}

		} else { // ELSE CHECK IF IT IS A CHALLENGE. IF YES THEN COUNT

			// Every non-coin pick goes through the challenge timer, including the tutorial object,
			// which is timed on timeTutorial.
			SpeedCounter.instance.Check_IfWeCanSpawn_NextChallengeObject ();

			if (SpeedCounter.instance.canSpawn_currentChallengeObject) {

				if (ControlTipsManager.instance.controlTipsMode) {
						Debug.Log ("SpawnObjectManager. challenge object spawned: " + selectedObject.name + " spawn time: " + SpeedCounter.instance.current_challengeObject_SpawnTime + " current time: " + SpeedCounter.instance.timeTutorial);
				} else {
					Debug.Log ("SpawnObjectManager. challenge object spawned: " + selectedObject.name + " spawn time: " + SpeedCounter.instance.current_challengeObject_SpawnTime + " current time: " + SpeedCounter.instance.time);
				}

				// SpeedCounter picks the next interval from current_challengeObject_Number, so it
				// is called after both HighScoreCounter calls.
				HighScoreCounter.instance.Set_ChallengeObject_Number_WasSpawned (SpeedCounter.instance.current_challengeObject_Number);
				HighScoreCounter.instance.Get_CurrentChallengeObject_Number_ToBeSpawn ();
				SpeedCounter.instance.GetTimeWhen_CurrentChallengeObject_CouldBeSpawned_And_SetIntervalForNextOne ();
			} else {
				// Falls back to the _null prefab, so a placeholder is still instantiated below.
				selectedObject = SpawnManager.instance._null;
				if (ControlTipsManager.instance.controlTipsMode) {
					Debug.Log ("SpawnObjectManager. challenge object not spawned. spawn time: " + SpeedCounter.instance.current_challengeObject_SpawnTime + " current time: " + SpeedCounter.instance.timeTutorial);
				} else {
					Debug.Log ("SpawnObjectManager. challenge object not spawned. spawn time: " + SpeedCounter.instance.current_challengeObject_SpawnTime + " current time: " + SpeedCounter.instance.time);
				}
			}
		}

		//SpawnObject object Scale Position
		float angleX = 0f;
		float angleY = 0f;
		float newPosX = 0f;
		float newPosY = 0f;
		float newPosZ = 0f;
		float scale = 1f;

		// Coins sit 0.5 up in a random lane at 70% scale; challenge objects stay centred and 2
		// units back on z; _null keeps the defaults.
		if (selectedObject == SpawnManager.instance.object_Coin) {
			angleX = 0f;
			angleY = 0f;

			newPosX = arrayPositionsX[Random.Range(0, arrayPositionsX.Length)];
			newPosY = 0.5f;
			newPosZ = 0f;

			scale = 0.7f;

		} else if (selectedObject == SpawnManager.instance.object_SpearToTarget) {

			newPosZ = -2f;

		} else if (selectedObject == SpawnManager.instance.object_AxeToTarget) {

			newPosZ = -2f;

		} else if (selectedObject == SpawnManager.instance.object_PuckToNet) {

			newPosZ = -2f;

		} else if (selectedObject == SpawnManager.instance.object_AmerFootballBallToNet) {

			newPosZ = -2f;

		}

		// Parented first, so the rotation, position and scale set next are relative to this
		// holder.
		GameObject obj = Instantiate (selectedObject, transform.position, transform.localRotation) as GameObject;
		obj.transform.parent = gameObject.transform;
		obj.transform.localRotation = Quaternion.Euler (angleX, angleY, 0f);
		obj.transform.localPosition = new Vector3 (newPosX, newPosY, newPosZ);
		obj.transform.localScale = new Vector3 (scale, scale, scale);


	}

	void OnTriggerEnter(Collider collider)
	{
		// Only the first ResponsePlatform contact sets the flag; later contacts change nothing.
		if (collider.CompareTag ("ResponsePlatform") && !parented) {

			parented = true;


		}
	}

}
