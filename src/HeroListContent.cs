/*
 * Opens a hero status panel inside the scrolling content and slides the content sideways to show
 * it, or slides the content back to x = 0.
 */
using UnityEngine;

public class HeroListContent : MonoBehaviour {

	private RectTransform _prefab;

	void Start () 
	{
		// A General.StatusReturn of 1 reopens the status panel as soon as the scene starts.
		if(General.StatusReturn==1)
		{
			PressHeroStatusButton();
		}
	}

	void Update () 
	{

	}

	public void PressHeroStatusButton()
	{
		GameObject contentObj = GameObject.Find("Canvas/View/content");
		RectTransform parentCanvasTransform = contentObj.transform.GetComponent<RectTransform>();
		RectTransform parentMainTransform = contentObj.transform.FindChild("Main").transform.GetComponent<RectTransform>();

		var statusObj = Resources.Load("Prefab/HeroStatus") as GameObject;
		_prefab=statusObj.GetComponent<RectTransform>();
		RectTransform childTransform = Instantiate<RectTransform>(_prefab);
		childTransform.SetParent(contentObj.transform, false);
		childTransform.name = "StatusContents";
		RectTransform statusTransform = contentObj.transform.FindChild ("StatusContents").transform.GetComponent<RectTransform>();
		float statusX = statusTransform.position.x;
		// The content moves to twice the new panel's x. For example, a panel at x 400 sends the
		// content to 800 over 0.3 s.
		iTween.MoveTo(contentObj, iTween.Hash("x", statusX * 2, "time", 0.3f));
	}

	public void PressSkillUpReturnButton()
	{
		GameObject contentObj = GameObject.Find("Canvas/View/content");
		iTween.MoveTo(contentObj, iTween.Hash("x",0 , "time", 0.3f));
	}
}
