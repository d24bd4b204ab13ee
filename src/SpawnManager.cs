/*
 * Decides what to spawn on each container trigger. When a collider tagged Container enters this
 * object's trigger, it picks a prefab, instantiates it, and moves and parents the copy under that
 * container. In the tutorial it always uses the objects holder. In normal play, and only once the
 * game has started, Mode turns a random 0 or 1 into the objects holder or the _null prefab. Start
 * moves the spawner along z using LocationManager's platform spacing and count, and SpawnObjects
 * and SpawnObstacles read the coin, challenge and iceberg prefab fields through the static
 * instance.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can read the prefab references in their Start; the last
	/// SpawnManager to wake is the one kept.
	/// </summary>
	public static SpawnManager instance;

	/// <summary>
	/// Master switch: while false, OnTriggerEnter ignores every collider.
	/// </summary>
	public bool spawn;
	public bool spawnObstacles;

	/// <summary>
	/// Random pick in normal mode, mapped to a prefab by whichever mode method runs.
	/// </summary>
	int selectedNumber;
	/// <summary>
	/// Written by the mode methods and read right after by OnTriggerEnter, so a mode method must
	/// run before each Instantiate.
	/// </summary>
	GameObject selectedObject;

	[Header("Obstacles EMPTY & Objects EMPTY")]
	public GameObject _OBJECTS_EMPTY;
	public GameObject _null;
	public GameObject _OBSTACLES_EMPTY;
	[Header(".")]
	[Header("Objects")]
	public GameObject object_Coin;
	public GameObject object_SpearToTarget;
	public GameObject object_AxeToTarget;
	public GameObject object_PuckToNet;
	public GameObject object_AmerFootballBallToNet;
	[Header("Obstacles")]
	[Header(".")]
	public GameObject obstacle_IcebergA;
	public GameObject obstacle_IcebergB;

	public Vector3 spawnPosition;

	int[] numbers = new int[9];

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		FillArray ();

		float platformsDistanceZ = LocationManager.instance.platformsDistanceZ;
		int platformsCount = LocationManager.instance.platformsCount;

		// Example: spacing 10 and 5 platforms put the spawner at z = 10 * 5 - 10 = 40, one spacing
		// short of count times spacing.
		transform.position = new Vector3 (transform.position.x, transform.position.y, platformsDistanceZ * platformsCount - platformsDistanceZ);
	}

	void FillArray ()
	{
		// The loop starts at 1, so numbers[0] keeps its default 0 and the array holds 0 to 8.
		for (int i = 1; i < numbers.Length; i++) {
			numbers [i] = i;
		}
	}


	void OnTriggerEnter (Collider container)
	{
		if (spawn) {

			if (ControlTipsManager.instance.controlTipsMode) { //TUTORIAL MODE
				if (container.CompareTag ("Container")) {
					// Only the objects holder is spawned in the tutorial, so the equality check
					// below always passes here.
					selectedObject = _OBJECTS_EMPTY;

					// Created at spawnPosition, then moved onto the container straight away.
					GameObject obj = Instantiate (selectedObject, spawnPosition, Quaternion.identity) as GameObject;

					if (selectedObject == _OBJECTS_EMPTY) {
						obj.transform.position = container.transform.position;
						// As a child, the spawned holder moves with the container and is destroyed
						// along with it.
						obj.transform.parent = container.transform;
						Debug.Log ("SpawnManager. spawned: " + _OBJECTS_EMPTY + " parented to: " + container.name);
					}
				}

			} else { //NORMAL MODE

				if (GameplayController.instance.gameStarted) {

					if (container.CompareTag ("Container")) {

						// Mode maps 0 to the objects holder and 1 to _null, so each comes up about
						// half the time.
						selectedNumber = Random.Range (0, 2); //0~1

						// Game time from SpeedCounter, which only advances while the game runs
						// unpaused.
						float time = SpeedCounter.instance.time;
						float timeFirstStage = 20f;
						float timeSecondStage = 40f;

						if (time < timeFirstStage) {
							Mode ();
						} else if (time > timeFirstStage && time < timeSecondStage) {
							Mode ();
						} else {
							Mode ();
						}


						// Only the three holder prefabs are moved and parented below; any other
						// prefab stays at spawnPosition with no parent and logs a warning.
						GameObject obj = Instantiate (selectedObject, spawnPosition, Quaternion.identity) as GameObject;

						if (selectedObject == _OBJECTS_EMPTY) {
							obj.transform.position = container.transform.position;
							obj.transform.parent = container.transform;
							Debug.Log ("SpawnManager. spawned: " + _OBJECTS_EMPTY + " parented to: " + container.name);

						} else if (selectedObject == _null) {
							obj.transform.position = container.transform.position;
							obj.transform.parent = container.transform;
							Debug.Log ("SpawnManager. spawned: " + _null + " parented to: " + container.name);

						} else if (selectedObject == _OBSTACLES_EMPTY) {
							obj.transform.position = container.transform.position;
							obj.transform.parent = container.transform;
							Debug.Log ("SpawnManager. spawned: " + _OBSTACLES_EMPTY + " parented to: " + container.name);
						} else {
							Debug.Log ("SpawnManager. WARNING! spawned unknown object: " + selectedObject);
						}
					}  
				} 
			} 
		} 
	}


	/// <summary>
	/// Maps 0-1 to the objects holder, 2-6 to _null and any other value to the obstacles holder.
	/// </summary>
	void LightMode ()
	{
		if (selectedNumber == 0 || selectedNumber == 1) {
			selectedObject = _OBJECTS_EMPTY;
		} else if (selectedNumber == 2 || selectedNumber == 3 || selectedNumber == 4 || selectedNumber == 5 || selectedNumber == 6) {
			selectedObject = _null;
		} else {
			selectedObject = _OBSTACLES_EMPTY;
		}
	}

	/// <summary>
	/// Like LightMode, but _null covers only 2-5, so 6 and above go to the obstacles holder.
	/// </summary>
	void MiddleMode ()
	{
		if (selectedNumber == 0 || selectedNumber == 1) {
			selectedObject = _OBJECTS_EMPTY;
		} else if (selectedNumber == 2 || selectedNumber == 3 || selectedNumber == 4 || selectedNumber == 5) {
			selectedObject = _null;
		} else {
			selectedObject = _OBSTACLES_EMPTY;
		}
	}

	/// <summary>
	/// Values 5 and above give the obstacles holder only while spawnObstacles is set; otherwise
	/// they fall back to _null.
	/// </summary>
	void HardMode ()
	{
		if (selectedNumber == 0 || selectedNumber == 1) {
			selectedObject = _OBJECTS_EMPTY;
		} else if (selectedNumber == 2 || selectedNumber == 3 || selectedNumber == 4) {
			selectedObject = _null;
		} else if (spawnObstacles) {
			selectedObject = _OBSTACLES_EMPTY;
		} else {
			selectedObject = _null;
		}
	}

	/// <summary>
	/// Two-way split: 0 gives the objects holder and any other value gives _null.
	/// </summary>
	void Mode ()
	{
		if (selectedNumber == 0) {
			selectedObject = _OBJECTS_EMPTY;
		} else {
			selectedObject = _null;
		}
	}
}
