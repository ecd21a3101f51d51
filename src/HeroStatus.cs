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
		if(Application.platform==RuntimePlatform.Android)
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Return ();
		}
		
	}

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
			
			GameObject AddMain = GameObject.Find ("Canvas/View/content/StatusContents");
			Destroy (AddMain);
		} else {
			SingletonMonoBehaviour<FadeManager>.Instance.ReturnLevel (0.2f);
				}

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
	}

	public void ChangeWeapon()
	{
		int item = 0;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");

		string btnName=transform.name;
		switch(btnName)
		{
		case "Weapon":
			item=7;
			break;
		case "Shield":
			item=3;
			break;
		case "Armor":
			item=2;
			break;
		case "Head":
			item=1;
			break;
		case "Globe":
			item=5;
			break;
		case "Shoes":
			item=4;
			break;
		case "Accesory":
			item=6;
			break;
		}

		General.SelectedItemType=item;
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("ItemList" , 0.2f);
	}
}
