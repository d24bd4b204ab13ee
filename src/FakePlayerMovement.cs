/*
 * Moves an invisible marker between left and right platforms when a tap button or ControlsFromMac
 * flag fires, and makes the visible player follow it. A jump sets the target side and turn,
 * restarts the move, turn and delay timers, and records the start position. OnTriggerStay then
 * snaps the marker onto the matching platform and parents both objects to it. Each frame Update
 * lerps the player toward the marker over 0.28 s and turns it toward targetAngle. Taps are
 * reported to ControlTipsManager during the tutorial, and the game is started from here once the
 * tutorial is off.
 */
using UnityEngine;

public class FakePlayerMovement : MonoBehaviour {

	public static FakePlayerMovement instance;

	public SwipeTapButton touch;

	public Transform player;
	public Transform colliderOnStart;
	float delayTime;
	[HideInInspector]
	public float delayTimeOnStart;
	float currentDelayTime;
	float transitionTime;
	/// <summary>
	/// Static, like currentPosition, so every instance shares it.
	/// </summary>
	public static float currentTransitionTime;
	float transitionIncreaser;
	[HideInInspector]
	public float currentActionTime;
	float actionTime;
	[HideInInspector]
	public float rotationTime;
	[HideInInspector]
	public float currentRotationTime;
	[HideInInspector]
	public float rotationIncreaser;
	/// <summary>
	/// Marker position at the moment of the last jump, where the player's move starts.
	/// </summary>
	public static Vector3 currentPosition;

	Quaternion turnZero = Quaternion.Euler (0f, 0f, 0f);
	Quaternion turnRight = Quaternion.Euler (0f, 90f, 0f);
	Quaternion turnLeft = Quaternion.Euler (0f, -90f, 0f);

	bool isRightPressed;
	bool isLeftPressed;
	bool canJumpPlatform;
	bool canCalculateRotation;

	[HideInInspector]
	public bool itIsDelayNow;
	[HideInInspector]
	public bool itIsActionNow;

	[HideInInspector]
	public bool playerDiedFromScreen;

	public bool onLeftPlatform;
	public bool onRightPlatform;

	[HideInInspector]
	public Quaternion targetAngle;

	void Start () {
		MakeInstance ();

		targetAngle = turnZero;
		currentPosition = transform.position;

		onLeftPlatform = false;
		onRightPlatform = false;
		canJumpPlatform = false;

		canCalculateRotation = false;

		playerDiedFromScreen = false;

		// In seconds: the move takes 0.28, the turn 0.5, and a new jump is refused for 0.14 after
		// the last one.
		transitionTime = 0.28f;
		rotationTime = 0.5f;
		delayTime = 0.14f;
		delayTimeOnStart = delayTime;
		actionTime = 0.5f;
		currentActionTime = actionTime;

		itIsDelayNow = false;
		itIsActionNow = false;
	}

	/// <summary>
	/// Blocks jumps for 0.5 s from now; Update counts it down.
	/// </summary>
	public void SetItIsAction () {
		currentActionTime = actionTime;
		itIsActionNow = true;
	}

	/// <summary>
	/// Puts both the marker and the player at the platform's origin as its children.
	/// </summary>
	public void ParentFakePlayerAndPlayerBack (GameObject currentPlatform) {
		transform.parent = currentPlatform.transform;
		transform.localPosition = Vector3.zero;
		player.parent = currentPlatform.transform;
		player.localPosition = Vector3.zero;
	}

	// singleton
	void MakeInstance () {
		if (instance == null) {
			instance = this;
		}
	}

	void Update () {
		if (itIsActionNow) {
			currentActionTime -= Time.deltaTime;

			if (currentActionTime <= 0) {
				itIsActionNow = false;
			}
		}

		// A jump sets this to zero, so itIsDelayNow clears 0.14 s later.
		currentDelayTime += Time.deltaTime;
		if (currentDelayTime >= delayTime) {
			if (itIsDelayNow) {
				itIsDelayNow = false;
			}
		}

		// Clamped so transitionIncreaser stops at 1; for example, 0.14 s after a jump it is 0.5,
		// halfway through the move.
		currentTransitionTime += Time.deltaTime;
		if (currentTransitionTime >= transitionTime) {
			currentTransitionTime = transitionTime;
		}

		transitionIncreaser = currentTransitionTime / transitionTime;

		currentRotationTime += Time.deltaTime;
		if (currentRotationTime >= rotationTime) {
			currentRotationTime = rotationTime;
		}

		rotationIncreaser = currentRotationTime / rotationTime;

		// Each frame lerps from the current rotation with a growing factor, so the turn eases in
		// and reaches targetAngle exactly once 0.5 s have passed.
		if (canCalculateRotation) {
			if (!GameManager.instance.isDead) {
				player.localRotation = Quaternion.Lerp (player.localRotation, targetAngle, rotationIncreaser);
			} else {
				player.localRotation = turnZero;
			}
		}

		if (!GameManager.instance.isDead) {
			if (onLeftPlatform || onRightPlatform) {
				// The first frame the player is on a platform, with the game not started and the
				// tutorial off, starts the game and plays the jump animation.
				if (!GameplayController.instance.gameStarted && !ControlTipsManager.instance.controlTipsMode) {
					Debug.Log ("FakePlayerMovement. starting game.");
					ControlTipsManager.instance.WaitAndStartGame_ControlTipsWasOn ();

					PlayerAnimation.instance.PlayerGoesStraight_PlayAnimationJump ();
				}

				// Moves from the position recorded at the tap toward the marker, which
				// OnTriggerStay may have moved onto the new platform since then.
				player.position = Vector3.Lerp (currentPosition, transform.position, transitionIncreaser);
			}
		}

		if (playerDiedFromScreen && GameManager.instance.isDead) {
			player.position = transform.position;
		}

		if (!GameManager.instance.isDead) {
			// A press during the delay or action window is dropped rather than queued, because the
			// tap-button flag is still cleared below.
			if (SwipeTapButton.instance.tapRightButton || ControlsFromMac.instance.canJumpRight) {
				if (!itIsDelayNow && !itIsActionNow) {
					// play footstep sound
					AudioManager.instance.PlayFootstepSound ();

					currentTransitionTime = 0;
					currentRotationTime = 0;
					currentDelayTime = 0;
					rotationIncreaser = 0;
					// Must run before the side flags change, because the turn depends on the side
					// being left.
					TurnPlayerRightOrZero ();
					onRightPlatform = true;
					onLeftPlatform = false;
					itIsDelayNow = true;
					isLeftPressed = false;
					isRightPressed = true;
					// Read before OnTriggerStay moves the marker, so it is the old platform
					// position.
					currentPosition = transform.position;

					if (ControlTipsManager.instance.controlTipsMode) {
						ControlTipsManager.instance.TappedRightPanel ();
					}
				}

				SwipeTapButton.instance.tapRightButton = false;
			}

			if (SwipeTapButton.instance.tapLeftButton || ControlsFromMac.instance.canJumpLeft) {
				if (!itIsDelayNow && !itIsActionNow) {
					// play footstep sound
					AudioManager.instance.PlayFootstepSound ();

					currentTransitionTime = 0;
					currentRotationTime = 0;
					currentDelayTime = 0;
					rotationIncreaser = 0;
					TurnPlayerLeftOrZero ();
					onRightPlatform = false;
					onLeftPlatform = true;
					itIsDelayNow = true;
					isLeftPressed = true;
					isRightPressed = false;
					currentPosition = transform.position;

					if (ControlTipsManager.instance.controlTipsMode) {
						ControlTipsManager.instance.TappedLeftPanel ();
					}
				}

				SwipeTapButton.instance.tapLeftButton = false;
			}
		}

		SetColliderPosition ();
	}

	/// <summary>
	/// Coming from the right platform, a left tap faces -90°; tapping left again from the left
	/// platform faces forward. On the first tap neither side is set, so targetAngle stays
	/// unchanged.
	/// </summary>
	void TurnPlayerLeftOrZero () {
		if (onRightPlatform) {
			targetAngle = turnLeft;
		} else if (onLeftPlatform) {
			targetAngle = turnZero;
		}

		PlayerAnimation.instance.PlayerGoesStraight_PlayAnimationJump ();
	}

	void TurnPlayerRightOrZero () {
		if (onLeftPlatform) {
			targetAngle = turnRight;
		} else if (onRightPlatform) {
			targetAngle = turnZero;
		}

		PlayerAnimation.instance.PlayerGoesStraight_PlayAnimationJump ();
	}

	/// <summary>
	/// Acts only for the side just pressed. Clearing the pressed flag makes the snap happen once
	/// per jump, and the first snap turns on rotation in Update.
	/// </summary>
	void OnTriggerStay (Collider platform) {
		if (!GameManager.instance.isDead) {
			if (isRightPressed && platform.CompareTag ("RightPlatform") && onRightPlatform) {
				transform.position = platform.transform.position;
				transform.parent = platform.transform;
				player.parent = platform.transform;

				isRightPressed = false;
				canCalculateRotation = true;
			}
			if (isLeftPressed && platform.CompareTag ("LeftPlatform") && onLeftPlatform) {
				transform.position = platform.transform.position;
				transform.parent = platform.transform;
				player.parent = platform.transform;

				isLeftPressed = false;
				canCalculateRotation = true;
			}
		}
	}

	/// <summary>
	/// Once the player has taken a side, moves the start collider to local z 4.
	/// </summary>
	public void SetColliderPosition () {
		if (onRightPlatform || onLeftPlatform) {
			colliderOnStart.localPosition = new Vector3 (0, 0, 4);
		}
	}

	public void HideTouch () {
		touch.gameObject.SetActive (false);
	}

	public void ShowTouch () {
		touch.gameObject.SetActive (true);
	}
}
