/*
 * Sets up the main battle scene. On wake it sends the player to the loading scene when no enemy
 * sprites are cached, and to the party scene when party slot one is empty. On start it reads the
 * five party slots, spawns an animated hero for each filled slot under one MoveHeros parent, and
 * sums their stats into the General totals. It then fills the labels and HP bar, pays gold earned
 * while the game was closed, builds the special-attack lists, shows the first event once and loads
 * the current enemy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Data;
using System;
using System.Text;
using System.Numerics;
using LitJson;

public class Main : MonoBehaviour {
	Heros Hero;
	GameObject heros;
	/// <summary>
	/// Both checks queue a fade to another scene instead of returning, so Awake carries on and
	/// Start still runs; the Party row with id 0 holds hero ids in p1 to p5, and 0 marks an empty
	/// slot.
	/// </summary>
	void Awake () {
		//初回起動
		if(General.EnemySprite.Count == 0) {
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("Loading", 0.1f);

		}

		int p1,p2,p3,p4,p5;
		p1=0;p2=0;p3=0;p4=0;p5=0;

		SqliteDatabase _sd = new SqliteDatabase("GameMaster.db");
		var sql = "select * from Party where id=0";
		DataTable dt=_sd.ExecuteQuery(sql);
		foreach(DataRow dr in dt.Rows) {
			p1=(int)dr["p1"]; p2=(int)dr["p2"]; p3=(int)dr["p3"]; p4=(int)dr["p4"]; p5=(int)dr["p5"];
		}
			
		if(p1==0) {
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Party", 0.2f);
		}
	}
		
	void Start () {
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_field1");

		SqliteDatabase _sd = new SqliteDatabase("GameMaster.db");
		string sql= string.Empty;
		//敵
		General.DungeonMax=General.EnemyAttack.Count;
		// The totals are reset here because each filled slot adds to them; GetStatus leaves one
		// hero's stats in General.atk, def and sch, which are read right after each call.
		General.TotalAtk=new System.Numerics.BigInteger("0");
		General.TotalDef=new System.Numerics.BigInteger("0");
		General.TotalSch=new System.Numerics.BigInteger("0");
		General.TapPower=0;
		int p1,p2,p3,p4,p5;
		p1=0;p2=0;p3=0;p4=0;p5=0;
		sql = "select * from Party where id=0";
		DataTable dt=_sd.ExecuteQuery(sql);
		foreach(DataRow row in dt.Rows) {
			p1=(int)row["p1"]; p2=(int)row["p2"]; p3=(int)row["p3"]; p4=(int)row["p4"]; p5=(int)row["p5"];
		}

		//勇者召喚
		UnityEngine.Object prefab = Resources.Load("Prefab/MoveHeros");
		heros = Instantiate(prefab) as GameObject;
		Hero=heros.GetComponent<Heros>();

		//勇者を召喚
		UnityEngine.Object hPrefab = Resources.Load("Prefab/MoveHero");
		if(p1!=0) {
			GameObject hero = Instantiate(hPrefab) as GameObject;
 			General.GetStatus(p1);
			General.TotalAtk+=General.atk;
			General.TotalDef+=General.def;
			General.TotalSch+=General.sch;

			AttachMoveHero(hero,p1);
		}
		if(p2!=0) {
			GameObject hero2 = Instantiate(hPrefab) as GameObject;
			General.GetStatus(p2);
			General.TotalAtk+=General.atk;
			General.TotalDef+=General.def;
			General.TotalSch+=General.sch;
			AttachMoveHero(hero2,p2);
		}
		if(p3!=0) {
			GameObject hero3 = Instantiate(hPrefab) as GameObject;
			General.GetStatus(p3);
			General.TotalAtk+=General.atk;
			General.TotalDef+=General.def;
			General.TotalSch+=General.sch;
			AttachMoveHero(hero3,p3);
		}
		if(p4!=0) {
			GameObject hero4 = Instantiate(hPrefab) as GameObject;
			General.GetStatus(p4);
			General.TotalAtk+=General.atk;
			General.TotalDef+=General.def;
			General.TotalSch+=General.sch;
			AttachMoveHero(hero4,p4);
		}
		if(p5!=0) {
			GameObject hero5 = Instantiate(hPrefab) as GameObject;
			General.GetStatus(p5);
			General.TotalAtk+=General.atk;
			General.TotalDef+=General.def;
			General.TotalSch+=General.sch;
			AttachMoveHero(hero5,p5);
		}


		//現在ダンジョンが0なら1に戻す
		if(General.NowDungeon==0) General.NowDungeon=1;

		//敵が解放されていない場合もどす
		if(General.EnemyOpen[General.NowDungeon-1]==0) {
			General.NowDungeon-=1;
		}


		//スプライトを動かす親フレームの準備
		heros.transform.localPosition=new Vector3(-300f,108.0f);
		GameObject c = GameObject.Find("BattleCanvas");
		heros.transform.SetParent(c.transform,false);

		HeroMoving hm=heros.GetComponent<HeroMoving>();
		hm.state=HeroMoving.Hero_State.MoveFromout;

		//HP を勇者の防御分に
		Slider heroHp = GameObject.Find("BattleCanvas/BattleScroll/content/0/hp_bar_h").GetComponent<Slider>();
		// The slider maximum comes from formatting total defense as text and parsing it as a
		// float, and hit points start at that same total.
		heroHp.maxValue=float.Parse(string.Empty + General.TotalDef);
		General.HitPoint=General.TotalDef;


		heros.name="MoveHero";

		//トータル表示
		GameObject.Find("BattleCanvas/BattleScroll/content/0/HeroAtk").GetComponent<Text>().text="攻击:\r" + General.TotalAtk;
		GameObject.Find("BattleCanvas/BattleScroll/content/0/HeroDef").GetComponent<Text>().text="防御:\r" + General.TotalDef;
		GameObject.Find("BattleCanvas/BattleScroll/content/0/HeroSch").GetComponent<Text>().text="探索:\r" + General.TotalSch;

		//ダンジョン数
		string dr = string.Empty;
		if(General.Dimengeion>0) {
			dr=" 次元."+General.Dimengeion;
		}
		GameObject.Find("BattleCanvas/BattleScroll/content/0/Text").GetComponent<Text>().text="场景 \r\r\r" + General.NowDungeon + dr;

		//送り金
		int finishSW = PlayerPrefs.GetInt("finishSW", 0);
		// A finishSW of 1 marks a saved finish time; it is cleared and saved first, so the next
		// load of this scene does not pay again.
		if(finishSW==1) {
			PlayerPrefs.SetInt("finishSW", 0);
			PlayerPrefs.Save();

			//閉じていた時間をDBから呼び出し
			string binary = PlayerPrefs.GetString( "finishDate", System.DateTime.Now.ToBinary().ToString() );
			DateTime finishDate= System.DateTime.FromBinary( System.Convert.ToInt64( binary ) );
			TimeSpan past= System.DateTime.Now - finishDate;
			double _past=past.TotalSeconds;
			_past=System.Math.Floor(_past/60); //分に変更
			BigInteger time=new BigInteger(string.Empty +_past);

			// Offline gold works out minutes per kill as dungeon HP divided by total attack
			// (integer division, at least 1), then pays whole kills times the dungeon's pay. With
			// HP 1000, attack 300 and 10 minutes away: 1000/300=3, 10/3=3 kills, and pay 50 gives
			// 150 gold.
			if(time>0 && General.TotalAtk>0){
				//求める分数
				BigInteger mintime=General.EnemyHP[General.NowDungeon-1]/General.TotalAtk;
				if(mintime<=0) mintime =1;
				if(mintime>0) {
					//オフライン分から回数
					BigInteger ct=time/mintime;

					//賃金
					BigInteger gold =ct * General.EnemyPay[General.NowDungeon-1];
					if(gold>0) {
						Debug.Log(gold + "Gold获得");
						General.AddMoney(gold);

						GameObject m = (GameObject)Resources.Load("Prefab/MsgPanel");
						GameObject canvas = GameObject.Find("Canvas");

						//生成
						RectTransform panelPrefab = m.GetComponent<RectTransform>();
						RectTransform panel= Instantiate<RectTransform>( panelPrefab );
						panel.name="MsgPanel";
						panel.SetParent( canvas.transform,false);
						panel.transform.localPosition = new Vector3(-200f,-0.5f);

						panel.FindChild("Text").GetComponent<Text>().text = General.StringFormat(gold) + "Gold 得到了！\r\r";
					}

				}
			}


		}


		//スプライトアタック発生条件のレート一覧を作成
		General.SPARate.Clear();
		General.SPAid.Clear();
		foreach (Transform child in heros.transform) {
			// Child names are the hero id minus one, set in AttachMoveHero, so adding 1 gets the
			// id back; SPARate and SPAid stay parallel, with one entry per spawned hero in child
			// order.
			int pIndex = int.Parse(child.name)+1;
			General.SPARate.Add(General.SPAttackRate(pIndex));
			General.SPAid.Add(pIndex);
		}

		// The opening event plays once. When _EventScene is 0 and the party is not empty, the hero
		// waits, the dungeon buttons move to (300,0) and the Event and MsgWindow prefabs are
		// added. Then 1 is saved under the Event key.
		if(General._EventScene==0 && p1!=0) {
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


			General._EventScene=1;
			PlayerPrefs.SetInt("Event",General._EventScene);
			PlayerPrefs.Save();
		}

		//敵の情報をロード

		GameObject.Find ("BattleCanvas/BattleScroll/content/0/Enemy").GetComponent<RectTransform>().GetComponent<enemy>().LoadEnemy();


	}


	void Update () {

	}


	/// <summary>
	/// Parents a spawned hero under the shared heros object, mirrors it with a negative x scale and
	/// names it after its zero-based id. It then loops frames 9, 10, 11, 10 of that hero's sprite
	/// row as a back-and-forth cycle.
	/// </summary>
	void AttachMoveHero(GameObject hero,int p) {
		hero.transform.SetParent (heros.transform,false);
		hero.transform.localScale = new Vector3(-80f,80f);
		hero.name=string.Empty + (p-1);

		SpriteAnimation anim = hero.GetComponent<SpriteAnimation>();
		anim.clips.Clear();
		anim.clips =new List<Sprite>();
		anim.clips.Add(General.heros[p-1,9]);
		anim.clips.Add(General.heros[p-1,10]);
		anim.clips.Add(General.heros[p-1,11]);
		anim.clips.Add(General.heros[p-1,10]);
		anim.isFinish =false;
		anim.isLoop =true;
	}

	int PartyHeroCheck(int dr) {
		int id = 0;
		id=dr;
		if(id==0) id=0;
		return id;
	}

}
