/*
 * On each mouse press, finds the 2D collider under the pointer and parses that object's name as an
 * integer; it then plays a confirm sound and shows that index of achievment_list.descList in the
 * panel text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalDescription : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetMouseButtonDown (0)) {
			Vector3 mPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Collider2D col = Physics2D.OverlapPoint(mPos);
			if(col){
				GameObject obj = col.transform.gameObject;
				_Description(int.Parse(obj.name));
			}
		}
	}

	void _Description(int id) {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		GameObject.Find("Canvas/Panel/Text").GetComponent<Text>().text=achievment_list.descList[id];
	}




}
