using UnityEngine;

public class HeroListViewSelection : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(General.ReturnView==1)
		{
			General.ItemListViewType=1;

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
