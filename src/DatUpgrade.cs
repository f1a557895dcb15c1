/*
 * Serializable item counts and unlock flags per profile, copied to and from the matching add
 * fields on Game.
 */
using UnityEngine;

[System.Serializable]
public class DatUpgrade  {

	public int coins;
	public int gloves;
	public bool barbedWire;
	public bool metalGun;
	public bool tripleCoin;
	public bool unlimitedGloves;
	public int bomb;
	public int energy;
	public int shield;
	public int hot;
	public int hamer;
	public int net;

}
