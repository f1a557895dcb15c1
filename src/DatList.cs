/*
 * Root object of one profile save; the constructor creates all three parts so save code can assign
 * their fields directly.
 */
using UnityEngine;

[System.Serializable]
public class DatList  {

	public DatMain datMain;
	public DatUpgrade datUpgrade;
	public DatAchievement datAchievement;

	public DatList ()
	{
		datMain = new DatMain ();
		datUpgrade = new DatUpgrade ();
		datAchievement = new DatAchievement();
	}
	
}
