using UnityEngine;
using UnityEngine.UI;

public class QuestCompleteReturnButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ReturnQuest( ){
		SingletonMonoBehaviour< FadeManager >.Instance.LoadLevel("quest", 0.1f);
	}
}
