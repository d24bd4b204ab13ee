/*
 * Keeps this object following the fake player along x and checks whether the player and the fake
 * player have both left the band of z between 1 and 35. In control-tips mode, leaving the band
 * only shakes the camera, plays a sound and sets a flag. The next contact with a left or right
 * platform then reparents both player objects onto it and resets FakePlayerMovement's transition.
 * Outside that mode, leaving the band counts as a death through PlayerScore, and the fake player
 * is pushed 4 units back toward the middle.
 */
using UnityEngine;

public class PlayerBackRemoverScript : MonoBehaviour
{
	public static PlayerBackRemoverScript instance;
	public Transform player;
	public Transform fakePlayer;
	private bool parentPlayerBack;
	private bool playerCanBeShifted;
	private float topDiedBoarder;
	private float bottomDiedBoarder;

	private void Start ()
	{
		instance = this;

		parentPlayerBack = false;
		playerCanBeShifted = true;

		// These are the edges of the allowed band in z: a position with z above 35 or below 1
		// counts as off screen.
		topDiedBoarder = 35.00f;
		bottomDiedBoarder = 1.00f;
	}
	private void Update ()
	{
		
		// While parentPlayerBack is set, following and border checks pause until OnTriggerStay has
		// put the player back on a platform.
		if (!GameManager.instance.isDead && !parentPlayerBack)
		{
			// set current posistion
			transform.position = new Vector3 (fakePlayer.position.x, transform.position.y, transform.position.z);
			// Both the player and the fake player must be outside the band before anything
			// happens.
			if (player.position.z > topDiedBoarder || player.position.z < bottomDiedBoarder)
			{
				if (fakePlayer.position.z > topDiedBoarder || fakePlayer.position.z < bottomDiedBoarder)
				{
					// play when player died by screen
					if (ControlTipsManager.instance.controlTipsMode)
					{
						parentPlayerBack = true;
						CameraMovement.instance.CameraShake ();
						AudioManager.instance.PlayNoWaySound ();
					}
					else
					{
						PlayerScore.instance.PlayerDiedFromScreenBorder ();
						PlayerAnimation.instance.PlayAnimationIdle ();
						// set fakePlayer position to normal lane
						if (fakePlayer.position.z < 10)
						{
							fakePlayer.position = new Vector3 (fakePlayer.position.x, fakePlayer.position.y, fakePlayer.position.z + 4.00f);
						}
						else
						{
							fakePlayer.position = new Vector3 (fakePlayer.position.x, fakePlayer.position.y, fakePlayer.position.z - 4.00f);
						}
							
					}
				}
			}
		}

		
	}
	// back trigger
	void OnTriggerStay (Collider collider)
	{
		if (collider.tag == "RightPlatform" || collider.tag == "LeftPlatform")
		{
			if (parentPlayerBack)
			{
				// parent to platform
				parentPlayerBack = false;
				fakePlayer.parent = collider.transform;
				// The parent setter keeps the player's world position, while the fake player is
				// snapped onto the platform's origin.
				fakePlayer.localPosition = Vector3.zero;
				player.parent = collider.transform;
				// set fake player movement action to 0
				FakePlayerMovement.currentPosition = player.position;
				// This reset makes FakePlayerMovement start its next transition from the player's
				// present position.
				FakePlayerMovement.currentTransitionTime = 0;

			}
		}
	}
	public void DestroyPlayer ()
	{
		// destroy
		Destroy (player.gameObject);
		Destroy (fakePlayer.gameObject);
		Destroy (this.gameObject);
	}

}
