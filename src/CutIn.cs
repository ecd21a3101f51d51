/*
 * Plays a special-attack cut-in. Two banner sprites scroll right and leapfrog each other to form
 * an endless strip. The hero slides in with iTween and switches to its attack animation when the
 * move ends, and after a short timer the attack name, looked up from General.SPAchar, fades in.
 * When the text's fade component reports it has finished, the whole object fades out and destroys
 * itself. Update depends on the references that Start caches, so Start must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutIn : MonoBehaviour {

	//Main
	GameObject g;
	GameObject _cutin;
	RectTransform _bg1,_bg2;
	RectTransform cutinHero;
	Text nameText;
	fade nameFade;
	/// <summary>
	/// Width of bg1's sprite bounds. It sets the spacing when one banner wraps around behind the
	/// other.
	/// </summary>
	float bgWidth = 0.0f;
	/// <summary>
	/// Stays 0 until the name fade has been started, so OnCompleteHandler1 runs only once.
	/// </summary>
	int nameFadeFlg;

	private float timer;



	string[] SPName = new string[64];

	// Use this for initialization
	void Start () {

		// Seconds before the name starts fading in, counted down in Update while nameFadeFlg is 0.
		timer = 0.1f;

		//Initial
		_cutin = GameObject.Find("CutIn");
		_bg1 = (RectTransform)_cutin.transform.FindChild("bg1");
		_bg2 = (RectTransform)_cutin.transform.FindChild("bg2");
		cutinHero = (RectTransform)_cutin.transform.FindChild("CutInHero");
		nameText = _cutin.transform.FindChild("TCanvas/Text").GetComponent<Text>();
		SpriteRenderer bg =  _bg1.GetComponent<SpriteRenderer>();
		nameFade = nameText.GetComponent<fade>();
		// The text is held in WAIT so it stays unchanged until the timer starts its fade-in.
		nameFade.fadeState = fade.FADE_STATE.WAIT;

		bgWidth = bg.bounds.size.x;

		//Action
		iTween.MoveTo(cutinHero.gameObject,iTween.Hash("x", 0f, "time", 0.8f, "delay",0.2f,
		                                               "oncomplete", "OnCompleteHandlerHero", "oncompletetarget", this.gameObject));

		// The hero holds its wait pose while iTween moves it to x 0 over 0.8 s after a 0.2 s
		// delay. OnCompleteHandlerHero then switches it to the attack pose.
		Heros chara = cutinHero.GetComponent<Heros>(); 
		chara.herostate = Heros.Hero_State.Wait;
		chara.State_Wait(2);

		//Text設定
		int spChar = General.SPAchar;
		Debug.Log("SPAttack:" + spChar);

		// Index 0 is empty, so an SPAchar of 0 shows no name.
		SPName[0] = string.Empty;
		SPName[1] = "卫兵的荣耀";
		SPName[2] = "防卫线\r\r\r";
		SPName[3] = "月下蝴蝶乱";
		SPName[4] = "爆炸・开始\r\r\r\r\r\r";
		SPName[5] = "边界旋风\r\r\r\r";
		SPName[6] = "黑之斩击";
		SPName[7] = "燃烧与台风\r\r\r\r";
		SPName[8] = "风神乱舞";
		SPName[9] = "真・樱之舞";
		SPName[10] = "大规模奇袭\r\r\r";
		SPName[11] = "大地的愤怒";
		SPName[12] = "毒檄无双";
		SPName[13] = "龙的咆哮";
		SPName[14] = "水龍曝斬";
		SPName[15] = "圣剑之光\r";
		SPName[16] = "奥技・八又龙";
		SPName[17] = "九头龙尖";
		SPName[18] = "燃烧之龙的嘶吼\r";
		SPName[19] = "真红之眼";
		SPName[20] = "克兰・佐\r\r";
		SPName[21] = "梅兰・达\r\r";
		SPName[22] = "密剑・葵的太刀";
		SPName[23] = "艾克宗加河\r\r\r";
		SPName[24] = "魂噬\r\r\r\r\r";
		SPName[25] = "秘技・暴龙召唤";
		SPName[26] = "永久的炼狱";
		SPName[27] = "丘里奥海峡\r";
		SPName[28] = "魔技・死灵召唤";
		SPName[29] = "禁术・零龙\r\r\r\r\r";
		SPName[30] = "秘术・冰龙\r\r\r\r\r";
		SPName[31] = "秘剑・沙尘之舞";
		SPName[32] = "鬼抚";
		SPName[33] = "阳炎";
		SPName[34] = "永远的绒球\r\r\r\r";
		SPName[35] = "兽王圆舞拳";
		SPName[36] = "乱击・神无月";
		SPName[37] = "德克休奈依・王\r\r\r\r\r";
		SPName[38] = "兽王・红之演武";
		SPName[39] = "真空燕回\r";
		SPName[40] = "李奥纳多・克莱姆\r\r\r";
		SPName[41] = "费普・斯特布・基林格\r\r\r\r";
		SPName[42] = "黑之断章";
		SPName[43] = "布雷姆斯・阿基特\r";
		SPName[44] = "魔法推进器\r\r\r\r";
		SPName[45] = "超绝草药投掷";
		SPName[46] = "飞燕斩";
		SPName[47] = "炼狱王的愤怒";
		SPName[48] = "究极魔法・吉加流星\r";
		SPName[49] = "魔弹的射手";
		SPName[50] = "秘術・狂风灾害\r\r\r\r\r";
		SPName[51] = "魅力攻击\r\r\r\r";
		SPName[52] = "白坂月";
		SPName[53] = "战争少女叹息";
		SPName[54] = "剧毒之牙\r\r\r\r";
		SPName[55] = "暴乱上升\r\r\r\r";
		SPName[56] = "格兰妲沙\r\r\r\r";
		SPName[57] = "最终魔法・语言结晶\r\r\r";
		SPName[58] = "战争少女剑";
		SPName[59] = "天上众神的愤怒";
		SPName[60] = "真剣・幻想世界的樱";
		SPName[61] = "月牙天冲";
		SPName[62] = "第十曲・如梦如幻\r";
		SPName[63] = "逃亡势力・失落\r\r\r\r\r\r\r\r\r";

		// spChar must be 0 to 63. Any other value throws IndexOutOfRangeException here and the
		// rest of Start does not run.
		nameText.text = SPName[spChar];

		
	}
	
	// Update is called once per frame
	void Update () {
	
		//横のスクロール
		_bg1.transform.Translate(Vector3.right * 20f);
		// Both banners move 20 units per frame, so the scroll speed depends on the frame rate.
		_bg2.transform.Translate(Vector3.right * 20f);

		//反復
		if(_bg1.transform.localPosition.x >= 830){
			// Once a banner passes local x 830, it is placed bgWidth to the left of the other one.
			// For example, if bg2 is at 100 and bgWidth is 900, bg1 jumps to -800, and the pair
			// keep alternating.
			_bg1.transform.localPosition = new Vector3(_bg2.transform.localPosition.x -bgWidth,0f);
		}
		if(_bg2.transform.localPosition.x >= 830){
			_bg2.transform.localPosition = new Vector3(_bg1.transform.localPosition.x - bgWidth,0f);
		}

		// This is checked every frame once the fade finishes. The 0.5 s alpha fade's oncomplete
		// destroys this object.
		if(nameFade.finish){
			iTween.FadeTo(this.gameObject,iTween.Hash("alpha", 0, "time", 0.5f,"oncomplete", "OnCompleteHandler2", "oncompletetarget", this.gameObject));
		}

		if(nameFadeFlg == 0){
			timer -= Time.deltaTime;
			if (timer <= 0f){
				OnCompleteHandler1();
			}
		}
	}

	/// <summary>
	/// iTween calls this by name as the MoveTo oncomplete, so renaming the method silently stops
	/// the attack pose.
	/// </summary>
	void OnCompleteHandlerHero(){
		Heros chara2 = cutinHero.GetComponent<Heros>(); 
		chara2.herostate = Heros.Hero_State.Attack1;
		chara2.State_Attack1(2);
	}

	void OnCompleteHandler1(){
		// The text is moved into place just before it starts fading in.
		nameText.transform.localPosition = new Vector3(340f,145f,0f);
		nameFade.fadeState = fade.FADE_STATE.FADE_IN;
		nameFadeFlg = 1;
	}

	void OnCompleteHandler2(){
		GameObject.Destroy(this.gameObject);
	}

}
