/*
 * Builds the skill upgrade list when the object wakes. Awake clears nine parallel static lists. It
 * fills them first with the base's skills (hid 0) in hero_skill order, then with the skills of
 * heroes above level 0, ordered by hero and row. It then creates one prefab row per index, so
 * index i in every list and the row named i describe the same skill.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using System.Numerics;

public class ScrollController : MonoBehaviour {
	

	public static List<int>	HeroIds		=	new List<int>();//レベル0以上のキャラID
	public static List<int>	SkillIds	=	new List<int>();//セットしているスキルID
	public static List<int>	HeroSkillIds=	new List<int>();//セットしているスキルのテーブルID
	public static List<BigInteger>	price =	new List<BigInteger>();	//スキルを買う値段
	public static List<string>SkillName	=	new List<string>();		//スキルの名前
	public static List<int>	SkillLv		=	new List<int>();		//スキルのＬｖ
	public static List<string>SkillDesc	=	new List<string>();		//スキルの説明
	public static List<int>	SkillMax	=	new List<int>();		//スキルのＬｖＭＡＸ
	public static List<BigInteger>	skillGold	=	new List<BigInteger>();		//アップ金額用

	[SerializeField]
	//ボタン
	private RectTransform prefab;
	 
	void Awake()
	{
		SqliteDatabase sqlDB    = new SqliteDatabase("GameMaster.db");
		HeroIds.Clear();
		SkillIds.Clear();
		HeroSkillIds.Clear();
		price.Clear();
		SkillName.Clear();
		SkillLv.Clear();
		SkillDesc.Clear();
		SkillMax.Clear();
		skillGold.Clear();

		//活動拠点内のスキルの情報を集める。
		string sql              = "SELECT skill.name, hero_skill.lv, skill.num, desc, hero_skill.id as hsid, hero_skill.sid, hero_skill.hid,skill.prise,skill.max " +
		         " FROM hero_skill INNER JOIN " +
		         " skill ON hero_skill.sid = skill.id " +
		         " WHERE (((hero_skill.hid)=0)) "+
		         " ORDER BY hero_skill.id";

		var table               = sqlDB.ExecuteQuery(sql);
		foreach(DataRow row in table.Rows){
			HeroIds.Add((int)row["hid"]);
			SkillIds.Add((int)row["sid"]);
			HeroSkillIds.Add((int)row["hsid"]);
			SkillName.Add((string)row["name"]);
			SkillLv.Add((int)row["lv"]);

			if((int)row["sid"] == 52){
				// Skill 52's price grows with General.Dimengeion as base × (Dimengeion + 10) / 10,
				// truncated; base 100 with Dimengeion 5 gives 150, used for both price and
				// skillGold whatever the level.
				int p = General.Dimengeion + 10;
				int basePrice = (int)row["prise"];
				BigInteger skillPrice	= basePrice;
				skillPrice = skillPrice * p / 10;
				Debug.Log(""+skillPrice);
				skillGold.Add (skillPrice);
				price.Add(skillPrice);
			}else{
				// Other skills get their upgrade cost from General.roop with the base price, the
				// current level and 1.2, while price keeps the base value.
				skillGold.Add(General.roop(new BigInteger(""+(int)row["prise"]),(int)row["lv"],1.2f ));
				price.Add((int)row["prise"]);
			}
			SkillDesc.Add((string)row["desc"]);
			SkillMax.Add((int)row["max"]);
		}
		table  =   null;
		//ヒーローのスキル 活動拠点内
		sql     =   "SELECT Hero.id, skill.name, hero_skill.lv, desc,hero_skill.id as hsid,sid,prise,max " +
		        " FROM (Hero INNER JOIN hero_skill ON Hero.id = hero_skill.hid) INNER JOIN " +
		        "  skill ON hero_skill.sid = skill.id "+
		        " WHERE (((hero_skill.sid)>0) AND Hero.lv>0) "+
		        " ORDER BY Hero.id, hero_skill.id";


		table  =   sqlDB.ExecuteQuery(sql);
		foreach(DataRow row in table.Rows){
			HeroIds.Add((int)row["id"]);
			SkillIds.Add((int)row["sid"]);
			HeroSkillIds.Add((int)row["hsid"]);
			price.Add((int)row["prise"]);
			SkillName.Add((string)row["name"]);
			SkillLv.Add((int)row["lv"]);
			SkillDesc.Add((string)row["desc"]);
			SkillMax.Add((int)row["max"]);
			skillGold.Add(General.roop(new BigInteger(""+(int)row["prise"]),(int)row["lv"],1.2f ));
		}
		

		BigInteger	big	=	0;
		//リストをアイテムの個数分まわす。
		for(int i = 0; i < HeroIds.Count ;i++){
			
			//アイテムを作成　大きさを調整　親をキャンバスに設定
			RectTransform item = Instantiate(prefab);
			item.SetParent(transform, false);
			// Each copy is activated, so a row shows even if the prefab is inactive.
			item.gameObject.SetActive(true);
			item.name	=	""+i;

			//名前の設置
			item.transform.FindChild("TextName").GetComponent<Text>().text	="" + SkillName[i]+" Lv:"+SkillLv[i];
			//説明文の設置
			item.transform.FindChild("TextDesc").GetComponent<Text>().text	=	""+SkillDesc[i];
			//値段の設置
			item.transform.FindChild("LvlGold").GetComponent<Text>().text	=	"Gold:"+General.StringFormat(skillGold[i]);

			//MAXレベルならレベルアップボタンを消す
			if(SkillLv[i]>= SkillMax[i]){
				item.transform.FindChild("btnLvUP").gameObject.SetActive(false);
				item.transform.FindChild("btnLvUP10").gameObject.SetActive(false);
			}
			//MAXレベルが１なら表示させない。
			if(SkillMax[i]==1){
				item.transform.FindChild("btnLvUP10").gameObject.SetActive(false);
			}
		}

	}
	// Update is called once per frame
	void Update () {
		
	}
    
}
