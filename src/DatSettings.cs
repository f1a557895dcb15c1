/*
 * Serializable device-wide settings kept in PlayerPrefs, including the profile name list whose
 * first entry is the active profile.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DatSettings {

	public float musicVolume;
	public float sfxVolume;
	public string language;
	public bool vibrate;
	public int bestScore;
	public string bestName;
	public List<string> profiles = new List<string>();
	
}
