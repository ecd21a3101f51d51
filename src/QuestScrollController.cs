/*
 * Builds the quest list: one button per quest from 1 to QuestNum, named by its number so QuestMenu
 * can parse it back, and filled from the QuestMenuBase lists. Those lists must be loaded before
 * this Start runs. Quests with go above 0 also show their return time and status text, plus the
 * heroes of the party that was sent, looked up by id in the party table.
 */
using UnityEngine;
using System.Linq;
using LitJson;
using UnityEngine.UI;

public class QuestScrollController : MonoBehaviour {
	[SerializeField]
	//ボタン
	private RectTransform prefab;
	
	void Start () {
		for(int i = 1; i <=QuestMenuBase.QuestNum ;i++){
			RectTransform item = Instantiate(prefab);
			item.SetParent(transform, false);
			item.name	=	""+i;
			Text	QuestNum	=	item.FindChild("QuestNum").GetComponent<Text>();
			QuestNum.text	=	"任务:\r\r\r" + i.ToString() ;
			Text	QuestTitle	=	item.FindChild("QuestTitle").GetComponent<Text>();
			QuestTitle.text	= ""+QuestMenuBase.questName[i-1];
			Text	QuestTime	=	item.FindChild("QuestTime").GetComponent<Text>();
			// go 1 or 2 shows the return time, also in RetuenDate; go 0 shows the required time.
			if(QuestMenuBase.go[i-1]>=1){
				QuestTime.text	= "返回时间:"+QuestMenuBase.returnTime[i-1];
				Text returnDate 	= item.FindChild("RetuenDate").GetComponent<Text>();
				returnDate.text	= ""+QuestMenuBase.returnTime[i-1];
			}else{
				QuestTime.text	= "所要時間:"+QuestMenuBase.questTime[i-1];
			}
			Text	Rank = item.FindChild("QuestRANK").GetComponent<Text>();
			Rank.text	= "任务等级 ☆\r\r\r\r\r\r"+QuestMenuBase.rank[i-1];
			if(QuestMenuBase.go[i-1] >0){
				SqliteDatabase sqlDB    = new SqliteDatabase("GameMaster.db");
				string sql              = "select * from party where id="+QuestMenuBase.goparty[i-1];
				var table               = sqlDB.ExecuteQuery(sql);
				foreach(DataRow row in table.Rows){
					int id	=	(int)row["id"];
					int p1 = 0;
					int p2 = 0;
					int p3 = 0;
					int p4 = 0;
					int p5 = 0;
					// Null slot columns leave the member at 0.
					if(row["p1"] != null){
						p1	=	(int)row["p1"];
					}
					if(row["p2"] != null){
						p2	=	(int)row["p2"];
					}
					if(row["p3"] != null){
						p3	=	(int)row["p3"];
					}
					if(row["p4"] != null){
						p4	=	(int)row["p4"];
					}
					if(row["p5"] != null){
						p5	=	(int)row["p5"];
					}
				
					// p1 is always placed; p2 to p5 are placed only when non-zero.
					HeroSet(p1,1,item);
					if(p2 != 0){
						HeroSet (p2,2,item);
					}
					if(p3 != 0){
						HeroSet (p3,3,item);
					}
					if(p4 != 0){
						HeroSet (p4,4,item);
					}
					if(p5 != 0){
						HeroSet (p5,5,item);
					}
				
				}
			}
			if(QuestMenuBase.go[i-1]==1){
				Text	QuestAction = item.FindChild("QuestAction").GetComponent<Text>();
				QuestAction.text	= "任务进行中\r\r";
			}else if(QuestMenuBase.go[i-1]==2){
				Text	QuestAction= item.FindChild("QuestAction").GetComponent<Text>();
				QuestAction.text	= "任务结束！\r\r";
			}else{
				Text	QuestAction= item.FindChild("QuestAction").GetComponent<Text>();
				QuestAction.text	= "";
			}



		}
	}
	private void HeroSet(int id ,int ct,RectTransform item){
		GameObject	hero	=	(GameObject)Resources.Load("Prefab/QuestMoveHero");
		Vector3 pos	=	new Vector3(0,
		            0);
		// The scale is set on the loaded prefab asset before it is copied, so each copy is 1.2
		// times size and mirrored on x.
		hero.transform.localScale	=	new Vector3(-1.2f,1.2f);
		GameObject	m = (GameObject)Instantiate (hero, pos, Quaternion.identity);
		// Named by id minus one, a zero-based hero index.
		m.name = ""+(id-1);

		Transform	t	=	item.transform.FindChild("HeroArray");
		m.transform.parent	=	t.transform;
	}

	private void Update () {

	}
}
