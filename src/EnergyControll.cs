/*
 * A collectible energy drop. Tapping it refills arcade energy, or counts a drop in the tutorial,
 * then bursts and removes itself. Below y = -5 it is removed unclaimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyControll : MonoBehaviour {
	//------------variables--------
	public ParticleSystem burst;

	//---------methods------------

	void Update () {
		if (gameObject.transform.position.y < - 5)
			Destroy(this.gameObject);
	}

	void OnMouseDown()
	{
		if (Application.loadedLevelName == "Tutorial")
		{
			TutorialArcade.arcade.PlaySfx("sfxEnergy");
			TutorialArcade.arcade.dropCount ++;
		}
		else
		{
			// Each point of the energy upgrade adds 3; for example, addEnergy 4 adds 12.
			Arcade.arcade.energy.value += Game.control.addEnergy * 3;
			Arcade.arcade.PlaySfx ("sfxEnergy");
			// Above 60, the low-energy flag is cleared so EnergyBar can warn again.
			if (Arcade.arcade.energy.value > 60)
			{
				Arcade.arcade.infoTabWatch = false;
			}
		}

		Instantiate (burst, gameObject.transform.position, Quaternion.identity);
		Destroy (this.gameObject);
	}
}
