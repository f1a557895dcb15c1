/*
 * Holds touch and rotation fields; its Start and Update do nothing.
 */
using UnityEngine;

public class TouchToMouse : MonoBehaviour {

	RaycastHit hit;
	public Vector2 touchPosition;
	public Vector2 currentPosition;
	public int rotationPhase;

	void Start ()
	{
	}

	void Update () 
	{
	}
}
