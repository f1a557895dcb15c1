/*
 * Removes its object 0.2 s after start, so the explosion collider exists only briefly.
 */
using UnityEngine;

public class BombSphere : MonoBehaviour {

	void Start() 
	{
		Destroy(gameObject,0.2f);
	}

}
