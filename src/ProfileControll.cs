using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Profile list kept by Game.control; index 0 is always the active profile, and the other entries
/// fill profileList slots in order.
/// </summary>
public class ProfileControll : MonoBehaviour
{
	//===MAIN PROFILE TEXT===
	public Text mainProfile;
	public GameObject[] profileList;
	//===PROFILE INSERT===
	public GameObject insertPanel;
	public GameObject insertProfile;
	public Text inputText;
	public Text placeholderText;
	//===PROFILE BUTTONS===
	public Button btnNew;
	public Button btnDel;
	public Button btnBack;

	void Start ()
	{
		ArangeProfiles();
		//===SET PLACEHOLDER TEXT TO ENTER NAME===
		placeholderText.text = Game.control.GetTextData ("profile_entername");
	}
	//===============================================
	//===INSERT PROFILE NAME ANC ACTIVATE PANEL===
	public void NewProfile()
	{
		insertPanel.SetActive (true);
		insertProfile.GetComponent<InputField> ().ActivateInputField ();
		inputText.text = string.Empty;
	}
	//===============================================
	//===SET CURSOR IN INPUT FIELD===
	public void SelectOnDeselect()
	{
		// Refocuses the field only while the name panel is shown, so deselecting elsewhere doesn't
		// steal focus.
		if (insertPanel.activeInHierarchy == true) 
		{
			insertProfile.GetComponent<InputField> ().ActivateInputField ();
			inputText.text = string.Empty;
		}
	}
	//===============================================
	//===INSERT PROFILE NAME IN LIST ANC ACTIVATE PANEL===
	public void NewProfileEnter()
	{
		// An empty name is ignored and the panel stays open.
		if(inputText.text.Length > 0)
		{
			// Duplicate names are refused because each name is also a save file name; the field is
			// cleared and refocused.
			if(Game.control.profiles.Contains(inputText.text))
			{
				inputText.text = string.Empty;
				placeholderText.text = Game.control.GetTextData ("profile_alreadyexist");
				insertProfile.GetComponent<InputField> ().ActivateInputField ();
			}
			else
			{
				placeholderText.text = Game.control.GetTextData ("profile_entername");
				// Inserting at 0 makes the new profile active before settings are saved and game
				// variables are reset.
				Game.control.profiles.Insert(0, inputText.text);
				insertPanel.SetActive (false);
				Game.control.SaveSettings ();
				Game.control.CreateGameVar ();
				ArangeProfiles ();
				//----- CHEAT CODE FOR MONEY -----
				if(Game.control.profiles[0] == "Ch3at5y5t3m")
				{
					Game.control.addCoins = 300000;
				}
				Game.control.SaveGame();
			}

		}
	}
	//===============================================
	//===SWAP SELECTED AND MAIN PROFILE NAME IN LIST===
	public void SwapProfile(int indexProfile)
	{
		// Swaps the picked entry with index 0 so it becomes active; saving and rebuilding the list
		// come before loading its data.
		string temp = Game.control.profiles [0];
		Game.control.profiles [0] = Game.control.profiles [indexProfile];
		Game.control.profiles [indexProfile] = temp;
		Game.control.SaveSettings ();
		ArangeProfiles ();
		Game.control.CreateGameVar ();
		Game.control.LoadMainData ();
	}
	//===============================================
	//===DELETE PROFILE AND FILE OF SAME NAME===
	public void DeleteProfile()
	{
		// The name is captured before removal, since the files to delete are named after it after
		// the list has shifted.
		string tempName = Game.control.profiles [0];
		Game.control.profiles.RemoveAt (0);
		Game.control.SaveSettings ();
		ArangeProfiles ();
		Game.control.CreateGameVar ();
		Game.control.LoadMainData ();
		string path = Application.persistentDataPath;
		string fileName;
		string fullName;
		// Both the profile file and its "b_" copy are removed, for example "Ann.txt" and
		// "b_Ann.txt".
		fileName = tempName + ".txt";
		fullName = path + "/" + fileName;
		try
		{
			File.Delete(fullName);
		}
		catch (IOException)
		{
			Debug.Log("Fail to delete file");
		}
		fileName = "b_" + fileName;
		fullName = path + "/" + fileName;
		try
		{
			File.Delete(fullName);
		}
		catch (IOException)
		{
			Debug.Log("Fail to delete file");
		}
	}
	//===============================================

	private void ArangeProfiles()
	{
		//===SET FIRST CHARACTER NAME THAT CAN BE LOADED===
		mainProfile.text = Game.control.profiles [0];
		//===DEACTIVATE ALL CHILD OBJECTS OF POPULATE===
		foreach(GameObject item in profileList)
		{
			item.SetActive(false);
		}
		//===SET CHILD ARRAY TEXTS AND DISPLAY===
		if (Game.control.profiles.Count > 1) 
		{
			// Entry i+1 goes to slot i, so profileList needs at least Count-1 slots; with the cap
			// of 6 profiles that is 5 slots.
			for (int i = 0; i < Game.control.profiles.Count - 1; i++) 
			{
				profileList [i].SetActive(true);
				profileList [i].GetComponentInChildren<Text> ().text = Game.control.profiles [i + 1];
			}
		}
		//===BUTTONS ENABLE AND DISABLE===
		btnNew.gameObject.SetActive(Game.control.profiles.Count < 6);
		// Delete is hidden when only one profile is left, so profiles[0] stays valid for the label
		// and for DeleteProfile.
		btnDel.gameObject.SetActive(Game.control.profiles.Count > 1);
	}
}
