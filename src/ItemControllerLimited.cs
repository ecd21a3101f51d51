/*
 * Loads the player's items of the selected type from GameMaster.db into static parallel lists and
 * drives a scroll list bounded to that many rows. LoadItemList builds an ORDER BY from
 * General.SortIndex and first records which items heroes wear. It then queries the items
 * themselves and appends one entry per row to every list, so index n describes the same item in
 * each. max is set to the row count; OnPostSetupItems sizes the content from it, and OnUpdateItem
 * hides rows outside it and hands the rest to Item.UpdateItem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent (typeof(InfiniteScroll))]
public class ItemControllerLimited : MonoBehaviour, IInfiniteScrollSetup {
	/// <summary>
	/// All lists are filled together in LoadItemList and must stay the same length, because
	/// Item.UpdateItem reads every one of them at the same index.
	/// </summary>
	public static List<int> itemLv = new List<int>();			//アイテムのレベルを格納するリスト
	public static List<int> itemPlus = new List<int>();			//アイテムのプラスを格納するリスト
	public static List<string> itemSrc = new List<string>();	//アイテムの画像を格納するリスト
	public static List<string> itemName = new List<string>();	//アイテムの名前を格納するリスト
	public static List<int> itemNum = new List<int>();			//アイテムの数を格納するリスト
	public static List<string> itemType = new List<string>();	//アイテムのタイプを格納するリスト
	public static List<int> itemid = new List<int>();			//アイテム固有IDを格納するリスト
	public static List<int> itemequip = new List<int>();		//装備されているアイテム固有IDを格納するリスト
	public static List<int> itemequipHero = new List<int>();	//装備しているヒーロー固有IDを格納するリスト
	public static List<int> itemrank = new List<int>();			//アイテムのランクを格納するリスト
	public static List<string> itemSkillName = new List<string>();	//アイテムの持っている技能の名前を格納するリスト
	public static List<int> itemSkillLv = new List<int>();			//アイテムの持っている技能のLvを格納するリスト

	public static List<int> sellIds = new List<int>();			//一括売却したアイテム固有IDを格納するリスト

	[Range(1, 999), SerializeField]
	public static 	int max = 30;

 	void Start () {
		// The sell-all button stays visible only when the previous screen is ETC or ItemList, the
		// same condition under which Item rows offer selling.
		string scene = SceneChangeList.SceneChangeArray [SceneChangeList.SceneChangeArray.Count - 1];
		if (scene == "ETC" || scene == "ItemList") {
			// ここは一括売却ボタン表示
		} else {
			GameObject.Find ("Canvas/Panel/btnSell_All").gameObject.SetActive (false);
		}
		LoadItemList ();
	}

	public static void LoadItemList() {
		// A saved 0 falls back to LevelHigh; an index that matches no case leaves orderBy empty,
		// and the rows then come in database order.
		int itemindex = General.SortIndex;
		if (itemindex == 0)
			itemindex = (int)Common.SortIndex.LevelHigh;
		string orderBy = string.Empty;
		switch (itemindex) {
		case (int)Common.SortIndex.LevelHigh:
			orderBy = " order by lv DESC";
			break;
		case (int)Common.SortIndex.LevelLow:
			orderBy = " order by lv ASC";
			break;
		case (int)Common.SortIndex.DefenceHigh:
			// The stat sort differs by type: weapons sort by attack plus plus, accessories by
			// skill id, and all others by defence plus plus, matching the stat each row shows.
			if (General.SelectedItemType == (int)Common.ItemType.weapon) {
				orderBy = " order by plus+attack DESC";
			} else if (General.SelectedItemType == (int)Common.ItemType.accesory) {
				orderBy = " order by skill.id DESC";
			} else {
				orderBy = " order by plus+defence DESC";
			}
			break;
		case (int)Common.SortIndex.DefenceLow:
			if (General.SelectedItemType == (int)Common.ItemType.weapon) {
				orderBy = " order by plus+attack ASC";
			} else if (General.SelectedItemType == (int)Common.ItemType.accesory) {
				orderBy = " order by skill.id ASC";
			} else {
				orderBy = " order by plus+defence ASC";
			}
			break;
		case (int)Common.SortIndex.Rank:
			orderBy = " order by rank DESC";
			break;
		case (int)Common.SortIndex.RankLow:
			orderBy = " order by rank ASC";
			break;
		case (int)Common.SortIndex.NewItem:
			orderBy = " order by id DESC";
			break;
		case (int)Common.SortIndex.OldItem:
			orderBy = " order by id ASC";
			break;
		}

		var GameMasterDb = new SqliteDatabase ("GameMaster.db");
		string query;
		// Zero is replaced with the weapon type and written back to General, so later screens see
		// the same default.
		if (General.SelectedItemType == 0)
			General.SelectedItemType = (int)Common.ItemType.weapon;
		
		string itemTable = null;
		switch (General.SelectedItemType) {
		case(int)Common.ItemType.helm:
			itemTable = "helm";
			break;
		case(int)Common.ItemType.ARMOR:
			itemTable = "armor";
			break;
		case(int)Common.ItemType.SHIELD:
			itemTable = "shield";
			break;
		case(int)Common.ItemType.shoes:
			itemTable = "shoes";
			break;
		case(int)Common.ItemType.globe:
			itemTable = "globe";
			break;
		case(int)Common.ItemType.accesory:
			itemTable = "accesory";
			break;
		case(int)Common.ItemType.weapon:
			itemTable = "weapon";
			break;
		default:
			itemTable = "weapon";
			break;
		}

		// 装備しているモノを探す
		itemequip.Clear();
		itemequipHero.Clear();
		// Each hero column named after the table holds the id of the item worn in that slot, and 0
		// when the slot is empty; for example, hero 2 wearing weapon 15 adds 15 to itemequip and 2
		// to itemequipHero.
		query = "select id, " + itemTable + " as e from Hero where " + itemTable + ">0";
		DataTable dt = GameMasterDb.ExecuteQuery (query);
		foreach (DataRow row in dt.Rows) {
			itemequip.Add ((int)row ["e"]);
			itemequipHero.Add ((int)row ["id"]);
		}
		
		// Zero was replaced above, so only a negative type reaches the else branch and gives an
		// empty list.
		if (General.SelectedItemType > 0) {
			string DropItemTable = null;
			// 部位ごとに、検索内容を帰る。
			if (General.SelectedItemType == (int)Common.ItemType.weapon) {
				// 攻撃(武器)
				query  = "SELECT item.id, item.type, item.typeid, item.lv, item.plus, weapon.src, weapon.name,rank, weapon.attack, weapon.wtype, wtype.typename ";
				query += "FROM (item INNER JOIN weapon ON item.typeid = weapon.id) INNER JOIN wtype ON weapon.wtype = wtype.id ";
				query += "WHERE item.type=" + General.SelectedItemType + orderBy + ";";
			} else {
				DropItemTable = null;
				switch (General.SelectedItemType) {
				case(int)Common.ItemType.helm:
					DropItemTable = "helm";
					break;
				case(int)Common.ItemType.ARMOR:
					DropItemTable = "armor";
					break;
				case(int)Common.ItemType.SHIELD:
					DropItemTable = "shield";
					break;
				case(int)Common.ItemType.shoes:
					DropItemTable = "shoes";
					break;
				case(int)Common.ItemType.globe:
					DropItemTable = "globe";
					break;
				case(int)Common.ItemType.accesory:
					DropItemTable = "accesory";
					break;
				case(int)Common.ItemType.weapon:
					DropItemTable = "weapon";
					break;
				}

				if (General.SelectedItemType == (int)Common.ItemType.accesory) {
					// Accessories join skill to get the skill name and level; they have no lv,
					// rank or stat columns.
					query = "SELECT item.id, accesory.name,src, skill.name AS sname, item.skilllv FROM (item INNER JOIN accesory ON item.typeid = accesory.id) INNER JOIN skill ON item.skillid = skill.id WHERE (((item.type)=6))" + orderBy;
				} else {
					query  = "SELECT item.id, name, lv, defence, plus, src,typeid,rank ";
					query += "FROM " + DropItemTable + " INNER JOIN item ON " + DropItemTable + ".id = item.typeid ";
					query += "WHERE type=" + General.SelectedItemType + orderBy;
				}
			}
			// リストの初期化は共通。
			itemid.Clear ();
			itemLv.Clear ();
			itemPlus.Clear ();
			itemSrc.Clear ();
			itemName.Clear ();
			itemNum.Clear ();
			itemType.Clear ();
			itemrank.Clear ();
			itemSkillLv.Clear ();
			itemSkillName.Clear ();
			dt = GameMasterDb.ExecuteQuery (query);
			int j = 0;
			foreach (DataRow row in dt.Rows) {
				if (General.SelectedItemType == (int)Common.ItemType.accesory) {
					itemName.Add ((string)row ["name"]);
					itemSkillName.Add ((string)row ["sname"]);
					itemSkillLv.Add ((int)row ["skilllv"]);
					// Zeros and empty strings fill the columns that accessories lack, so every
					// list still gets one entry per row.
					itemLv.Add (0);
					itemid.Add ((int)row ["id"]);
					itemPlus.Add (0);
					DropItemTable = (string)row ["src"];
					// For example, a src of sword.png is stored as sword.
					DropItemTable = DropItemTable.Replace (".png", "");
					itemSrc.Add (DropItemTable);
					itemrank.Add (0);
					itemNum.Add (0);
					itemType.Add (string.Empty);
				} else {
					itemLv.Add ((int)row ["lv"]);
					itemid.Add ((int)row ["id"]);
					itemPlus.Add ((int)row ["plus"]);
					DropItemTable = (string)row ["src"];
					DropItemTable = DropItemTable.Replace (".png", "");
					itemSrc.Add (DropItemTable);
					itemName.Add ((string)row ["name"]);
					itemrank.Add ((int)row ["rank"]);
					if (General.SelectedItemType == (int)Common.ItemType.weapon) {
						// The stored stat is the base value plus plus; for example, attack 40 with
						// plus 5 stores 45, and armour uses defence the same way.
						itemNum.Add ((int)row ["attack"] + (int)row ["plus"]);
						itemType.Add ((string)row ["typename"]);
					} else {
						itemNum.Add ((int)row ["defence"] + (int)row ["plus"]);
						itemType.Add (string.Empty);
					}
				}
				j++;
			}
			// j counts the rows, so max equals the number of entries in every list.
			max = j;
		} else {
			max = 0;
		}
	}

	public void OnPostSetupItems ()
	{
		var infiniteScroll = GetComponent<InfiniteScroll> ();
		infiniteScroll.onUpdateItem.AddListener (OnUpdateItem);
		GetComponentInParent<ScrollRect> ().movementType = ScrollRect.MovementType.Elastic;
        RectTransform myRectTransform = GetComponent<RectTransform>();	// アイテムのdisPlayList（余分スクロールの部分）を動かしてるGameObjを取ってきて、
        Vector2 sd = myRectTransform.sizeDelta;							// 高さを取ってきて、
        // The content height is one row size per item, so ItemScale 100 and 30 items give 3000,
        // and the Elastic scroll stops at the last row.
        sd.y = (infiniteScroll.ItemScale * max);						// それを、アイテムの数で動かすようにする。
        myRectTransform.sizeDelta = sd;
	}

	public void OnUpdateItem (int itemIndex, GameObject obj)
	{
		// Scroll slots past either end of the list are hidden instead of being filled from an
		// out-of-range index.
		if (itemIndex < 0 || itemIndex >= max) {
			obj.SetActive (false);
		} else {
			obj.SetActive (true);
			Item item = obj.GetComponentInChildren <Item> ();
			item.UpdateItem (itemIndex);
		}
	}
}
