/*
 * On start, reparents each listed object under this one, keeping its local transform values.
 */
using UnityEngine;

public class SetParentText : MonoBehaviour {

	public GameObject[] textBox;

	void Start()
	{
		foreach (GameObject item in textBox) 
		{
			item.transform.SetParent(transform, false);
		}
	}
}
