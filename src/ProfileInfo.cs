using UnityEngine;
using UnityEngine.UI;

public class ProfileInfo : MonoBehaviour {

	/// <summary>
	/// Both texts are set only from the Inspector; this class never reads or writes them.
	/// </summary>
	public Text control;
	public Text findObject;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
