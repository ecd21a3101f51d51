/*
 * Settles a finished quest. It sums the sent party's atk, def and sch into General's totals, then
 * rolls for success. It grants gold and exp scaled by those totals, picks a reward count into the
 * static num and shows the party's victory or defeat animation. The totals must be summed before
 * the success rate and rewards are computed, because both read them. The quest's row is reset only
 * at the end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Data;
using System.Numerics;

public class QuestComplete : MonoBehaviour {

	public RectTransform compText;
	private string[] letters;
	private string successText = "任务成功!\r\r\r\r\r\r\r\r\r";
	public static int num = 0;

	void Start () {
		int quest = QuestMenuBase.Quest;
		// Quest numbers start at 1, so goparty, rank's lookup and ctResult are all indexed with
		// quest-1.
		int party = QuestMenuBase.goparty[quest-1];
		
		//恒久极值の初期化
		General.TotalAtk = new BigInteger ("0");
		General.TotalDef = new BigInteger ("0");
		General.TotalSch = new BigInteger ("0");
		
		List<int> partyNums = new List<int> ();
		
		SqliteDatabase conn = new SqliteDatabase ("GameMaster.db");
		string sql = "select * from party where id="+party;
		DataTable partyDT = conn.ExecuteQuery (sql);
		// A zero in p1–p5 marks an empty slot, so only non-zero hero ids are collected, in slot
		// order.
		foreach (DataRow drp in partyDT.Rows) {
			if(drp["p1"] != null){
				if((int)drp["p1"] != 0){
					partyNums.Add((int)drp["p1"]);
				}
			}
			if(drp["p2"] != null){
				if((int)drp["p2"] != 0){
					partyNums.Add((int)drp["p2"]);
				}
			}
			if(drp["p3"] != null){
				if((int)drp["p3"] != 0){
					partyNums.Add((int)drp["p3"]);
				}
			}
			if(drp["p4"] != null){
				if((int)drp["p4"] != 0){
					partyNums.Add((int)drp["p4"]);
				}
			}
			if(drp["p5"] != null){
				if((int)drp["p5"] != 0){
					partyNums.Add((int)drp["p5"]);
				}
			}
			
		}
		//party の配列からから要素を取る
		for (int i = 0; i < partyNums.Count; i++) {
			if(partyNums[i] == 0)
			{
				partyNums.RemoveAt(i);
			}
		}

		for (int i=0;i<partyNums.Count;i++) {
			// GetStatus fills General.atk, def and sch for one hero. They are added right away,
			// before the next call overwrites them.
			General.GetStatus(partyNums[i]);
			General.TotalAtk += General.atk;
			General.TotalDef += General.def;
			General.TotalSch += General.sch;
		}
		//成功率
		int rank = QuestMenuBase.rank [quest-1];
		int[] rankResult = new int[15]{
			95,90,84,80,73,67,62,55,50,45,40,35,30,20,10
		};
		// Example: rank 0 gives 95*100 = 9500. A TotalSch of 20000 adds 200, making 9700, and
		// dividing by 100 gives 97. The roll is 0..99, so success covers 98 of the 100 values.
		BigInteger rankPer=new BigInteger(rankResult[rank]*100);		
		BigInteger successRate = rankPer + General.TotalSch/100;
		successRate /= 100;
		int roll = UnityEngine.Random.Range(0,100);
		int result = 0;
		if(successRate >= roll){
			result = 1;
			SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_quest_comp");
		}else{
			result = 0;
			SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_quest_faild");
		}
		//Goldの計算
		BigInteger ctGold=new BigInteger("0");
		BigInteger ctExp=new BigInteger("0");
		BigInteger[] ctResult = new BigInteger[15]{
			100,
			300,
			800,
			3200,
			5000,
			7200,
			12800,
			16200,
			20100,
			24600,
			35400,
			42200,
			59700,
			86700,
			106700
		};
		// Range(80,120) on ints yields 80..119, a multiplier of 0.80 to 1.19. For quest 1 with
		// TotalAtk 400 and rnd 110, gold is (100+400)*110/100 = 550.
		BigInteger rnd = new BigInteger(UnityEngine.Random.Range(80,120));
		ctGold = ctResult[quest-1] + General.TotalAtk;
		ctGold = (ctGold * rnd)/100;
		rnd = new BigInteger(UnityEngine.Random.Range(80,120));
		ctExp = ctResult[quest-1] + General.TotalDef;
		ctExp = (ctExp * rnd)/100;
		
		if(result == 1){
			GameObject.Find("Canvas/Panel/Gold").GetComponent<Text>().text = ""+General.StringFormat(ctGold)+" Gold";
			GameObject.Find("Canvas/Panel/Exp").GetComponent<Text>().text = ""+General.StringFormat(ctExp)+" Exp";
		}else{
			// A failure pays a third with integer division, so 550 becomes 183.
			ctGold /= 3; ctExp /= 3;
			GameObject.Find("Canvas/Panel/Gold").GetComponent<Text>().text = ""+General.StringFormat(ctGold)+" Gold";
			GameObject.Find("Canvas/Panel/Exp").GetComponent<Text>().text = ""+General.StringFormat(ctExp)+" Exp";
		}

		General.AddMoney(ctGold);
		General.AddExp(ctExp);
		int rn = UnityEngine.Random.Range(0,100);

		// The item-count thresholds widen with quest number. For quests 1–5, rn 0..30 gives 1,
		// 31..75 gives 2 and 76..99 gives 3. Later bands add a 4th and then a 5th item.
		if(quest <= 5){
			if(rn <= 30){
				num = 1;
			}else if(rn > 30 && rn <= 75){
				num = 2;
			}else{
				num = 3;
			}
		}else if(quest > 5 && quest <= 9){
			if(rn <= 25){
				num = 1;
			}else if(rn > 25 && rn <= 60){
				num = 2;
			}else if (rn > 60 && rn <= 85){
				num = 3;
			}else{
				num = 4;
			}
		}else {
			if(rn <= 15){
				num = 1;
			}else if(rn > 15 && rn <= 40){
				num = 2;
			}else if (rn > 40 && rn <= 75){
				num = 3;
			}else if (rn > 75 && rn <= 90){
				num = 4;
			}else{
				num = 5;
			}
		}
		if(result == 0){
			GameObject.Find("Canvas/QuestMes").gameObject.SetActive(false);
			// A failure drops two items and is clamped at zero, so 3 becomes 1 and 1 becomes 0.
			num -= 2;
			if(num <= 0){
				num = 0;
			}
		}else{
			GameObject.Find("Canvas/failure").gameObject.SetActive(false);
			StartCoroutine("PopupStart");
		}
		int heroCount =  partyNums.Count;
		float firstX = (heroCount - 1)*(0.125f);
		for (int t = 0; t < partyNums.Count; t++) {
			float x = firstX - (0.25f*t);
			// The loaded prefab's SpriteAnimation is edited before Instantiate, so each clone
			// copies the frames set for that hero.
			GameObject heroPref = (GameObject)Resources.Load("Prefab/AnimHero"); 
			RectTransform rect1 = heroPref.GetComponent<RectTransform>();
			SpriteRenderer sprit1 = rect1.GetComponent<SpriteRenderer>();
			int hn = partyNums[t];
			SpriteAnimation sp = rect1.GetComponent<SpriteAnimation>();
			sp.clips.Clear();
			sp.clips = new List<Sprite>();
			if(result == 1){
				// Hero ids start at 1 while General.heros rows start at 0. A success loops frames
				// 24, 25 and 26, holding 26; a failure plays frame 30 once.
				sp.clips.Add(General.heros[partyNums[t]-1,24]);
				sp.clips.Add(General.heros[partyNums[t]-1,25]);
				sp.clips.Add(General.heros[partyNums[t]-1,26]);	
				sp.clips.Add(General.heros[partyNums[t]-1,26]);	
				sp.clips.Add(General.heros[partyNums[t]-1,26]);	
				sp.isLoop = true;
			}else{
				sp.clips.Add(General.heros[partyNums[t]-1,30]);		
				sp.isLoop = false;
			}
			GameObject cont = GameObject.Find("Canvas/Heros").gameObject;
			var item = Instantiate(rect1); 
			// The negative x scale mirrors the sprite horizontally.
			item.transform.localScale = new Vector3(-103,103);
			item.transform.SetParent( cont.transform , false); 
			item.transform.name = "" + partyNums[t];
		}
		
		// Resets this quest's go, goparty and return columns, but only after the rewards have been
		// added.
		sql = "update Quest set go=0,goparty=0,return='' where id="+quest;
		conn.ExecuteQuery (sql);
	}
	/// <summary>
	/// Splits successText into one-character strings and spawns a compText for each under
	/// Canvas/QuestMes, 0.05 seconds apart. Each trailing carriage return also gets an object and a
	/// delay.
	/// </summary>
	private IEnumerator PopupStart()
	{

		Vector3 pos = new Vector3 (0.0f, 0.0f);
		Vector3 scale = new Vector3 (1, 1);
		letters = new string[successText.Length];
		for(int t = 0; t < successText.Length; t++){
			letters[t] = successText.Substring (t, 1);
		}
		for (int t = 0; t < letters.Length; t++) {
			var text = Instantiate (compText, pos, Quaternion.identity)as RectTransform; 
			Text g = text.GetComponent<Text>();
			GameObject questMes = GameObject.Find("Canvas/QuestMes"); 
			text.transform.SetParent(questMes.transform); 
			g.text = letters[t];
			text.transform.localScale = scale;
			yield return new WaitForSeconds(0.05f);
		}

	}
	// Update is called once per frame
	void Update () {
	
	}
}
