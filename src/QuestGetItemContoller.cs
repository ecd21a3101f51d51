/*
 * Rolls the reward items for the selected quest, saves each one as a new row in the item table and
 * lays out one display entry per item. LoadItemList clears the twelve shared static lists. For
 * each item it draws a rank from a table that depends on the quest, a type number from 1 to 7, a
 * random row of that type's table, and, for type number 6 only, a skill and a skill level. It
 * appends the row's data to the lists at the same index. The lists and max are public static, so
 * the results can still be read after the method returns.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class QuestGetItemContoller : MonoBehaviour {

	/// <summary>
	/// Parallel lists: entry i of each list describes the i-th rolled item.
	/// </summary>
	public static List<int>		itemid 		= new List<int>();
	public static List<int>		itemLv 		= new List<int>();
	public static List<int>		itemPlus 	= new List<int>();
	public static List<int>		itemPlusNum = new List<int>();
	public static List<string>	itemSrc		= new List<string>();
	public static List<string>	itemName	= new List<string>();
	public static List<int>		itemNum		= new List<int>();
	public static List<string>	itemType		= new List<string>();
	public static List<int>		itemTypeNum	= new List<int>();
	public static List<int>		itemRank	= new List<int>();
	public static List<int>		itemSkillID = new List<int>();
	public static List<int>		itemSkillLV	= new List<int>();
	/// <summary>
	/// Set to the number of rolled items at the end of LoadItemList.
	/// </summary>
	public static int		max			= 5;
	/// <summary>
	/// Prefab copied once per rolled item under this object.
	/// </summary>
	public RectTransform p;

	void Start () {
		// Type 1 takes the item count from QuestComplete.num.
		LoadItemList (1);
	}

	/// <summary>
	/// クエストアイテム獲得のIDを設定する
	/// </summary>
	///<param name="type">1ならクエスト完了時の個数、それ以外は1個</param>
	public void LoadItemList(int type) {

		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string sql = string.Empty;

		int quest = QuestMenuBase.Quest;
		// With no quest chosen (0), the quest is treated as quest 1, which uses the lowest rank
		// table.
		if (quest == 0) quest = 1;

		itemid.Clear();
		itemLv.Clear();
		itemPlus.Clear();
		itemPlusNum.Clear();
		itemSrc.Clear();
		itemName.Clear();
		itemNum.Clear();
		itemType.Clear();
		itemTypeNum.Clear();
		itemRank.Clear();
		itemSkillID.Clear();
		itemSkillLV.Clear();


		string		itemstr	= string.Empty;
		int	ram	= 0;
		int	num= 0;
		// A count of zero or less skips the loop and shows the nothing-obtained text.
		if (type == 1) {
			num=QuestComplete.num;
		} else {
			num=1;
		}

		//リストをアイテムの個数分まわす。
		for (int i=0; i<num; i++) {

			//アイテムの抽選。
			int	itemran	=	Random.Range (0, 1000);	//	0〜999

			int	rankran=0;

			// The roll is 0 to 999 and each band's bound is inclusive, so for quests 1 and 2 the
			// values 0–700 give rank 0 (70.1%), 701–880 give rank 1, 881–980 give rank 2 and
			// 981–999 give rank 3.
			if (quest <= 2) {
				if (itemran <= 700) {
					rankran = 0;
				} else if (itemran <= 880) {
					rankran = 1;
				} else if (itemran <= 980) {
					rankran = 2;
				} else {
					rankran = 3;
				}
			} else if (quest <= 5) {
				if (itemran <= 600) {
					rankran = 0;
				} else if (itemran <= 850) {
					rankran = 1;
				} else if (itemran <= 950) {
					rankran = 2;
				} else if (itemran <= 990) {
					rankran = 3;
				} else {
					rankran = 4;
				}
			} else if (quest <= 8) {
				if (itemran <= 500) {
					rankran = 2;
				} else if (itemran <= 780) {
					rankran = 3;
				} else if (itemran <= 900) {
					rankran = 4;
				} else if (itemran <= 960) {
					rankran = 5;
				} else if (itemran <= 990) {
					rankran = 6;
				} else {
					rankran = 7;
				}
			} else if(quest <= 11) {
				if (itemran <= 550) {
					rankran = 3;
				} else if (itemran <= 780) {
					rankran = 4;
				} else if (itemran <= 885) {
					rankran = 5;
				} else if (itemran <= 945) {
					rankran = 6;
				}else if (itemran <= 980) {
					rankran = 7;
				}else if (itemran <= 995) {
					rankran = 8;
				} else {
					rankran = 9;
				}
			} else {
				if (itemran <= 550) {
					rankran = 4;
				} else if (itemran <= 780) {
					rankran = 5;
				} else if (itemran <= 885) {
					rankran = 6;
				} else if (itemran <= 945) {
					rankran = 7;
				}else if (itemran <= 980) {
					rankran = 8;
				}else if (itemran <= 995) {
					rankran = 9;
				} else {
					rankran = 10;
				}
			}
			
			// The type number is 1 to 7 and is matched against the Common.ItemType values to pick
			// the table name; any value without a case falls back to weapon.
			itemran	=	Random.Range (0, 7) + 1;
			
			switch (itemran) {
				case (int)Common.ItemType.helm:
					itemstr = "helm";
					break;
				
				case (int)Common.ItemType.ARMOR:
					itemstr = "armor";
					break;
				
				case (int)Common.ItemType.SHIELD:
					itemstr = "shield";
					break;
				
				case (int)Common.ItemType.shoes:
					itemstr = "shoes";
					break;
				
				case (int)Common.ItemType.globe:
					itemstr = "globe";
					break;
				
				case (int)Common.ItemType.accesory:
					itemstr = "accesory";
					break;
				
				case (int)Common.ItemType.weapon:
					itemstr = "weapon";
					break;
				default:
					itemstr = "weapon";
					break;
			}
			
			//アイテム抽選用リストにつめない。
			List<int>  ramItem = new List<int>();
			ramItem.Clear();
			int	ramiteml	= 0;
			// For type number 6 the query takes every id in that table whatever its rank; other
			// types take only the ids whose rank equals the rolled rank.
			if (itemran == 6) {
				sql   = "select id from "+itemstr;
				
			}else {
				sql   = "select id from "+itemstr+" where rank="+rankran;
				
			}
			var table   = sqlDB.ExecuteQuery(sql);
			foreach (DataRow row in table.Rows) {
				ramItem.Add ((int)row[  "id"  ]);
				ramiteml++;
			}
			// Picks one index from the matched ids; sql is then rebuilt to fetch that item's full
			// row.
			ram = Random.Range (0, ramiteml);

			try{
				sql   = "select * from " +itemstr+ " where id="+ramItem[ram];
			}catch(System.Exception e){
				Debug.Log(e);
			}

			//スキルの抽選
			int	itemSkillID	= 0;
			int	itemSkillLv	= 0;

			// Only type number 6 gets a skill; every other item stores skill id 0 and level 0.
			if (itemran == 6) {
				int	skillLvRank = 0;
				Debug.Log ("rank:"+rankran);
				// Maps rank to a skill tier: ranks 0–2 give 1, 3–4 give 2, 5–6 give 3, 7–8 give 4
				// and 9–10 give 5.
				switch(rankran){
					case 0:
					skillLvRank = 1;
					break;
					
					case 1:
					skillLvRank = 1;
					break;
					
					case 2:
					skillLvRank = 1;
					break;
					
					case 3:
					skillLvRank = 2;
					break;
					
					case 4:
					skillLvRank = 2;
					break;
					
					case 5:
					skillLvRank = 3;
					break;
					
					case 6:
					skillLvRank = 3;
					break;
					
					case 7:
					skillLvRank = 4;
					break;
					
					case 8:
					skillLvRank = 4;
					break;
					
					case 9:
					skillLvRank = 5;
					break;
					
					case 10:
					skillLvRank = 5;
					break;
				}
				// Numbers 10 and 11 give the fixed ids 46 and 47 and force tier 1; numbers 1–9
				// give id = number × tier, so number 4 at rank 5 (tier 3) gives skill id 12.
				int	skillNoRank = Random.Range (1, 12);	//	1〜11
				if (skillNoRank >= 10) {
					skillLvRank = 1;
				}

				if (skillNoRank>=10) {
					switch(skillNoRank){
						case 10:
							itemSkillID=46;
							break;
						case 11:
						itemSkillID=47;
							break;
						case 12:
						itemSkillID=48;
							break;

					}
				} else {
					itemSkillID = skillNoRank * skillLvRank;
				}

				Debug.Log ("skillid:" + itemSkillID);
				
				// The roll is 0 to 29999, checked against rising thresholds: only 10 values give
				// level 20, and every roll from 15000 up (half of them) gives level 1.
				int	randomlv	=	Random.Range (0, 30000);
				
				if (randomlv < 10) {
					itemSkillLv = 20;	//0.03%
				} else if (randomlv < 30) {
					itemSkillLv = 19;	//0.07%
				} else if (randomlv < 70) {
					itemSkillLv = 18;	//0.13%
				} else if (randomlv < 160) {
					itemSkillLv = 17;
				} else if (randomlv < 300) {
					itemSkillLv = 16;
				} else if (randomlv < 500) {
					itemSkillLv = 15;
				} else if (randomlv < 750) {
					itemSkillLv = 14;
				} else if (randomlv < 1050) {
					itemSkillLv = 13;
				} else if (randomlv < 1500) {
					itemSkillLv = 12;
				} else if (randomlv < 2000) {
					itemSkillLv = 11;
				} else if (randomlv < 2600) {
					itemSkillLv = 10;
				} else if (randomlv < 3300) {
					itemSkillLv = 9;
				} else if (randomlv < 4000) {
					itemSkillLv = 8;
				} else if (randomlv < 4800) {
					itemSkillLv = 7;
				} else if (randomlv < 5800) {
					itemSkillLv = 6;
				} else if (randomlv < 7400) {
					itemSkillLv = 5;
				} else if (randomlv < 9200) {
					itemSkillLv = 4;
				} else if (randomlv < 11200) {
					itemSkillLv = 3;
				} else if (randomlv < 15000) {
					itemSkillLv = 2;
				} else {
					itemSkillLv = 1;
				}
			}

			// Each returned row is appended to all lists at once, with this pass's type name and
			// type number; armour types store their defence in itemNum and weapons store their
			// attack.
			var itemTable   = sqlDB.ExecuteQuery(sql);
			foreach (DataRow itemRow in itemTable.Rows) {
				itemid.Add ((int)itemRow[   "id"  ]); 
				string itemSrc2=(string)itemRow[   "src"  ];
				// Drops the .png extension so the stored value is the bare image name.
				itemSrc2=itemSrc2.Replace(".png",string.Empty);
				itemSrc.Add (itemSrc2);
				itemName.Add ((string)itemRow[   "name"  ]); 
				if(itemstr!="weapon"){
					itemNum.Add ((int)itemRow["defence"]);
				}else{
					itemNum.Add ((int)itemRow["attack"]); 
				}
				itemRank.Add ((int)itemRow["rank"]);
				itemType.Add(itemstr);
				itemTypeNum.Add(itemran);
				QuestGetItemContoller.itemSkillID.Add(itemSkillID);
				QuestGetItemContoller.itemSkillLV.Add(itemSkillLv);
			}

			//アイテムをＤＢに格納する。
			sql   = "select max(id) as id from item";

			// The new item id is the current maximum plus one, e.g. 41 becomes 42; if there are no
			// rows, or the value can't be cast to int, maxid stays or resets to 0 and the new id
			// is 1.
			var maxTable   = sqlDB.ExecuteQuery(sql);
			int	maxid	=	0;
			try{
				foreach (DataRow maxRow in maxTable.Rows) {
					maxid	=	(int)maxRow["id"];
				}
			}catch(System.Exception e){
				Debug.Log(e);
				maxid	=	0;
			}
			
			

			++maxid;

			sql	=	"insert into item (id,type,typeid,lv,plus,skillid,skilllv,equip)";
			// Reads index i from the lists, which lines up with this pass only when every earlier
			// pass added exactly one row; the new item starts at level 1, plus 0 and unequipped.
			sql	+=	" values("+maxid+","+itemTypeNum[i]+","
					+" "+itemid[i]+",1,0,"+QuestGetItemContoller.itemSkillID[i]+","+QuestGetItemContoller.itemSkillLV[i]+",0)";
			sqlDB.ExecuteQuery(sql);

			// A positive achievement number from General.GetItemAchievement triggers that
			// achievement.
			int achievementNo = General.GetItemAchievement(itemTypeNum[i],itemid[i]);
			if( achievementNo > 0 ){
				General.achievement (achievementNo);
			}


		}
		max = num;
		Text	t	=	GameObject.Find("Canvas/Panel/item").GetComponent<Text>();
		if (num <= 0) {
			t.text	=	num+"不能得到物品･･･\r\r\r\r\r\r\r\r\r";
		} else {
			t.text	=	num+"个物品　得到了！\r\r\r";
		}
		for(int i = 0; i <num ;i++){
			// Creates one entry per item, named "0" up to num−1; SetParent with false keeps the
			// prefab's local layout.
			RectTransform item = Instantiate(p);
			item.SetParent(transform, false);
			item.name	=	""+i;
		}
	}
}
