/*
 * Spawns at most one obstacle when its holder starts, choosing from a list built for the current
 * location read from Shop. Both ocean locations offer the two icebergs. The hockey and football
 * locations add none, and an unknown location only logs, so nothing spawns for them. The chosen
 * prefab becomes a child, the holder itself moves to a random lane 2 units back on z, and the
 * obstacle gets a random 0 or 180 degree turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnObstacles : MonoBehaviour
{
	List<GameObject> listObstacles_Current = new List<GameObject> ();
	[HideInInspector] public string _locationSystemName;

	float[] arrayPositionsX;
	float[] arrayAngles;


	void Awake ()
	{
		// Built in Awake so both arrays exist before Start reads them.
		arrayAngles = new float[] { 0f, 180f };
		arrayPositionsX = new float[] { 2f, -2f };
	}


	void Start ()
	{
		_locationSystemName = Shop.instance.locationSystemName;

		listObstacles_Current.Clear ();

		if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOcean) {

			listObstacles_Current.Add (SpawnManager.instance.obstacle_IcebergA);
			listObstacles_Current.Add (SpawnManager.instance.obstacle_IcebergB);
			
		} else if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOceanDark) {

			listObstacles_Current.Add (SpawnManager.instance.obstacle_IcebergA);
			listObstacles_Current.Add (SpawnManager.instance.obstacle_IcebergB);
			
		} else if (_locationSystemName == HighScoreCounter.instance.LOCATION_iceRinkHockey) {


		} else if (_locationSystemName == HighScoreCounter.instance.LOCATION_americanFootballField) {


		} else {
			Debug.Log ("SpawnObstacles. WARNING! location not found. current lockation: " + _locationSystemName);
		}


		// An empty list means this location has no obstacles, so nothing is created.
		if (listObstacles_Current.Count != 0) {

			GameObject selectedObstacle = listObstacles_Current [Random.Range (0, listObstacles_Current.Count)];

			if (selectedObstacle == SpawnManager.instance.obstacle_IcebergA || selectedObstacle == SpawnManager.instance.obstacle_IcebergA) {
				arrayPositionsX = new float[] { 2f, -2f };
			}

			GameObject obj = Instantiate (selectedObstacle, transform.position, transform.localRotation) as GameObject;
			obj.transform.parent = gameObject.transform;

			//set new positions
			float newPosX = arrayPositionsX [Random.Range (0, arrayPositionsX.Length)];
			// This moves the holder rather than the obstacle, and the child follows it into the
			// lane.
			transform.localPosition = new Vector3 (newPosX, transform.localPosition.y, -2f);

			//set new angles
			float newAngleY = arrayAngles [Random.Range (0, arrayAngles.Length)];
			// The obstacle either faces forward or is reversed, chosen at random.
			obj.transform.localRotation = Quaternion.Euler (0f, newAngleY, 0f);
			
			Debug.Log ("SpawnObstacles. obstacle spawned: " + selectedObstacle);

		} else {
			Debug.Log ("SpawnObstacles. obstacle not spawned. obstacles list: " + listObstacles_Current.Count);
		}
	}
}
