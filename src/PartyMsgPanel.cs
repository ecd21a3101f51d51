/*
 * Plays a sound on creation, slides its object to x 0 over 0.8 s, then after 1 s slides it to x
 * 340 over 0.7 s and destroys it; flg moves from 0 to 1 to 2, advanced by CompleteHandler through
 * iTween's oncomplete parameter.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyMsgPanel : MonoBehaviour {
	private int flg;
	// Use this for initialization
	void Start () {
		if( flg == 0 ){
			// チャリーン
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip") ;
			flg = 1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( flg == 1 ){
			iTween.MoveTo ( gameObject, iTween.Hash( "x", 0 , "time", 0.8f, "oncomplete", "CompleteHandler", "oncompleteparams", "1" ) );
			
		}
		if( flg == 2 ){
			iTween.MoveTo ( gameObject, iTween.Hash( "x", 340f , "time", 0.7f, "delay", 1f, "oncomplete", "CompleteHandler", "oncompleteparams", "2" ) );
		}
	}
	
	private void CompleteHandler (string message) {
		if(message == "1"){
			flg = 2;
		}
		if(message == "2"){
			Destroy( gameObject );
		}
	}
}
