using UnityEngine;

public class HeroListViewSelection : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(General.ReturnView==1)
		{
			int PrentID = General.SelectedHero;
			General.ItemListViewType=1;
			General.SelectedHero = PrentID;

			GameObject go = GameObject.Find("Canvas/View/content");
			HeroListContent hlc = go.GetComponent<HeroListContent> ();
			hlc.PressHeroStatusButton ();
			
			General.ReturnView=0;
		}


	}

	// Update is called once per frame
	void Update () {
	
	}
}
