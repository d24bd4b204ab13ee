/*
 * Rocks the object each frame. Local y bobs by a quarter-unit cosine shifted down by 0.1, and the
 * rotation sways around an 18-degree x tilt, by ±8 on x, ±5 on y and ±10 on z. Local x and z are
 * left unchanged.
 */
using UnityEngine;

public class ShipAnimation : MonoBehaviour 
{

	float speedY = 2.00f;
	float speedRotX = 2.00f;
	float speedRotY = 1.00f;
	float speedRotZ = 2.00f;

	public static float tempPosX; 
	static float tempPosY; 
	public static float tempPosZ; 
	public static float tempRotX;
	public static float tempRotY;
	public static float tempRotZ;

	void Update () 
	{
		tempPosX = transform.localPosition.x;
		tempPosY = Mathf.Cos (speedY * Time.time) / 4;
		tempPosZ = transform.localPosition.z;

		// This keeps y between -0.35 and 0.15.
		transform.localPosition = new Vector3  (tempPosX, tempPosY - 0.1f, tempPosZ);
		
		// The x tilt swings between 10 and 26 degrees.
		tempRotX = Mathf.Sin (speedRotX * Time.time) * 8 + 18;
		tempRotY = Mathf.Cos (speedRotY * Time.time) * 5;
		tempRotZ = Mathf.Sin (speedRotZ * Time.time) * 10;

		Quaternion target = Quaternion.Euler (tempRotX, tempRotY , tempRotZ);

		transform.localRotation = target;
	}	
}
