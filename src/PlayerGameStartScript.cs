/*
 * Plays the idle start animation on a child Animator. Each frame it computes sine and cosine sway
 * values into static fields, while the local rotation is held at 180 degrees around y.
 */
using UnityEngine;

public class PlayerGameStartScript : MonoBehaviour {

	private Animator animPlayer;
	float speedRotX = 2.00f;
	float speedRotY = 2.00f;
	float speedRotZ = 2.00f;

	public static float tempRotX;
	public static float tempRotY;
	public static float tempRotZ;

	void Start ()
	{
		animPlayer = GetComponentInChildren<Animator> ();
		animPlayer.PlayInFixedTime ("VikingIdleStart");
	}	
	void Update () 
	{
		// The values swing within ±8, ±15 and ±10, each at 2 radians per second of game time.
		tempRotX = Mathf.Sin (speedRotX * Time.time) * 8;
		tempRotY = Mathf.Cos (speedRotY * Time.time) * 15;
		tempRotZ = Mathf.Sin (speedRotZ * Time.time) * 10;

		Quaternion target = Quaternion.Euler (0, 180, 0);

		transform.localRotation = target;
	}	
}
