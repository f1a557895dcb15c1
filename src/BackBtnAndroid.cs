/*
 * Each frame Escape is down, calls FadeInOut.LoadNextLevel on fader with levelToBack, so holding
 * it repeats the request.
 */
using UnityEngine;

public class BackBtnAndroid : MonoBehaviour
{
    public string levelToBack;
    public GameObject fader;

    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            fader.GetComponent<FadeInOut>().LoadNextLevel(levelToBack);
        }
    }
}
