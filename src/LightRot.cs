using UnityEngine;

public class LightRot : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// X and Y tilt trace a circle of radius 10 degrees, one lap per 2π seconds.
		GetComponent<Light>().transform.localRotation = Quaternion.Euler (new Vector3 (Mathf.Cos (Time.time) * 10f, Mathf.Sin (Time.time) * 10f, 0));
	}
}
