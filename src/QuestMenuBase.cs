using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class QuestMenuBase : MonoBehaviour {


	public static List<int> id = new List<int>();//ID
	public static List<string> nm = new List<string>();//クエスト名
	public static List<string> t = new List<string>();//時間
	public static List<int> go = new List<int>();//クエストGO
	public static List<int> goparty = new List<int>();//GO時のパーティ
	public static List<string> rt = new List<string>();//戻る時間
	public static List<int>	rank = new List<int>();
	public static int Quest;				//選んだクエスト
	public static int QuestNum;
	public static int QuestGo;
	// Use this for initialization
	void Start () {

		if(General.heros[0,0] == null){
			General.HeroLoad();
		}

		QuestGo	=	0;
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_quest");
		SqliteDatabase sqlDB    = new SqliteDatabase("GameMaster.db");
		string sql              = "select * from Quest";
		var reader              = sqlDB.ExecuteQuery(sql);
		int i=0;
		id.Clear();
		nm.Clear();
		t.Clear();
		go.Clear();
		goparty.Clear();
		rt.Clear();
		rank.Clear();
		foreach(DataRow reader2 in reader.Rows){
			id.Add((int)reader2["id"]);
			nm.Add((string)reader2["Name"]);
			t.Add((string)reader2["Time"]);
			go.Add((int)reader2["Go"] == 1 && DateTime.ParseExact((string)reader2["Return"], "yyyy/MM/dd HH:mm", null) <= DateTime.Now ? 2 : (int)reader2["Go"]);
			goparty.Add((int)reader2["GoParty"]);
			rt.Add((string)reader2["Return"]);
			rank.Add((int)reader2["Rank"]);
			i++;
		}
		QuestNum=i;
	}
	void Update () {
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
