using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using System.Numerics;

public class ScrollController : MonoBehaviour {
	

	public static List<int>	HeroIds		=	new List<int>();//レベル0以上のキャラID
	public static List<int>	SkillIds	=	new List<int>();//セットしているスキルID
	public static List<int>	HeroSkillIds=	new List<int>();//セットしているスキルのテーブルID
	public static List<BigInteger>	prise =	new List<BigInteger>();	//スキルを買う値段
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
		prise.Clear();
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

		var reader              = sqlDB.ExecuteQuery(sql);
		foreach(DataRow reader2 in reader.Rows){
			HeroIds.Add((int)reader2["hid"]);
			SkillIds.Add((int)reader2["sid"]);
			HeroSkillIds.Add((int)reader2["hsid"]);
			SkillName.Add((string)reader2["name"]);
			SkillLv.Add((int)reader2["lv"]);

			if((int)reader2["sid"] == 52){
				int p = General.Dimengeion + 10;
				int sprise = (int)reader2["prise"];
				BigInteger retPrise	= (BigInteger)sprise;
				retPrise = retPrise * (BigInteger)p / (BigInteger)10;
				Debug.Log(""+retPrise);
				skillGold.Add (retPrise);
				prise.Add(retPrise);
			}else{
				skillGold.Add(General.roop(new BigInteger(""+(int)reader2["prise"]),(int)reader2["lv"],1.2f ));
				prise.Add((BigInteger)(int)reader2["prise"]);
			}
			SkillDesc.Add((string)reader2["desc"]);
			SkillMax.Add((int)reader2["max"]);
		}
		reader  =   null;
		//ヒーローのスキル 活動拠点内
		sql     =   "SELECT Hero.id, skill.name, hero_skill.lv, desc,hero_skill.id as hsid,sid,prise,max " +
		        " FROM (Hero INNER JOIN hero_skill ON Hero.id = hero_skill.hid) INNER JOIN " +
		        "  skill ON hero_skill.sid = skill.id "+
		        " WHERE (((hero_skill.sid)>0) AND Hero.lv>0) "+
		        " ORDER BY Hero.id, hero_skill.id";


		reader  =   sqlDB.ExecuteQuery(sql);
		foreach(DataRow reader2 in reader.Rows){
			HeroIds.Add((int)reader2["id"]);
			SkillIds.Add((int)reader2["sid"]);
			HeroSkillIds.Add((int)reader2["hsid"]);
			prise.Add((BigInteger)(int)reader2["prise"]);
			SkillName.Add((string)reader2["name"]);
			SkillLv.Add((int)reader2["lv"]);
			SkillDesc.Add((string)reader2["desc"]);
			SkillMax.Add((int)reader2["max"]);
			skillGold.Add(General.roop(new BigInteger(""+(int)reader2["prise"]),(int)reader2["lv"],1.2f ));
		}
		

		BigInteger	big	=	(BigInteger)0;
		//リストをアイテムの個数分まわす。
		for(int i = 0; i < HeroIds.Count ;i++){
			
			//アイテムを作成　大きさを調整　親をキャンバスに設定
			RectTransform item = Instantiate(prefab);
			item.SetParent(transform, false);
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
