/*
 * Survives scene loads, shows one background child with a matching sprite loaded from Resources,
 * and starts or stops the alarm animation.
 */
using UnityEngine;

public class BackgroundCtrl : MonoBehaviour
{
    public GameObject[] background;
    public Animation alarm;
    public SpriteRenderer alarmSprite;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ChangeBackground(int num)
    {
        foreach (GameObject obj in background)
        {
            obj.SetActive(false);
        }
        // -1 leaves every background hidden and the sprite unchanged.
        if (num == -1) return;
        background[num].SetActive(true);

        // Index 9 activates background[9] but loads the Level_8 sprite.
        if (num == 9) num = 8;
        string path = "Background/Level_" + num.ToString();

        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(path);
    }

    public void SetAlarm(bool on)
    {
        if (on)
        {
            alarm.Play();
        }
        else
        {
            alarm.Stop();
        }
    }
}
