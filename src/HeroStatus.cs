/*
 * Controls the hero status screen's back navigation and its equipment slot buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Numerics;

public class HeroStatus : MonoBehaviour {

	private static Dictionary<string, int> bc;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only on Android does the Escape key, which the device back button sends, trigger Return.
		if(Application.platform==RuntimePlatform.Android)
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Return ();
		}
		
	}

	/// <summary>
	/// Chooses the way back. A status screen opened from the party scene clears the flag and loads
	/// the party scene. Inside the hero scene, the panel is destroyed and the content slides home
	/// without a scene change. Otherwise FadeManager returns to the previous level.
	/// </summary>
	public void Return()
	{
		if(General.PartyToHeroStatus==1)
		{
			General.PartyToHeroStatus=0;
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("party" , 0.1f);
		}
		else if (Application.loadedLevelName == "hero" && General.PartyToHeroStatus==0) {
			GameObject.Find ("tutorial_main").GetComponent<tutorialButtonShowHide> ().showStatus = 0;
						GameObject contentObj = GameObject.Find ("Canvas/View/content");
			iTween.MoveTo (contentObj, iTween.Hash ("x", 0, "time", 0.3f));
			
			GameObject statusContents = GameObject.Find ("Canvas/View/content/StatusContents");
			Destroy (statusContents);
		} else {
			SingletonMonoBehaviour<FadeManager>.Instance.ReturnLevel (0.2f);
				}

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
	}

	public void ChangeWeapon()
	{
		int itemType = 0;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");

		string btnName=transform.name;
		// The button's own object name picks the slot; a name not listed leaves itemType at 0.
		switch(btnName)
		{
		case "Weapon":
			itemType=(int)Common.ItemType.weapon;
			break;
		case "Shield":
			itemType=(int)Common.ItemType.SHIELD;
			break;
		case "Armor":
			itemType=(int)Common.ItemType.ARMOR;
			break;
		case "Head":
			itemType=(int)Common.ItemType.helm;
			break;
		case "Globe":
			itemType=(int)Common.ItemType.globe;
			break;
		case "Shoes":
			itemType=(int)Common.ItemType.shoes;
			break;
		case "Accesory":
			itemType=(int)Common.ItemType.accesory;
			break;
		}

		General.SelectedItemType=itemType;
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("ItemList" , 0.2f);
	}
}
