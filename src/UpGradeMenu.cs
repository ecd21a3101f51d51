/*
 * Opens and closes the level-up panel. PressSkillUpButton clones _prefab as LvUpContents under
 * Canvas/View/content and slides that container to twice the Menu child's x.
 * PressSkillUpReturnButton, or the Escape/back key on Android, slides it back to x 0 and destroys
 * the panel. The buttons also set the tutorial's showStatus to 1 while the panel is open and 0
 * when it closes.
 */
using UnityEngine;

public class UpGradeMenu : MonoBehaviour {
	public RectTransform _prefab; //プレハブ

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyDown(KeyCode.Escape)){
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
				GameObject content = GameObject.Find("Canvas/View/content");
				GameObject lvUpContent = GameObject.Find("Canvas/View/content/LvUpContents");
				iTween.MoveTo(content,iTween.Hash("x",0,"time",0.3f));		      
				Destroy(lvUpContent);
			}
		}
	}

	public void PressSkillUpButton(){
		GameObject.Find("tutorial_main").GetComponent<tutorialButtonShowHide>().showStatus = 1;
		GameObject content = GameObject.Find ("Canvas/View/content");

		Transform menu=content.transform.FindChild("Menu");
		float menuX=menu.transform.position.x;

		//SE再生
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");

		RectTransform clone = Instantiate(_prefab);//登録する
		// Passing false keeps the prefab's own local layout under the new parent instead of
		// holding its world position.
		clone.SetParent(content.transform, false);//登録する
		clone.name="LvUpContents"; //名前を決める

		// iTween moves in world space here, so a Menu at x 3 sends content to x 6.
		float contentX=menuX*2;
		iTween.MoveTo(content,iTween.Hash("x",contentX,"time",0.3f));		      
	} 

	public void PressSkillUpReturnButton(){
		//SE再生
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		GameObject.Find("tutorial_main").GetComponent<tutorialButtonShowHide>().showStatus = 0;
		GameObject content = GameObject.Find("Canvas/View/content");
		GameObject lvUpContent = GameObject.Find("Canvas/View/content/LvUpContents");
		iTween.MoveTo(content,iTween.Hash("x",0,"time",0.3f));		      
		Destroy(lvUpContent);
	}
}
