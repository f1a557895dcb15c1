/*
 * Serializable progress record for a profile, filled by Game.SaveGame and read back by
 * Game.LoadMainData.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DatMain  {

	public int level;
	public int status;
	public int totalScore;
	public int levelScore;
	public int highScore;
	public float progress;
	public float energy;
	public bool spider;
	public float spiderTime;
	public bool endlessMode;
	public int arcadeCoins;
	public bool wrongTurn;
	public int bombExplode;
	public int checkPointScore;
	/// <summary>
	/// Spelled checPointLevel here; Game maps it to and from its checkPointLevel field.
	/// </summary>
	public int checPointLevel;
	
}
