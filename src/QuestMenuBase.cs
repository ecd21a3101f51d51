/*
 * Loads every Quest row into parallel static lists, indexed by row order, and stores the row count
 * in QuestNum. It also keeps an on-screen clock updated. go holds the Go column, except that 1
 * becomes 2 once the Return time has passed, which marks the quest as finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class QuestMenuBase : MonoBehaviour {


	public static List<int> id = new List<int>();//ID
	public static List<string> questName = new List<string>();//クエスト名
	public static List<string> questTime = new List<string>();//時間
	public static List<int> go = new List<int>();//クエストGO
	public static List<int> goparty = new List<int>();//GO時のパーティ
	public static List<string> returnTime = new List<string>();//戻る時間
	public static List<int>	rank = new List<int>();
	public static int Quest;				//選んだクエスト
	public static int QuestNum;
	public static int QuestGo;
	// Use this for initialization
	void Start () {

		// Heroes are loaded only when the first slot is empty, so coming back to this scene
		// doesn't load them again.
		if(General.heros[0,0] == null){
			General.HeroLoad();
		}

		QuestGo	=	0;
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_quest");
		SqliteDatabase sqlDB    = new SqliteDatabase("GameMaster.db");
		string sql              = "select * from Quest";
		var table               = sqlDB.ExecuteQuery(sql);
		int i=0;
		id.Clear();
		questName.Clear();
		questTime.Clear();
		go.Clear();
		goparty.Clear();
		returnTime.Clear();
		rank.Clear();
		foreach(DataRow row in table.Rows){
			id.Add((int)row["id"]);
			questName.Add((string)row["Name"]);
			questTime.Add((string)row["Time"]);
			// Return is parsed only for rows with Go 1, and it must match "yyyy/MM/dd HH:mm" or
			// ParseExact throws; a Return earlier than now turns Go 1 into 2.
			go.Add((int)row["Go"] == 1 && DateTime.ParseExact((string)row["Return"], "yyyy/MM/dd HH:mm", null) <= DateTime.Now ? 2 : (int)row["Go"]);
			goparty.Add((int)row["GoParty"]);
			returnTime.Add((string)row["Return"]);
			rank.Add((int)row["Rank"]);
			i++;
		}
		QuestNum=i;
	}
	void Update () {
		// Starts a new coroutine every frame, and each one sets the text at once, so the clock
		// refreshes every frame; the one-second wait only delays the coroutine's end.
		StartCoroutine ("nowTime");
	}

	/// <summary>
	/// 時間をリアルタイムで表示させる。
	/// </summary>
	IEnumerator nowTime(){

		Text	time	=	GameObject.Find("Canvas/Text").GetComponent<Text>();
		time.text = DateTime.Now.ToString ("yyyy/MM/dd HH:mm");
		yield return new WaitForSeconds(1.0f);
		
	}

}
