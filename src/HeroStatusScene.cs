/*
 * On start, builds a status panel from the HeroStatus prefab inside the scene's scrolling content
 * and names it StatusContents, the name HeroStatus.Return looks for when destroying it.
 */
using UnityEngine;

public class HeroStatusScene : MonoBehaviour {

		private RectTransform _prefab;
	// Use this for initialization
	void Start () {
		GameObject contentObj = GameObject.Find("Canvas/View/content");


		var statusObj = Resources.Load("Prefab/HeroStatus") as GameObject;

		_prefab=statusObj.GetComponent<RectTransform>();
		RectTransform childTransform = Instantiate<RectTransform>(_prefab);
		childTransform.SetParent(contentObj.transform, false);
		
		childTransform.name = "StatusContents";

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
