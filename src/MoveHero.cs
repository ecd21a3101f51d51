using UnityEngine;
using Mono.Data.Sqlite;
using UnityEngine.UI;

public class MoveHero : MonoBehaviour {
	GameObject mh;
	HeroMoving moving;
	Heros h;
	SpriteAnimation Anim;
	Text text;


	// Use this for initialization
	void Start () {
		mh = GameObject.Find ("MoveHero");
		moving = mh.GetComponent<HeroMoving>();
		h = this.gameObject.GetComponent<Heros>();
		Anim = this.gameObject.GetComponent<SpriteAnimation>();
	}
	
	// Update is called once per frame
	void Update () {
		try {
			if(Anim.isFinish) moving.AnimFinish = true;
		}catch{}
	}
}
