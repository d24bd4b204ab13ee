/*
 * Trigger volumes destroy objects tagged as obstacles, coins or fish when they pass, and hand the
 * player to PlayerBackRemoverScript when it enters. Start places the top remover half a platform
 * gap beyond the last platform row and the bottom remover at z -2, using LocationManager's layout
 * values.
 */
using UnityEngine;

public class DeleteObstaclesCoins : MonoBehaviour {

	public GameObject deleteTop;
	public GameObject deleteBottom;

	void Start () {
		float distanceZ = LocationManager.instance.platformsDistanceZ;
		float deletePlatformX = LocationManager.instance.shiftDistanceX;
		int platformsCount = LocationManager.instance.platformsCount;

		// For example, a gap of 10 with 5 platforms gives z = 50 + 5 = 55.
		deleteTop.transform.position = new Vector3 (deletePlatformX, deleteTop.transform.position.y, distanceZ*platformsCount + distanceZ/2f);
		deleteBottom.transform.position = new Vector3 (deleteBottom.transform.position.x, deleteBottom.transform.position.y, -2);
	}

	void OnTriggerEnter (Collider delete) {
		if (delete.CompareTag ("Delete") || delete.CompareTag ("CoinEmpty") || delete.CompareTag ("ObstacleEmpty") || delete.CompareTag ("OtherIceFish")) {
			Destroy (delete.gameObject);
		}
		if (delete.CompareTag ("Player")) {
			PlayerBackRemoverScript.instance.DestroyPlayer ();

			Debug.Log ("DeleteManager. deleted object: " + delete.name);
		}
	}
}
