/*
 * Spins this object around the world Y axis through the origin, scaled by frame time.
 */
using UnityEngine;

public class Orbit : MonoBehaviour {

	public float degreesPerSecond = 10f;

	void Update () {
		transform.RotateAround (Vector3.zero, Vector3.up, degreesPerSecond * Time.deltaTime);
	}
}
