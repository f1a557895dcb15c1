/*
 * Fills an achievement panel once at startup from counters held on Game.control. Each of twelve
 * slots compares one counter against its achieveTarget entry (slot 0 uses the sum of six bonus
 * counters). Below target the slot shows a whole-number percentage. Otherwise it hides the
 * percentage and shows the star.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveControl : MonoBehaviour {

	/// <summary>
	/// Threshold for each slot. Index i pairs with achievePercent[i] and achieveStar[i], and Start
	/// reads indices 0 to 11, so all three arrays need at least twelve entries.
	/// </summary>
	public int[] achieveTarget;
	/// <summary>
	/// Progress labels, written only while the counter is under its target.
	/// </summary>
	public Text[] achievePercent;
	/// <summary>
	/// Start only activates stars and never hides them, so a star left active in the scene stays
	/// visible.
	/// </summary>
	public Image[] achieveStar;

	// Use this for initialization
	void Start () {
		//Achievement
		//Achievement. Junk pile
		int bonusCount = Game.control.addBomb+Game.control.addEnergy+Game.control.addHamer
			+Game.control.addHot+Game.control.addNet+Game.control.addShield;
		// Integer math rounds down: 7 bonuses against a target of 20 gives 700/20 = 35%. This
		// branch runs only below target, so it never shows 100%.
		if(bonusCount < achieveTarget[0])this.achievePercent[0].text = (100*bonusCount/achieveTarget[0])+"%";
		else{
			// Reaching or passing the target swaps the label for the star.
			this.achievePercent[0].gameObject.SetActive(false);
			this.achieveStar[0].gameObject.SetActive(true);
		}

		//Achievement. Combo delight
		if(Game.control.comboGod < achieveTarget[1])this.achievePercent[1].text = (100*Game.control.comboGod/achieveTarget[1])+"%";
		else{
			this.achievePercent[1].gameObject.SetActive(false);
			this.achieveStar[1].gameObject.SetActive(true);
		}

		//Achievement. Addicted
		if(Game.control.addicted < achieveTarget[2])this.achievePercent[2].text = (100*Game.control.addicted/achieveTarget[2])+"%";
		else{
			this.achievePercent[2].gameObject.SetActive(false);
			this.achieveStar[2].gameObject.SetActive(true);
		}

		//Achievement. Score
		if(Game.control.highScore < achieveTarget[3])this.achievePercent[3].text = (100*Game.control.highScore/achieveTarget[3])+"%";
		else{
			this.achievePercent[3].gameObject.SetActive(false);
			this.achieveStar[3].gameObject.SetActive(true);
		}

		//Achievement. S.G.H. master
		if(Game.control.sghMaster < achieveTarget[4])this.achievePercent[4].text = (100*Game.control.sghMaster/achieveTarget[4])+"%";
		else{
			this.achievePercent[4].gameObject.SetActive(false);
			this.achieveStar[4].gameObject.SetActive(true);
		}

		//Achievement. S.G.H. champion
		if(Game.control.sghMaster < achieveTarget[5])this.achievePercent[5].text = (100*Game.control.sghMaster/achieveTarget[5])+"%";
		else{
			this.achievePercent[5].gameObject.SetActive(false);
			this.achieveStar[5].gameObject.SetActive(true);
		}

		//Achievement. Sharp eye
		if(Game.control.perfectPerson < achieveTarget[6])this.achievePercent[6].text = (100*Game.control.perfectPerson/achieveTarget[6])+"%";
		else{
			this.achievePercent[6].gameObject.SetActive(false);
			this.achieveStar[6].gameObject.SetActive(true);
		}

		//Achievement. Cleanup
		if(Game.control.theCleaner < achieveTarget[7])this.achievePercent[7].text = (100*Game.control.theCleaner/achieveTarget[7])+"%";
		else{
			this.achievePercent[7].gameObject.SetActive(false);
			this.achieveStar[7].gameObject.SetActive(true);
		}

		//Achievement. Monster type 1
		if(Game.control.rotoBoss1st < achieveTarget[8])this.achievePercent[8].text = (100*Game.control.rotoBoss1st/achieveTarget[8])+"%";
		else{
			this.achievePercent[8].gameObject.SetActive(false);
			this.achieveStar[8].gameObject.SetActive(true);
		}

		//Achievement. Monster type 2
		if(Game.control.rotoBoss2nd < achieveTarget[9])this.achievePercent[9].text = (100*Game.control.rotoBoss2nd/achieveTarget[9])+"%";
		else{
			this.achievePercent[9].gameObject.SetActive(false);
			this.achieveStar[9].gameObject.SetActive(true);
		}

		//Achievement. Monster type 3
		if(Game.control.rotoBoss3rd < achieveTarget[10])this.achievePercent[10].text = (100*Game.control.rotoBoss3rd/achieveTarget[10])+"%";
		else{
			this.achievePercent[10].gameObject.SetActive(false);
			this.achieveStar[10].gameObject.SetActive(true);
		}

		//Achievement. Monster type 4
		if(Game.control.rotoBoss4th < achieveTarget[11])this.achievePercent[11].text = (100*Game.control.rotoBoss4th/achieveTarget[11])+"%";
		else{
			// Same swap as every slot above: at or above target the label is hidden and the star
			// shown.
			this.achievePercent[11].gameObject.SetActive(false);
			this.achieveStar[11].gameObject.SetActive(true);
		}
	}
}
