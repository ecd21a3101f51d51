using UnityEngine;
using UnityEngine.UI;
using System.Data;

public class QuestGetItem : MonoBehaviour {
	[SerializeField] Text ItemName;
	[SerializeField] Text ItemNum;
	[SerializeField] Text id;
	[SerializeField] Image uiIcon;

	// Use this for initialization
	void Start () {
		int th = int.Parse (transform.name);
		string typeName = null;
		string strt = null;
		GameObject target = GameObject.Find ("Canvas/Panel/Panel/Scroll Content/Item/Button");
		switch (QuestGetItemContoller.itemTypeNum[th]) {
		case 1:
			typeName = "helm"; strt="头";
			break;
		case 2:
			typeName = "armor";strt="铠";
			break;
		case 3:
			typeName = "shield";strt="盾";
			break;
		case 4:
			typeName = "shoes";strt="脚";
			break;
		case 5:
			typeName = "globe";strt="手";
			break;
		case 6:
			typeName = "accesory";strt="装饰";
			break;
		case 7:
			typeName = "weapon"; strt="武器";
			break;
		}
		
		string strItemName = "【" + strt + "】" + QuestGetItemContoller.itemName [th] + "Lv:1";
		ItemName.text = strItemName;
		string txt = string.Empty;
		if (QuestGetItemContoller.itemTypeNum [th] == 7) {
			string t1 = "攻击力:";
			int t2 = QuestGetItemContoller.itemNum [th];
			txt = t1 + t2;
		} else if(QuestGetItemContoller.itemTypeNum[th] == 6){
			string sql = "select * from skill where id=" + QuestGetItemContoller.itemSkillID [th];
			SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
			var data = sqlDB.ExecuteQuery(sql);
			string strDB = string.Empty;
			foreach(DataRow dr2 in data.Rows)
			{
				strDB = (string)dr2["name"];
			}	
			txt = "技能:\r" + strDB + " Lv:" + QuestGetItemContoller.itemSkillLV[th];
		}else {
			txt = "防御力:" + QuestGetItemContoller.itemNum [th];
		}
		ItemNum.text = txt;
		id.text = "" + QuestGetItemContoller.itemid[th];
		string ls = "sprite/item/" + typeName + "/" + QuestGetItemContoller.itemSrc [th];
		uiIcon.sprite = Resources.Load<Sprite>(ls);

	}
}
