/*
 * Destroys its object once the particle system has finished; the flag stops repeated Destroy
 * calls.
 */
using UnityEngine;

public class ParticleKillSelf : MonoBehaviour {

	private bool isActive=true;
	void Update () 
	{
		if (!GetComponent<ParticleSystem>().IsAlive()&&isActive)
		{
			isActive = false;
			Destroy (gameObject);
		}
	}
}
