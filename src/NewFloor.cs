/*
 * Handles buying the lock on a dungeon that is not yet open. A click on the Lock collider pays the
 * price shown in the Gold child text, marks the current dungeon open in memory and in the
 * enemyMasterN table, and plays a fade tween. One second later it restores the dungeon button and
 * battle state, reloads the enemy, walks the heroes in again and destroys itself. At dungeon 561
 * it also triggers the second story event.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System;
using System.Numerics;

public class NewFloor : MonoBehaviour {
	private float timer;
	private bool opened=false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetMouseButtonDown (0)) {
			Vector3 mPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);

			Collider2D[] hits = Physics2D.OverlapPointAll(mPos);
			// A click is ignored when the DungeonChangeDOWN button is also under the pointer, so
			// going back a floor does not buy the lock too; opened blocks a second purchase while
			// the tween runs.
			int isBack=0;
			if(hits.Length>0){
				foreach (var hit in hits){
					if(hit.name.ToString()=="DungeonChangeDOWN") isBack=1;
				}
			}

			Collider2D col = Physics2D.OverlapPoint(mPos);
			if(col){
				GameObject obj = col.transform.gameObject;
				if(obj.name == "Lock" && isBack==0 && opened==false){
					_New();
				}
			}
		}
		// timer counts seconds since the purchase, and _finish runs on the first frame it reaches
		// 1.
		if(opened) {
			timer +=Time.deltaTime;
			if(timer>=1f) {
				_finish();
			}
		}
	}

	void _New() {
		BigInteger price=new BigInteger(this.gameObject.transform.FindChild("Gold").GetComponent<Text>().text);
		if(General.Money>=price){
			General.AddMoney(-price);
			// EnemyOpen is indexed from 0 while dungeons count from 1, hence NowDungeon-1; the
			// table row uses the 1-based id.
			General.EnemyOpen[General.NowDungeon-1]=1;
			string sql="update enemyMasterN set open=1 where id=" + General.NowDungeon;
			SqliteDatabase _sd = new SqliteDatabase("GameMaster.db");
			_sd.ExecuteQuery(sql);
			opened=true;
			this.gameObject.GetComponent<TweenAlphaSprite>().Play();

			//アチーブメント呼出
			if(General.NowDungeon==10) General.achievement(28);
			if(General.NowDungeon==50) General.achievement(29);
			if(General.NowDungeon==100) General.achievement(30);
			if(General.NowDungeon==200) General.achievement(31);
			if(General.NowDungeon==500) General.achievement(32);
			if(General.NowDungeon==561) General.achievement(33);
		}
	}

	void _finish() {
		GameObject.Find ("BattleCanvas/DungeonChangeUP").gameObject.transform.localPosition = new Vector3(152f,172.6f);
		battle _btl = GameObject.Find("BattleCanvas/BattleScroll/content/0").GetComponent<RectTransform>().GetComponent<battle>();
		string dr = string.Empty;
		if(General.Dimengeion>0) {
			dr=" 次元."+General.Dimengeion;
		}
		GameObject.Find("BattleCanvas/BattleScroll/content/0/Text").GetComponent<Text>().text="场景 \r\r\r" + General.NowDungeon + dr;
		// BattleFlg and turn are cleared so the fight restarts for the newly opened dungeon before
		// its enemy is loaded.
		_btl.BattleFlg=false;
		_btl.turn=0;
		GameObject.Find ("BattleCanvas/BattleScroll/content/0/Enemy").GetComponent<RectTransform>().GetComponent<enemy>().LoadEnemy();
		RectTransform mh = GameObject.Find ("BattleCanvas/MoveHero").GetComponent<RectTransform>();
		float hsPos= mh.transform.localPosition.y;
		// The hero group returns to x=-300, keeping its height, and MoveFromout walks it in again.
		mh.transform.localPosition=new Vector3(-300f,hsPos);
		HeroMoving hm=mh.GetComponent<HeroMoving>();
		hm.state=HeroMoving.Hero_State.MoveFromout;

		// Destroy takes effect at the end of the frame, so the event check below still runs.
		Destroy(this.gameObject);

		//突破フラグ
		if(General._EventScene==1 && General.NowDungeon==561) {
			GameObject.Find("BattleCanvas/MoveHero").GetComponent<HeroMoving>().state= HeroMoving.Hero_State.Wait;
			GameObject.Find("BattleCanvas/DungeonChangeUP").gameObject.transform.position = new Vector3(300f,0f);
			GameObject.Find("BattleCanvas/DungeonChangeDOWN").gameObject.transform.position = new Vector3(300f,0f);

			UnityEngine.Object prefab2= Resources.Load("Prefab/Event");
			GameObject ev = Instantiate(prefab2) as GameObject;
			ev.name="Event";
			ev.transform.SetParent (GameObject.Find("BattleCanvas/BattleScroll/content").gameObject.transform,false);

			UnityEngine.Object prefabMsg= Resources.Load("Prefab/MsgWindow");
			GameObject msg  = Instantiate(prefabMsg) as GameObject;
			msg.name="MsgWindow";
			msg.transform.SetParent (GameObject.Find("Canvas").gameObject.transform,false);


			General._EventScene=2;
			PlayerPrefs.SetInt("Event",General._EventScene);
			PlayerPrefs.Save();
		}

	}


}
