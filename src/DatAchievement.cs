/*
 * Serializable achievement counters stored per profile; dateTime records the last load day, which
 * drives the daily addicted streak.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DatAchievement  {

	public DateTime dateTime;
	public int comboGod;
	public int addicted;
	public bool milioner;
	public int sghMaster;
	public bool currentPerson;
	public int perfectPerson;
	public int theCleaner;
	public int currentRow;
	public int rotoBoss1st;
	public int rotoBoss2nd;
	public int rotoBoss3rd;
	public int rotoBoss4th;

}
