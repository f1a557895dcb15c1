/*
 * A collectible star. Tapping it adds 100 points through ScoreControll, or counts a drop in the
 * tutorial, then bursts and removes itself. It is removed unclaimed below y = -5.
 */
using UnityEngine;

public class StarControll : MonoBehaviour {
	//------------variables--------
	public ParticleSystem burst;
	public GameObject starText;

	//---------methods------------

	void Start ()
	{
		// The hint shows only for the first three stars of a level, and only up to level 7,
		// because the counter is raised after this check.
		if (Arcade.arcade.levelStar > 2 || Game.control.level > 7)
		{
			starText.SetActive(false);
		}
		Arcade.arcade.levelStar ++;
	}
	
	void Update () {
		if (gameObject.transform.position.y < - 5)
			Destroy(this.gameObject);
	}

	void OnMouseDown()
	{
		if (Application.loadedLevelName == "Tutorial")
		{
			TutorialArcade.arcade.PlaySfx("sfxStar");
			TutorialArcade.arcade.dropCount ++;
		}
		else
		{
			GameObject.Find("Score").GetComponent<ScoreControll>().AddScore(100);
			Arcade.arcade.PlaySfx("sfxStar");
		}
		Instantiate (burst, gameObject.transform.position, Quaternion.identity);
		Destroy (this.gameObject);
	}
}
