/*
 * Runs the tap tutorial: Awake reads the saved tips state and either shows the tutorial panel or
 * hides it. While the tutorial runs, one finger and panel pair is visible at a time, in the order
 * right, then left, then bottom. FingerDown and FingerUp start each other in an endless press
 * loop, and each press also starts PanelDown, which hands off to PanelUp. Taps arrive through the
 * Tapped methods; when a stage's counter reaches tapCountMax, its Hide coroutine waits briefly,
 * stops every running animation and starts the next pair. The last stage stores 0 as the tips
 * state and hides the whole panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ControlTipsManager : MonoBehaviour {

	public static ControlTipsManager instance;

	[HideInInspector]
	public bool controlTipsMode;
	public GameObject controlTipsPanel;

	/// <summary>
	/// Read right after HighScoreCounter.instance.GetControlTipsState() in Awake; nothing in this
	/// class assigns it, so that call has to fill it in before the check.
	/// </summary>
	public int currentControlTipsState; // 1 is on, 0 is off
	public int tapsCounterRight;
	public int tapsCounterLeft;
	public int tapsCounterBottom;
	/// <summary>
	/// Taps needed to finish a stage: 5 for the right and left stages, then lowered to 3 by
	/// TappedLeftPanel for the bottom stage.
	/// </summary>
	public int tapCountMax;
	/// <summary>
	/// Seconds between the tap that ends a stage and the panel swap; also the wait before the whole
	/// tips panel hides.
	/// </summary>
	float waitTimeAndHidePanel;

	public GameObject leftPanel;
	public GameObject rightPanel;
	public GameObject bottomPanel;
	public GameObject rightFinger;
	public GameObject leftFinger;
	public GameObject bottomFinger;

	[HideInInspector]
	public bool canTapRightPanel;
	[HideInInspector]
	public bool canTapLeftPanel;
	[HideInInspector]
	public bool canTapBottomPanel;

	void Awake () { 
		instance = this;

		HighScoreCounter.instance.GetControlTipsState ();

		if (currentControlTipsState == 1) {
			controlTipsMode = true;
			controlTipsPanel.SetActive( true );
			GameplayController.instance.HideOpenShopButton ();
			Debug.Log ("ControlTipsManager. it's tutorial.");
		} else {
			controlTipsMode = false;
			controlTipsPanel.SetActive( false );
			Debug.Log ("ControlTipsManager. it's not tutorial.");
		}
	}

	void Start () {
		tapCountMax = 5;
		waitTimeAndHidePanel = 0.24f;

		tapsCounterRight = 0;
		tapsCounterLeft = 0;

		leftPanel.SetActive (false);
		leftFinger.SetActive (false);
		rightPanel.SetActive (true);
		rightFinger.SetActive (true);
		bottomPanel.SetActive (false);
		bottomFinger.SetActive (false);

		// Stage one: only the right zone accepts taps.
		if (controlTipsMode) {
			StartCoroutine (FingerDown (rightFinger, rightPanel));
			canTapRightPanel = true;
			canTapLeftPanel = false;
			canTapBottomPanel = false;
		}
	}

	/// <summary>
	/// Waits 0.5 s, then over 0.12 s shrinks the finger from 1 to 0.75 while sliding and tilting it
	/// into the press pose. It then starts FingerUp and the panel pulse together, and FingerUp
	/// restarts this method, so the loop only ends through StopAllCoroutines.
	/// </summary>
	IEnumerator FingerDown (GameObject currentFinger, GameObject currentPanel) {
		float increaser = 0f;

		float minScale = 0.75f;
		float maxScale = 1f;
		float scale = maxScale;

		float currentTime = 0f;
		float figerDownTime = 0.12f;
		float figerUpTime = figerDownTime*2.5f;

		float fingerStaysTimeBeforeDown = 0.5f;
		float fingerStaysTimeBeforeUp = 0.06f;

		float positionDifferenceX;
		float positionDifferenceY;
		float rotationDifferenceZ;

		// The direction is chosen by comparing GameObject names, so the three fingers need
		// distinct names; any finger that matches neither the right nor the left name gets the
		// bottom offsets.
		if (currentFinger.name == rightFinger.name) {
			positionDifferenceX = 100;
			positionDifferenceY = 0;
			rotationDifferenceZ = 20;
		} else if (currentFinger.name == leftFinger.name) {
			positionDifferenceX = -100;
			positionDifferenceY = 0;
			rotationDifferenceZ = -20;
		} else {
			positionDifferenceX = 0;
			positionDifferenceY = -10;
			rotationDifferenceZ = 0;
		}

		Vector3 upLocalPosition = currentFinger.transform.localPosition;
		// The offsets are subtracted: the right finger moves 100 units left in local x, the left
		// finger 100 units right, and the bottom finger 10 units up (y minus -10).
		Vector3 downLocalPosition = new Vector3 (upLocalPosition.x - positionDifferenceX, upLocalPosition.y - positionDifferenceY, 0);

		Quaternion upLocalRotation = currentFinger.transform.localRotation;
		Vector3 temp = upLocalRotation.eulerAngles;
		// Only z survives; any x or y tilt of the finger is dropped in the press pose.
		Quaternion downLocalRotation = Quaternion.Euler(0f, 0f, temp.z + rotationDifferenceZ);

		yield return new WaitForSeconds (fingerStaysTimeBeforeDown);

		// On the last frame increaser can pass 1; Mathf, Vector3 and Quaternion Lerp clamp it, so
		// the finger lands exactly on the press pose.
		while (currentTime < figerDownTime) {
			currentTime += Time.deltaTime;
			increaser = currentTime / figerDownTime;

			scale = Mathf.Lerp (maxScale, minScale, increaser);
			currentFinger.transform.localScale = new Vector3 (scale, scale, scale);

			currentFinger.transform.localPosition = Vector3.Lerp (upLocalPosition, downLocalPosition, increaser);
			currentFinger.transform.localRotation = Quaternion.Lerp (upLocalRotation, downLocalRotation, increaser);

			yield return null;
		}

		// Both start on the same frame, so the panel pulses while the finger rises.
		StartCoroutine (FingerUp (currentFinger, currentPanel, fingerStaysTimeBeforeUp, figerUpTime, minScale, maxScale, upLocalPosition, downLocalPosition, upLocalRotation, downLocalRotation));
		StartCoroutine (PanelDown (currentPanel));
	}

	/// <summary>
	/// Holds for 0.06 s, then over 0.3 s (0.12 × 2.5) returns scale, position and rotation to the
	/// rest pose. FingerDown then recaptures that pose from the restored transform.
	/// </summary>
	IEnumerator FingerUp (GameObject currentFinger, GameObject currentPanel, float fingerStaysTimeBeforeUp, float figerUpTime, float minScale, float maxScale, Vector3 upLocalPosition, Vector3 downLocalPosition, Quaternion upLocalRotation, Quaternion downLocalRotation) {
		float increaser = 0f;

		float scale = minScale;

		float currentTime = 0f;

		yield return new WaitForSeconds (fingerStaysTimeBeforeUp);

		while (currentTime < figerUpTime) {
			currentTime += Time.deltaTime;
			increaser = currentTime / figerUpTime;

			scale = Mathf.Lerp (minScale, maxScale, increaser);
			currentFinger.transform.localScale = new Vector3 (scale, scale, scale);
			
			currentFinger.transform.localPosition = Vector3.Lerp (downLocalPosition, upLocalPosition, increaser);
			currentFinger.transform.localRotation = Quaternion.Lerp (downLocalRotation, upLocalRotation, increaser);

			yield return null;
		}

		StartCoroutine (FingerDown (currentFinger, currentPanel));
	}

	/// <summary>
	/// Over 0.08 s this squashes the panel and raises its alpha from 0 to 0.5. Side panels shrink
	/// to 0.8 wide and 0.94 tall; the bottom panel shrinks to 0.9 wide and 0.6 tall. PanelUp then
	/// reverses both over 0.14 s (0.08 × 1.75).
	/// </summary>
	IEnumerator PanelDown (GameObject currentPanel) {
		float increaser = 0f;

		float minScale = 0.8f;
		float minScaleY = 0.94f;

		if (currentPanel.name == bottomPanel.name) {
			minScale = 0.9f;
			minScaleY = 0.6f;
		} else {
			minScale = 0.8f;
			minScaleY = 0.94f;
		}
		float maxScale = 1f;
		float scale = maxScale;
		float scaleY = maxScale;

		float currentTime = 0f;
		float maxAlpha = 0.5f;
		float minAlpha = 0f;

		// The panel must carry a UI Graphic; its RGB is kept and only alpha is animated.
		Color panelColor = currentPanel.GetComponent<Graphic> ().color;

		float scaleDownTime = 0.08f;
		float scaleUpTime = scaleDownTime*1.75f;

		while (currentTime < scaleDownTime) {
			currentTime += Time.deltaTime;
			increaser = currentTime / scaleDownTime;

			scale = Mathf.Lerp (maxScale, minScale, increaser);
			scaleY = Mathf.Lerp (maxScale, minScaleY, increaser);
			currentPanel.transform.localScale = new Vector3 (scale, scaleY, scale);

			float alpha = Mathf.Lerp (minAlpha, maxAlpha, increaser);
			panelColor.a = alpha;
			currentPanel.GetComponent<Graphic> ().color = panelColor;
			
			yield return null;
		}

		StartCoroutine (PanelUp (currentPanel, scaleUpTime, minScale, maxScale, minScaleY, maxAlpha, minAlpha, panelColor));
	}

	/// <summary>
	/// Ends at scale 1 and alpha 0, so the panel is invisible between presses.
	/// </summary>
	IEnumerator PanelUp (GameObject currentPanel, float scaleUpTime, float minScale, float maxScale, float minScaleY, float maxAlpha, float minAlpha, Color panelColor) {
		float increaser = 0f;

		float scale = minScale;
		float scaleY = minScaleY;

		float currentTime = 0f;

		while (currentTime < scaleUpTime) {
			currentTime += Time.deltaTime;
			increaser = currentTime / scaleUpTime;

			scale = Mathf.Lerp (minScale, maxScale, increaser);
			scaleY = Mathf.Lerp (minScaleY, maxScale, increaser);
			currentPanel.transform.localScale = new Vector3 (scale, scaleY, scale);

			float alpha = Mathf.Lerp (maxAlpha, minAlpha, increaser);
			panelColor.a = alpha;
			currentPanel.GetComponent<Graphic> ().color = panelColor;

			yield return null;
		}
	}

	/// <summary>
	/// With the default of 5, the fifth tap switches to the left stage. The guard lets the counter
	/// reach 6 and then stop growing, so the switch fires only once.
	/// </summary>
	public void TappedRightPanel () {
		if (tapsCounterRight <= tapCountMax) {
			tapsCounterRight++;
			if (tapsCounterRight == tapCountMax) {
				canTapRightPanel = false;
				canTapLeftPanel = true;
				canTapBottomPanel = false;
				StartCoroutine (HideRightPanel ());
			}
		}
	}

	/// <summary>
	/// There is no guard here, so the switch fires only on the tap that equals tapCountMax, which
	/// is still 5. It then lowers the count to 3 for the bottom stage and opens all three zones.
	/// </summary>
	public void TappedLeftPanel () {
		tapsCounterLeft++;
		if (tapsCounterLeft == tapCountMax) {
			tapCountMax = 3;
			canTapRightPanel = true;
			canTapLeftPanel = true;
			canTapBottomPanel = true;
			StartCoroutine (HideLeftPanel ());
		}
	}

	/// <summary>
	/// Ends the tutorial after 3 bottom taps, since TappedLeftPanel already set tapCountMax to 3,
	/// and closes every zone.
	/// </summary>
	public void TappedBottomPanel () {
		tapsCounterBottom++;
		if (tapsCounterBottom == tapCountMax) {
			canTapRightPanel = false;
			canTapLeftPanel = false;
			canTapBottomPanel = false;
			StartCoroutine (HideBottomPanel ());
		}
	}

	/// <summary>
	/// StopAllCoroutines ends the right finger and panel loops. They run on this component rather
	/// than on the hidden objects, so without it they would keep animating alongside the left loop.
	/// </summary>
	IEnumerator HideRightPanel () {
		yield return new WaitForSeconds (waitTimeAndHidePanel);

		rightPanel.SetActive (false);
		rightFinger.SetActive (false);
		leftPanel.SetActive (true);
		leftFinger.SetActive (true);
		bottomPanel.SetActive (false);
		bottomFinger.SetActive (false);

		StopAllCoroutines ();

		StartCoroutine (FingerDown (leftFinger, leftPanel));
	}

	/// <summary>
	/// The while body runs once because of the break; it swaps to the bottom pair.
	/// </summary>
	IEnumerator HideLeftPanel () {
		while (true) {
			yield return new WaitForSeconds (waitTimeAndHidePanel);

			rightPanel.SetActive (false);
			rightFinger.SetActive (false);
			leftPanel.SetActive (false);
			leftFinger.SetActive (false);
			bottomPanel.SetActive (true);
			bottomFinger.SetActive (true);

			StopAllCoroutines ();

			StartCoroutine (FingerDown (bottomFinger, bottomPanel));

			break;
		}
	}

	/// <summary>
	/// Keeps the bottom pair shown but stops its animation. It then stores tips state 0 so the next
	/// Awake skips the tutorial, resets the challenge score, plays the reached sound and schedules
	/// the panel to hide.
	/// </summary>
	IEnumerator HideBottomPanel () {
		while (true) {
			yield return new WaitForSeconds (waitTimeAndHidePanel);

			rightPanel.SetActive (false);
			rightFinger.SetActive (false);
			leftPanel.SetActive (false);
			leftFinger.SetActive (false);
			bottomPanel.SetActive (true);
			bottomFinger.SetActive (true);

			StopAllCoroutines ();

			// With this cleared, FakePlayerMovement.Update calls WaitAndStartGame_ControlTipsWasOn
			// once the player stands on a platform and the game has not started.
			controlTipsMode = false;
			HighScoreCounter.instance.SetControlTipsState (0);

			StartCoroutine (WaitAndHideControlTipsPanel ());
			HighScoreCounter.instance.Set_ChallengeScoreToZero ();
			AudioManager.instance.PlayReachedSound ();
			Debug.Log (Time.time);
			Debug.Log ("ControlTipsManager. tutorial finished.");

			break;
		}
	}

	/// <summary>
	/// Called from FakePlayerMovement.Update. It clears the ad flag, starts the game, and resets
	/// maximum speed and challenge spawn timing and count.
	/// </summary>
	public void WaitAndStartGame_ControlTipsWasOn () {
		GameplayController.instance.adWathced = false;
		GameplayController.instance.StartGame ();
		GameplayController.instance.HideOpenShopButton ();

		SpeedCounter.instance.SetMaximumSpeedAndKoefs ();

		SpeedCounter.instance.SetChallengeObjectSpawnTimeToZero ();
		HighScoreCounter.instance.Set_ChallengeObject_Number_WasSpawned (0);
	}

	/// <summary>
	/// Hides the tips panel after the same short delay, then stops any coroutine still running on
	/// this component.
	/// </summary>
	IEnumerator WaitAndHideControlTipsPanel () {
		yield return new WaitForSeconds (waitTimeAndHidePanel);
		controlTipsPanel.SetActive (false);

		StopAllCoroutines ();
	}
}
