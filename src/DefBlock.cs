/*
 * Serializable block description: position, type, power and four tile values.
 */
using UnityEngine;

[System.Serializable]
public class DefBlock {

	public float xPos;
	public float yPos;
	public int type;
	public float power;
	public int [] tile = new int [4];
}
