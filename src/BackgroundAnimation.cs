/*
 * Sets a named animation clip's playback time to a fixed offset at start.
 */
using UnityEngine;

public class BackgroundAnimation : MonoBehaviour {
    public Animation clip;
    public string anime;
    public int time;

    private void Start()
    {
        clip[anime].time = time;
    }
    
}
