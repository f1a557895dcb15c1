/*
 * Starts the Satellite clip one hundred seconds in, so it does not begin at its first frame.
 */
using UnityEngine;

public class SatelliteAnimation : MonoBehaviour 
{
    public Animation clip;

	void Start () 
    {
        clip["Satellite"].time = 100;
	}
	

	void Update () 
    {
	}
}
