/*
 * Handles a tap on a hero row. It records the chosen hero and the item view type in General, opens
 * the status panel and plays a sound, while HeroReturn slides the content back to x = 0.
 */
using UnityEngine;

public class HeroSelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void _HeroSelect()
	{
		GameObject.Find ("tutorial_main").GetComponent<tutorialButtonShowHide> ().showStatus = 1;
		
		// The parent object's name must be an integer hero id; otherwise int.Parse throws.
		int heroID = int.Parse(transform.parent.name);
		General.ItemListViewType=1;
		General.SelectedHero = heroID;
		
		GameObject go = GameObject.Find("Canvas/View/content");
		HeroListContent hlc = go.GetComponent<HeroListContent> ();
		hlc.PressHeroStatusButton ();
		
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
	}

	public void HeroReturn()
	{
		GameObject contentObj = GameObject.Find("Canvas/View/content");
		iTween.MoveTo(contentObj, iTween.Hash("x",0 , "time", 0.3f));
	}
}
