/*
 * Sets each Text to Game.control's string for the key at the same index, on Start and whenever
 * ChangeLanguage is called again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnLocalisation : MonoBehaviour
{
    public Text[] textObject;
    public string[] keyString;

    private void Start()
    {
        ChangeLanguage();
    }

    public void ChangeLanguage()
    {
        // Unequal array lengths only log and change no text.
        if (textObject.Length != keyString.Length)
        {
            Debug.Log("GRESKA: nejednak broj dugmadi i stringova");
        } else
        {
            for (int i = 0; i < textObject.Length; i++)
            {
                textObject[i].text = Game.control.GetTextData(keyString[i]);
            }
        }

    }
}
