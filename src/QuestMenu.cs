/*
 * Runs a quest button whose GameObject name is its 1-based quest number. It shows the finished
 * label when go is 2. On click it stores the quest and loads the completion scene or the party
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		int num	=	int.Parse(gameObject.transform.name);
		if(QuestMenuBase.go[num-1]==2){
			gameObject.transform.FindChild ("QuestAction").GetComponent<Text>().text	=	"任务结束！\r\r";
		}
	}

	public void QuestMenu1(){
		string name	=	gameObject.transform.name;
		QuestMenuBase.Quest	=	int.Parse(name);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		if(QuestMenuBase.go[QuestMenuBase.Quest-1]==2){
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("QuestComplite",0.1f);
		}else{
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("party",0.1f);
		}
	}

}
