/*
 * Removes its object 20 seconds after its first Update; later calls in each frame do not bring
 * that earlier.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		Destroy (gameObject, 20);
	}
}
