/*
 * Prepares the confirmation screen for sending the party on page Party.PageCnt to quest
 * QuestMenuBase.Quest. It spawns each member's walking animation and fills the static PartyMember,
 * summing the members' atk, def and sch into General's totals. It then scales the quest's Time by
 * the search total and sets the static ReturnDate from the current clock. On Android, Escape goes
 * back only when the last recorded scene change is "party".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Data;
using System.Numerics;
using UnityEngine.Advertisements;

public class QuestConfirm : MonoBehaviour {

	private int PageCnt;
	public static List<int> PartyMember = new List<int>();
	public static string ReturnDate;

	void Start () {
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		if (General.heros [0, 0] == null) {
			// An empty first slot means hero sprites are not loaded yet.
			General.HeroLoad();
		}
		// PartyMember is static, so it is cleared to keep heroes from earlier visits out of the
		// list.
		PartyMember.Clear ();
		PageCnt = Party.PageCnt;
		SqliteDatabase conn = new SqliteDatabase ("GameMaster.db");
		
		string sql = "select * from party where id=" + PageCnt;
		DataTable Partydt = conn.ExecuteQuery (sql);
		General.TotalAtk = new BigInteger ("0");
		General.TotalDef = new BigInteger ("0");
		General.TotalSch = new BigInteger ("0");
		foreach (DataRow dr in Partydt.Rows) {
			int id = (int)dr ["id"];
			int p1 = 0, p2 = 0, p3 = 0, p4 = 0, p5 = 0;
			if (dr ["p1"] != null) {
				p1 = (int)dr ["p1"];
			}
			if (dr ["p2"] != null) {
				p2 = (int)dr ["p2"];
			}
			if (dr ["p3"] != null) {
				p3 = (int)dr ["p3"];
			}
			if (dr ["p4"] != null) {
				p4 = (int)dr ["p4"];
			}
			if (dr ["p5"] != null) {
				p5 = (int)dr ["p5"];
			}
			
			// Slot p1 is always shown, listed and counted, even when it is 0. Slots p2–p5 are used
			// only when non-zero.
			PartyIn (1, p1);
			PartyMember.Add(p1);
			
			General.GetStatus(p1);
			General.TotalAtk += General.atk;
			General.TotalDef += General.def;
			General.TotalSch += General.sch;
			if (p2 != 0) {
				PartyIn (2, p2);
				PartyMember.Add(p2);			
				General.GetStatus(p2);
				General.TotalAtk += General.atk;
				General.TotalDef += General.def;
				General.TotalSch += General.sch;
			}
			if (p3 != 0) {
				PartyIn (3, p3);
				PartyMember.Add(p3);			
				General.GetStatus(p3);
				General.TotalAtk += General.atk;
				General.TotalDef += General.def;
				General.TotalSch += General.sch;
			}
			if (p4 != 0) {
				PartyIn (4, p4);
				PartyMember.Add(p4);			
				General.GetStatus(p4);
				General.TotalAtk += General.atk;
				General.TotalDef += General.def;
				General.TotalSch += General.sch;
			}
			if (p5 != 0) {
				PartyIn (5, p5);
				PartyMember.Add(p5);			
				General.GetStatus(p5);
				General.TotalAtk += General.atk;
				General.TotalDef += General.def;
				General.TotalSch += General.sch;
			}
		}
		string sqlq = "select * from Quest where id="+QuestMenuBase.Quest;
		var dtq = conn.ExecuteQuery(sqlq);
		int id1 = 0;
		string questName = string.Empty;
		string questTime = string.Empty;
		foreach(DataRow dr in dtq.Rows)
		{
			id1 = (int)dr["id"];
			questName = (String)dr["Name"];
			questTime = (String)dr["Time"];
		}
		
		
		// BigInteger division truncates, so a TotalAtk of 12345 shows as 123.
		gameObject.transform.FindChild ("Atk").GetComponent<Text> ().text = "攻击力：" + General.TotalAtk/100;
		gameObject.transform.FindChild ("Def").GetComponent<Text> ().text = "防御力：" + General.TotalDef/100;
		gameObject.transform.FindChild ("Sch").GetComponent<Text> ().text = "探索力：" + General.TotalSch/100;
		
		double search = (double)(General.TotalSch/100);
		int hours,minutes,seconds;
		string[] sp = questTime.Split (":"[0]);
		hours = int.Parse (sp [0]);
		minutes = int.Parse (sp [1]);
		seconds = int.Parse (sp [2]);
		// Example: "01:00:00" is 3600 seconds. With a search of 50, 3600/150*100 = 2400 seconds. A
		// search of 0 keeps the quest's full duration.
		double totalSeconds = (double)hours * 3600 + (double)minutes * 60 + seconds;
		double divisor = search + 100;
		totalSeconds = totalSeconds / divisor;
		totalSeconds *= 100;
		int remaining = (int)totalSeconds;
		GameObject.Find("Canvas/returnSec").GetComponent<Text>().text = "" + (int)totalSeconds;
		// The scaled seconds are split back into hours, minutes and seconds, so 2400 becomes 0h
		// 40m 0s for the TimeSpan.
		hours = remaining / 3600;
		remaining -= hours * 3600;
		minutes = remaining / 60;
		remaining -= minutes * 60;
		seconds = remaining;
		
		System.DateTime dtNow = System.DateTime.Now;  // 現在日時取得
		TimeSpan ts = new TimeSpan (hours, minutes, seconds);
		DateTime end = dtNow + ts;

		// ReturnDate keeps only minute precision.
		ReturnDate = end.ToString("yyyy/MM/dd HH:mm");   // 出力書式を指定できる
		Text timeText = GameObject.Find ("Canvas/Time").GetComponent<Text>();
		timeText.text = "任务完成時間： \r\r" + ReturnDate;

		Debug.Log("" + SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1]);
	}
	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKey (KeyCode.Escape) && SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count-1] == "party"){
				SingletonMonoBehaviour< FadeManager >.Instance.ReturnLevel( 0.1f);
			}
		}

	}
	/// <summary>
	/// パーティのイン.
	/// </summary>
	public void PartyIn(int ct,int num){
		// The sprites loaded from sprite/hero/<num> need at least 12 entries, because frames 9,
		// 10, 11 and 10 are set as the prefab's looping clips. The prefab is then cloned, mirrored
		// and named by hero id under Canvas/PartyFrame/Heros.
		GameObject heroPref = (GameObject)Resources.Load("Prefab/AnimHero"); 
		RectTransform rect1 = heroPref.GetComponent<RectTransform>();
		SpriteRenderer sprit1 = rect1.GetComponent<SpriteRenderer>();
		int nummove = num - 1;

		Sprite[] sprites = Resources.LoadAll<Sprite>("sprite/hero/" + num);
		SpriteAnimation sp = rect1.GetComponent<SpriteAnimation>();
		sp.clips.Clear();
		sp.clips = new List<Sprite>();
		sp.clips.Add(sprites[9]);
		sp.clips.Add(sprites[10]);
		sp.clips.Add(sprites[11]);	
		sp.clips.Add(sprites[10]);	
		sp.isLoop = true;

		GameObject cont = GameObject.Find("Canvas/PartyFrame/Heros").gameObject;
		RectTransform item = Instantiate(rect1); 
		item.transform.localScale = new Vector3(-103,103);
		item.transform.name = "" + num;
		item.transform.SetParent( cont.transform , false);


	}
}
