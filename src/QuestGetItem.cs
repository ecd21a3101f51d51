/*
 * Fills one reward-item entry from QuestGetItemContoller's static arrays. The index into those
 * arrays is this object's name parsed as an int. The item's type number selects both its sprite
 * folder and the bracketed part label in its name. Type number 7 shows the attack value and type
 * number 6 shows a skill name with its level; any other type shows the defence value.
 */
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
		int index = int.Parse (transform.name);
		string typeName = null;
		string partName = null;
		GameObject target = GameObject.Find ("Canvas/Panel/Panel/Scroll Content/Item/Button");
		// A type number not listed here leaves both strings null, which concatenate as empty: the
		// label shows 【】 and the icon path gets an empty folder.
		switch (QuestGetItemContoller.itemTypeNum[index]) {
		case (int)Common.ItemType.helm:
			typeName = "helm"; partName="头";
			break;
		case (int)Common.ItemType.ARMOR:
			typeName = "armor";partName="铠";
			break;
		case (int)Common.ItemType.SHIELD:
			typeName = "shield";partName="盾";
			break;
		case (int)Common.ItemType.shoes:
			typeName = "shoes";partName="脚";
			break;
		case (int)Common.ItemType.globe:
			typeName = "globe";partName="手";
			break;
		case (int)Common.ItemType.accesory:
			typeName = "accesory";partName="装饰";
			break;
		case (int)Common.ItemType.weapon:
			typeName = "weapon"; partName="武器";
			break;
		}
		
		string strItemName = "【" + partName + "】" + QuestGetItemContoller.itemName [index] + "Lv:1";
		ItemName.text = strItemName;
		string txt = string.Empty;
		if (QuestGetItemContoller.itemTypeNum [index] == 7) {
			txt = "攻击力:" + QuestGetItemContoller.itemNum [index];
		} else if(QuestGetItemContoller.itemTypeNum[index] == 6){
			// The skill name is looked up by itemSkillID in the skill table.
			string sql = "select * from skill where id=" + QuestGetItemContoller.itemSkillID [index];
			SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
			var data = sqlDB.ExecuteQuery(sql);
			string strDB = string.Empty;
			// If several rows match, the last one's name is kept; if none match, the name stays
			// empty.
			foreach(DataRow dr2 in data.Rows)
			{
				strDB = (string)dr2["name"];
			}	
			txt = "技能:\r" + strDB + " Lv:" + QuestGetItemContoller.itemSkillLV[index];
		}else {
			txt = "防御力:" + QuestGetItemContoller.itemNum [index];
		}
		ItemNum.text = txt;
		id.text = "" + QuestGetItemContoller.itemid[index];
		string path = "sprite/item/" + typeName + "/" + QuestGetItemContoller.itemSrc [index];
		uiIcon.sprite = Resources.Load<Sprite>(path);

	}
}
