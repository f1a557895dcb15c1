/*
 * Runs the shop screen: six armor items are each upgraded through five levels paid for in coins,
 * and other items are bought outright with coins. Start copies the saved levels from Game.control
 * into a local array and draws the prices and level markers. Each upgrade or purchase changes the
 * coins on Game.control, writes the levels back, refreshes the buttons and saves the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainShop : MonoBehaviour {

	public AudioSource tapBtn;
	public AudioSource tapPlus;
	public AudioSource tapInfo;
	public Button[] shopBtn;
	public Button[] buyBtn;
	public Button[] infoBtn;
	public Text[] priceTxt;
	public GameObject[] upLvl;
	public GameObject infoPopUp;
	public Text infoText;

	/// <summary>
	/// Prices are laid out as six items of five levels each and read at item*5+level; for example,
	/// item 2 at level 3 costs price[13] = 8000.
	/// </summary>
	int[] price = new int[]
	{
		1500, 3500, 5000, 8000, 12000, 
		1500, 3500, 5000, 8000, 12000, 
		1500, 3500, 5000, 8000, 12000,
		1500, 3500, 5000, 8000, 12000,
		1500, 3500, 5000, 8000, 12000,
		1500, 3500, 5000, 8000, 12000,
	};
	/// <summary>
	/// Current level of each armor item, from 0 to 5, where 5 means fully upgraded; the order
	/// matches the Game.control fields copied in Start.
	/// </summary>
	int[] upgrade = new int[6];

	int pendingUpgrade;

	void Start ()
	{
		upgrade [0] = Game.control.addBomb;
		upgrade [1] = Game.control.addEnergy;
		upgrade [2] = Game.control.addShield;
		upgrade [3] = Game.control.addHot;
		upgrade [4] = Game.control.addHamer;
		upgrade [5] = Game.control.addNet;

		for(int i = 0; i < upgrade.Length; i++)
		{
			//UPDATE INFO SECTION OF STORE
			if (upgrade[i] == 5)
			{
				buyBtn[i].interactable = false;
				infoBtn[i].interactable = false;
				priceTxt[i].text = string.Empty;
			}
			else
			{
				priceTxt[i].text =Game.control.GetTextData("cost");
				// Right-aligns the price to six characters, so 1500 appears after two spaces.
				priceTxt[i].text += string.Format("{0,6}", price[i * 5 + upgrade[i]]);
			}
			//UPDATE FIRST PART OF STORE
			for(int j = 0; j < 5; j++)
			{
				// Lights one marker per bought level, so level 3 shows markers j = 0, 1 and 2.
				if(upgrade[i] > j)
				{
					upLvl[i * 5 + j].SetActive(true);
				}
			}
		}
		ShopBtnUpdate ();
	}
	//GET INFO FOR EVERY ARMOR ITEM
	public void GetInfo(string good)
	{
		tapInfo.Play ();
		int index = 0;
		// Any name not listed, including the first item's, keeps index 0; the text key joins the
		// name and the level, such as shield2.
		switch(good)
		{
		case "energy": index = 1;break;
		case "shield": index = 2;break;
		case "hot": index = 3;break;
		case "hamer": index = 4;break;
		case "net": index = 5;break;
		}
		string tempString = good + upgrade[index].ToString();
		infoPopUp.SetActive (true);
		infoText.text = Game.control.GetTextData (tempString);
	}
	//ADD UPGRADE FOR ARMOR ITEM
	public void PreUpgrade(int nGood)
	{
		pendingUpgrade = nGood;
		// The chosen item waits in pendingUpgrade for 0.1 seconds; a second call before then makes
		// both delayed calls use the newer index.
		Invoke ("UpgradeItem", 0.1f);
	}

	public void UpgradeItem()
	{
		int good = this.pendingUpgrade;
		tapPlus.Play ();
		// The level check runs first so a maxed item never reads price at item*5+5, which for the
		// last item would be index 30, past the end of the array.
		if(upgrade[good] < 5 && price[good * 5 + upgrade [good]] <= Game.control.addCoins)
		{
			Game.control.addCoins -= price[good * 5 + upgrade [good]];
			// The marker is lit at the old level before the increment, so it matches the level
			// just bought.
			upLvl [good * 5 + upgrade [good]].SetActive (true);
			upgrade [good]++;
			if (upgrade [good] == 5)
			{
				buyBtn[good].interactable = false;
				infoBtn[good].interactable = false;
				priceTxt[good].text = string.Empty;
			}
			else
			{
				buyBtn[good].interactable = true;
				infoBtn[good].interactable = true;
				priceTxt[good].text = Game.control.GetTextData("cost");
				priceTxt[good].text += string.Format("{0,6}", price[good * 5 + upgrade [good]]);
			}
		}
		else
		{
			infoPopUp.SetActive (true);
			infoText.text = Game.control.GetTextData("notenoughmoney");
		}

		// Levels are written back and saved even when the purchase failed.
		Game.control.addBomb = upgrade [0];	
		Game.control.addEnergy = upgrade [1];	
		Game.control.addShield = upgrade [2];	
		Game.control.addHot = upgrade [3];	
		Game.control.addHamer = upgrade [4];	
		Game.control.addNet = upgrade [5];

		int globalUpgrade = 0;
		for(int i = 0; i < upgrade.Length; i++)
		{
			globalUpgrade += upgrade[i];
		}
		// A total of 30 means all six items are at level 5.
		if(globalUpgrade == 30)
		{
			Game.control.AchievementPlay ();
		}
		Game.control.SaveGame ();
	}
	//TAP SOUND FOR MONEY ITEM
	public void BuyItem(string item)
	{
		tapBtn.Play ();
	}
	// CONFIRM BUY FOR MONEY ICON GLOVESS
	public void ConfirmBuyItem(string item)
	{
	}
	//ADD GOOS FOR COINS
	public void BuyForCoins(string item)
	{
		tapBtn.Play ();
		// An unknown item changes nothing, but the buttons are still refreshed and the game is
		// saved.
		switch(item)
		{
		case "gloves_unlimited":
			if(Game.control.addCoins >= 10000)
			{
				Game.control.addGloves += 7;
				Game.control.addCoins -= 10000;
			}
			else
			{
				infoPopUp.SetActive (true);
				infoText.text = Game.control.GetTextData("notenoughmoney");
			}
			break;
		case "triple_coin":
			if(Game.control.addCoins >= 10000)
			{
				Game.control.addTripleCoins = true;
				Game.control.addCoins -= 10000;
			}
			else
			{
				infoPopUp.SetActive (true);
				infoText.text = Game.control.GetTextData("notenoughmoney");
			}
			break;
		case "barbed_wire_item":
			if(Game.control.addCoins >= 15000)
			{
				Game.control.addBarbedWire = true;
				Game.control.addCoins -= 15000;
			}
			else
			{
				infoPopUp.SetActive (true);
				infoText.text = Game.control.GetTextData("notenoughmoney");
			}
			break;
		case "spiderbot_item":
			if(Game.control.addCoins >= 15000)
			{
				Game.control.addMetalGun = true;
				Game.control.addCoins -= 15000;
			}
			else
			{
				infoPopUp.SetActive (true);
				infoText.text = Game.control.GetTextData("notenoughmoney");
			}
			break;
		case "gloves_item":
			if(Game.control.addCoins >= 2000)
			{
				Game.control.addGloves ++;
				Game.control.addCoins -= 2000;
			}
			else
			{
				infoPopUp.SetActive (true);
				infoText.text = Game.control.GetTextData("notenoughmoney");
			}
			break;
		}
		ShopBtnUpdate ();
		Game.control.SaveGame ();
	}
	//CONFIRM BOYA FOR COINS
	public void ConfirmBuyForCoins()
	{}
	//CHECK FOR BOUGHT ITEMS AND DISABLE
	public void ShopBtnUpdate()
	{
		// Only disables the buttons of owned items and never re-enables any.
		if(Game.control.addUnlimitedGloves)
		{
			shopBtn [3].interactable = false;
			shopBtn [4].interactable = false;
			shopBtn [5].interactable = false;
			shopBtn [11].interactable = false;
		}
		if(Game.control.addMetalGun)
		{
			shopBtn [6].interactable = false;
			shopBtn [9].interactable = false;
		}
		if(Game.control.addBarbedWire)
		{
			shopBtn [7].interactable = false;
			shopBtn [10].interactable = false;
		}
		if(Game.control.addTripleCoins)
		{
			shopBtn [8].interactable = false;
		}
	}
}
