/*
 * Owns the run's speed and clocks, plus the timers that gate coin and challenge spawns. LateUpdate
 * raises a floor speed from the location minimum toward the maximum over 3 s with SmoothStep. It
 * sets a target that rises as the player's z passes 10 and eases speedOut toward it each frame.
 * time counts only while the game runs unpaused, timeTutorial counts only in the tutorial, and
 * after death speedOut eases toward the maximum. Spawners call a Check method, then after spawning
 * a GetTime method that moves the next allowed time forward; Start seeds both timers, so Shop and
 * HighScoreCounter must be ready by then.
 */
using UnityEngine;

public class SpeedCounter : MonoBehaviour
{
	public static SpeedCounter instance;


	/// <summary>
	/// Holds speedOut while SetTempSpeed has stopped movement, for SetTempSpeedBack to restore.
	/// </summary>
	float tempSpeed;

	[HideInInspector]
	public float speedOut;
		 
	float speedMinimum; 
	float speedMinimumOnStart;
	[HideInInspector]
	public float speedMaximum; 
	[HideInInspector]
	public float speedMaximumOnStart;
	[HideInInspector]
	public float speedOnCurrentLevel;

	[HideInInspector]
	public float time;
	[HideInInspector]
	public int timeInteger;
	[HideInInspector]
	public float timeTutorial;

	float speedTransitionTimeLevelStart;
	/// <summary>
	/// Static ramp progress; SetMaximumSpeedAndKoefs zeroes it to restart the 3 s ramp.
	/// </summary>
	public static float currentTransitionTime;
	public static float transitionIncreaser;

	[HideInInspector]
	public float current_coinObject_SpawnTime;
	/// <summary>
	/// Count of coins scheduled so far; it selects the coin interval.
	/// </summary>
	int curren_coinObject_Number;
	[HideInInspector]
	public float current_challengeObject_SpawnTime;
	[HideInInspector]
	public int current_challengeObject_Number;

	[HideInInspector]
	public bool canSpawn_currentCoinObject;
	[HideInInspector]
	public bool canSpawn_currentChallengeObject;

	public Transform playerTransform;
	[HideInInspector]
	public float targetSpeed;
	[HideInInspector]
	public float targetSpeedKoef;
	[HideInInspector]
	public float targetSpeedGrafikKoef;

	[HideInInspector]
	public float targetSpeedKoefOnStart;
	[HideInInspector]
	public float targetSpeedGrafikKoefOnStart;

	[HideInInspector]
	public bool timeMoreThanOne;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		//set speed by location
		speedMinimum = Shop.instance.locationSpeedMin;
		speedMaximum = Shop.instance.locationSpeedMax;

		speedMinimumOnStart = speedMinimum;
		speedMaximumOnStart = speedMaximum;
		tempSpeed = 0f;


		speedOut = speedMinimum;

		// Seconds for the floor speed to ramp from minimum to maximum.
		speedTransitionTimeLevelStart = 3f;
		targetSpeedKoef = 0.175f;
		targetSpeedKoefOnStart = targetSpeedKoef;
		targetSpeedGrafikKoef = 2f;
		targetSpeedGrafikKoefOnStart = targetSpeedGrafikKoef;


		//set speed for tutorial
		if (ControlTipsManager.instance.controlTipsMode) {
			// The tutorial caps the ramp at speed 1 and uses a larger easing factor.
			speedMaximum = 1f;
			targetSpeedGrafikKoef = 2f;
			targetSpeedKoef = 0.5f;
		}

		curren_coinObject_Number = 0;
		// The counter becomes 1, so the first coin is allowed from 5 s of game time.
		GetTimeWhen_CurrentCoinObject_CouldBeSpawned_And_SetIntervalForNextOne ();

		// The HighScoreCounter call comes first; the interval below is chosen from
		// current_challengeObject_Number.
		HighScoreCounter.instance.Get_CurrentChallengeObject_Number_ToBeSpawn ();
		GetTimeWhen_CurrentChallengeObject_CouldBeSpawned_And_SetIntervalForNextOne ();

		HighScoreCounter.instance.GetSpeedOnCurrentLavel ();

		timeMoreThanOne = false;
	}

	public void SetMaximumSpeedAndKoefs ()
	{
		// Restores the starting maximum and easing factors, replacing tutorial values, and
		// restarts the ramp.
		speedMaximum = speedMaximumOnStart;

		targetSpeedKoef = targetSpeedKoefOnStart;
		targetSpeedGrafikKoef = targetSpeedGrafikKoefOnStart;

		currentTransitionTime = 0f;
		transitionIncreaser = 0f;
	}
	
	void LateUpdate ()
	{

		DebugManager.instance.SpeedText (speedOut.ToString ());
		
		if (ControlTipsManager.instance.controlTipsMode) { //set speed for tutorial
			
			if (ControlTipsManager.instance.tapsCounterRight >= 1) {
				
				currentTransitionTime += Time.deltaTime;
				
				if (currentTransitionTime >= speedTransitionTimeLevelStart) {
					currentTransitionTime = speedTransitionTimeLevelStart;
				}
				
				// Example: 1.5 s into the 3 s ramp gives 0.5, and SmoothStep then puts the floor
				// halfway between minimum and maximum.
				transitionIncreaser = currentTransitionTime / speedTransitionTimeLevelStart;
				
				speedMinimum = Mathf.SmoothStep (speedMinimumOnStart, speedMaximum, transitionIncreaser);
				
			} 

			// Each unit of player z beyond 10 adds targetSpeedGrafikKoef to the floor; e.g. z 11.5
			// with factor 2 adds 3.
			targetSpeed = targetSpeedGrafikKoef * (playerTransform.position.z - 10f) + speedMinimum;
			
			if (targetSpeed < speedMinimum) {
				targetSpeed = speedMinimum;
			} 
			
			// Mathf.SmoothStep with t 0.175 gives a weight of about 0.081, so speedOut closes
			// about 8% of the gap each frame; the tutorial's 0.5 closes half.
			speedOut = Mathf.SmoothStep (speedOut, targetSpeed, targetSpeedKoef);
			
			timeTutorial += Time.deltaTime;
			
		} else if (!GameManager.instance.isDead) { //normal level
			
			if (GameplayController.instance.gameStarted && !GameManager.instance.gamePaused) {
				
				currentTransitionTime += Time.deltaTime;
				
				if (currentTransitionTime >= speedTransitionTimeLevelStart) {
					currentTransitionTime = speedTransitionTimeLevelStart;
				}
				
				transitionIncreaser = currentTransitionTime / speedTransitionTimeLevelStart;
				
				speedMinimum = Mathf.SmoothStep (speedMinimumOnStart, speedMaximum, transitionIncreaser);


				targetSpeed = targetSpeedGrafikKoef * (playerTransform.position.z - 10f) + speedMinimum; //-10 responseplatform offset 
				
				if (targetSpeed < speedMinimum) {
					targetSpeed = speedMinimum;
				} 
				
				speedOut = Mathf.SmoothStep (speedOut, targetSpeed, targetSpeedKoef);
				
				
				time += Time.deltaTime;
				// Rounding means timeInteger reaches 1 at 0.5 s.
				timeInteger = Mathf.RoundToInt (time);


				if (timeInteger >= 1) {

					// One-shot: the coin and time texts are shown once per run, and after that
					// only SetTime is called.
					if (!timeMoreThanOne) {
						timeMoreThanOne = true;
						GameplayController.instance.ShowCoinTextAndTimeText ();
					}
					
					GameplayController.instance.SetTime (time);
				}
			}

		} else { //player is dead
			
			// Only this branch runs after death, so speedOut keeps easing toward the maximum.
			speedOut = Mathf.SmoothStep (speedOut, speedMaximum, targetSpeedKoef);
			
		}	
	}


	void TimeMoreThanOne ()
	{
	}

	//COINS
	public void Check_IfWeCanSpawn_NextCoin ()
	{
		if (time >= current_coinObject_SpawnTime) {
			canSpawn_currentCoinObject = true;
		} else {
			canSpawn_currentCoinObject = false;
		}
	}


	public void GetTimeWhen_CurrentCoinObject_CouldBeSpawned_And_SetIntervalForNextOne ()
	{
		// Intervals are 5 s for the first coin, 10 for the second and third, and 15 after that,
		// each counted from the current time.
		curren_coinObject_Number = curren_coinObject_Number + 1;
		int interval;

		if (curren_coinObject_Number == 1) {
			interval = 5;
		} else if (curren_coinObject_Number == 2) {
			interval = 10;
		} else if (curren_coinObject_Number == 3) {
			interval = 10;
		} else {
			interval = 15;
		}

		current_coinObject_SpawnTime = interval + time;
	}


	//CHALLENGE OBJECTS
	public void Check_IfWeCanSpawn_NextChallengeObject ()
	{
		// Tutorial challenge objects are timed on timeTutorial, because time does not advance in
		// the tutorial.
		if (ControlTipsManager.instance.controlTipsMode) {
			if (timeTutorial >= current_challengeObject_SpawnTime) {
				canSpawn_currentChallengeObject = true;
			} else {
				canSpawn_currentChallengeObject = false;
			}
		} else {
			if (time >= current_challengeObject_SpawnTime) {
				canSpawn_currentChallengeObject = true;
			} else {
				canSpawn_currentChallengeObject = false;
			}
		}
	}

	public void GetTimeWhen_CurrentChallengeObject_CouldBeSpawned_And_SetIntervalForNextOne ()
	{
		int interval;

		if (ControlTipsManager.instance.controlTipsMode) {
			
			// Tutorial objects come every 12 s of tutorial time.
			interval = 12;
			current_challengeObject_SpawnTime = interval + timeTutorial;
			
		} else {
			
			// Any number other than 1, 2 or 3 gets the 5 s interval.
			if (current_challengeObject_Number == 1) {
				interval = Random.Range (10, 11);
			} else if (current_challengeObject_Number == 2) {
				interval = Random.Range (8, 9);
			} else if (current_challengeObject_Number == 3) {
				interval = Random.Range (10, 11);
			} else {
				interval = 5;
			}
			
			current_challengeObject_SpawnTime = interval + time;
			
		}
	}

	public void SetChallengeObjectSpawnTimeToZero ()
	{
		// Makes a challenge object eligible once the clock reaches 5 s.
		current_challengeObject_SpawnTime = 5f;
	}

	public void SetTempSpeed ()
	{
		// Stores the current speed and zeroes it; a second call before SetTempSpeedBack would
		// store the 0.
		tempSpeed = speedOut;
		speedOut = 0f;
	}

	public void SetTempSpeedBack ()
	{
		speedOut = tempSpeed;
	}
}
