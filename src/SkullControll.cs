/*
 * A hazard skull that costs 10 energy through the "Energy" object's EnergyBar as soon as the
 * pointer passes over it, with no tap needed, then removes itself. It is removed unclaimed below y
 * = -5.
 */
using UnityEngine;

public class SkullControll : MonoBehaviour {
	//------------variables--------
	public ParticleSystem burst;

	//---------methods------------

	void Update () {
		if (gameObject.transform.position.y < - 5)
			Destroy(this.gameObject);
	}

	void OnMouseOver()
	{
		Arcade.arcade.PlaySfx("sfxSkull");
		GameObject.Find("Energy").GetComponent<EnergyBar>().DecEnergy(10);
		Destroy (this.gameObject);
	}
}
