/*
 * Animates one hero image by cycling through General.heros frames 9, 10, 11 and 10, using the row
 * given by this GameObject's name parsed as an int. Every 0.3 seconds of accumulated time, Update
 * starts HeroAnim, which moves ct one step around that four-frame cycle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class QuestCharAmination : MonoBehaviour {
	int ct = 0;
	float AnimTimer;
	int[] move = new int[4];
	// Use this for initialization
	void Start () {
		// An empty first slot means the hero sprites are not loaded, so the loading scene is
		// requested.
		if(General.heros[0,0]==null){
			SingletonMonoBehaviour< FadeManager >.Instance.LoadLevel("loading",0.1f);
		}
		move[0] = 9;move[1] = 10;move[2] = 11;move[3] = 10;
		Image hero = gameObject.GetComponent<Image>();
		string nm = gameObject.name;
		int Heronum = int.Parse(nm);
		hero.sprite = General.heros[Heronum,9];
	}
	
	// Update is called once per frame
	void Update () {
		AnimTimer += Time.deltaTime;
		if (AnimTimer >= 0.3f) 
		{
			AnimTimer = 0.0f;
			StartCoroutine("HeroAnim");
		}
	}
	private IEnumerator HeroAnim() {
		string nm = gameObject.name;
		int Heronum = int.Parse(nm);
		Image img = gameObject.GetComponent<Image>();
		img.sprite = General.heros[Heronum,move[ct]];
		ct ++;
		if(ct >= 4){
			ct = 0;
		}   
		yield return new WaitForSeconds(2.0f);   
	}
}
