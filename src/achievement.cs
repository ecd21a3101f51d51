/*
 * Runs an achievement popup: on Start it points its Canvas at the Main Camera and writes the
 * announcement text, and each frame it destroys itself once no children remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class achievement : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Camera camera = GameObject.Find("Main Camera").GetComponent<Camera>();
		Canvas canvas = gameObject.GetComponent<Canvas>();
		canvas.worldCamera = camera; 

		Text MsgPanelText = gameObject.transform.FindChild("MsgPanel/Text").GetComponent<Text>();
		MsgPanelText.text="获得新的战果！\r\r";
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.transform.childCount==0){
			Destroy(gameObject);
		}
	}
}
