/*
 * Clears and refills the equipment of the hero whose id is in General.SelectedHero, working
 * directly on the Hero and item tables of GameMaster.db. Equip_Release_All reads the hero's seven
 * slot ids, sets equip=0 on each of those item rows, then zeroes every slot on the hero row.
 * Equip_Strongest first calls Equip_Release_All(1), so the hero's current gear counts as free
 * again. It then picks the top-ranked free item for each slot, writes its id into the hero slot
 * and stores the hero id in that item's equip column. Both paths end on the hero scene, except the
 * release called with type 1.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using System.Data;//追加
using Mono.Data.Sqlite;//追加

public class equip_all : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 全装備解除を押した時に呼び出し
	/// </summary>
	public void PressEquipReleaseButton()
	{
		//装備の解除処理
		Equip_Release_All(0);
	}

	/// <summary>
	/// 選択中のヒーローの装備解除を行う
	/// </summary>
	/// <param name="type">0の時はヒーロー画面に戻る</param>
	public void Equip_Release_All(int type){
		// The hero id is used both to read the slots and in the final update of the hero row.
		int id = General.SelectedHero;

		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string query = "select * from Hero where id=" + id;
		DataTable dataTable = sqlDB.ExecuteQuery(query);

		// The slots stay 0 if the select returns no row. If it returns several rows, the last one
		// read wins.
		int weapon = 0;
		int shield = 0;
		int armor = 0;
		int globe = 0;
		int shoes = 0;
		int helm = 0;
		int accesory = 0;
		foreach (DataRow row in dataTable.Rows){
			weapon = (int)row["Weapon"];			//武器ID
			shield = (int)row["Shield"];			//盾ID
			armor = (int)row["Armor"];				//防具ID
			globe = (int)row["Globe"];				//腕輪ID
			shoes = (int)row["Shoes"];				//靴ID
			helm = (int)row["Helm"];				//兜ID
			accesory = (int)row["Accesory"];		//アクセサリーID
		}

        // Each slot's item is freed by setting equip to 0. An empty slot holds 0, so its update
        // targets item id 0.
        query = "update item set equip=0 where id=" + weapon;
		sqlDB.ExecuteQuery(query);

        query = "update item set equip=0 where id=" + shield;
		sqlDB.ExecuteQuery(query);

        query = "update item set equip=0 where id=" + armor;
		sqlDB.ExecuteQuery(query);

        query = "update item set equip=0 where id=" + globe;
		sqlDB.ExecuteQuery(query);

        query = "update item set equip=0 where id=" + shoes;
		sqlDB.ExecuteQuery(query);

        query = "update item set equip=0 where id=" + helm;
		sqlDB.ExecuteQuery(query);

		query = "update item set equip=0 where id=" + accesory;
		sqlDB.ExecuteQuery(query);


		// The hero row is cleared after the items, so both tables agree that nothing is equipped.
		query = "update hero set Weapon=0,Shield=0,Armor=0,Globe=0,Shoes=0,Helm=0,Accesory=0 where id=" + id;
		sqlDB.ExecuteQuery(query);
		// Type 0 comes from PressEquipReleaseButton and leaves the screen. Any other value, such
		// as 1 from Equip_Strongest, stays on the current scene so the caller can continue.
		if (type == 0)
		{
			General.ReturnView = 1;
			General.StatusReturn = 1;
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel_nonAdd("hero", 0.2f);
		}
		
	}

	/// <summary>
	/// 「個装備強化」ボタンを押した時の呼び出し
	/// </summary>
	public void Equip_Strongest(){

		// Releasing first gives this hero's own items equip=0, so they can be picked again by the
		// selects below.
		this.Equip_Release_All(1);
		int id = General.SelectedHero;

		int itemid =0;
		// Unequipped weapons (item type 7) are ranked by attack+plus, highest first, and ties go
		// to the larger item id. For example, an item with 12+3 and one with 10+5 both score 15,
		// so the one with the higher id comes first.
		string query ="SELECT weapon.id AS eqid, Max([attack]+[plus]) AS atk, item.id as itemid , name FROM weapon INNER JOIN item ON weapon.id = item.typeid WHERE (((item.type)=7) AND ((item.equip)=0)) GROUP BY weapon.id, item.id ORDER BY Max([attack]+[plus]) DESC , item.id DESC;";
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		DataTable dataTable = sqlDB.ExecuteQuery(query);
		
		// Only the first row is used, because the loop breaks after one pass. If no weapon is
		// free, the slot keeps the 0 left by the release.
		foreach(DataRow row in dataTable.Rows){
			itemid = (int)row["itemid"];
			string query_set = "update hero set weapon="+itemid+" where id="+id;
			sqlDB.ExecuteQuery(query_set);
			
			// The item's equip column holds the wearer's hero id, which is how items worn by
			// others are left out by the equip=0 filter.
			query_set = "update item set equip="+id+" where id="+itemid;
			sqlDB.ExecuteQuery(query_set);
			break;
		}

		// Type runs from 1 to 5, and each case maps a Common.ItemType value to its table. A value
		// that matches no case leaves tablename empty.
		for(int type=1;type<6;type++){
			string tablename = "";
			switch(type){
			case (int)Common.ItemType.helm:
				tablename = "helm";
				break;
			case (int)Common.ItemType.ARMOR:
				tablename = "armor";
				break;
			case (int)Common.ItemType.SHIELD:
				tablename = "shield";
				break;
			case (int)Common.ItemType.shoes:
				tablename = "shoes";
				break;
			case (int)Common.ItemType.globe:
				tablename = "globe";
				break;				
			}
			// Uses the same ranking as weapons, but scored by defence+plus from the slot's own
			// table and filtered by item.type equal to the loop value.
			query ="SELECT "+ tablename +".id AS eqid, Max([defence]+[plus]) AS atk, item.id as itemid , name FROM "+ tablename +" INNER JOIN item ON "+ tablename +".id = item.typeid WHERE (((item.type)="+ type +") AND ((item.equip)=0)) GROUP BY "+ tablename +".id, item.id ORDER BY Max([defence]+[plus]) DESC , item.id DESC;";
			DataTable dataTable_dif = sqlDB.ExecuteQuery(query);
			
			foreach(DataRow row in dataTable_dif.Rows){
				itemid = (int)row["itemid"];
				// The hero column has the same name as the table, so "helm" updates hero.helm.
				string query_set = "update hero set "+ tablename +"="+itemid+" where id="+id;
				sqlDB.ExecuteQuery(query_set);
				
				query_set = "update item set equip="+id+" where id="+itemid;
				sqlDB.ExecuteQuery(query_set);
				break;
			}
			dataTable_dif = null;
		}

		//アクセサリーだけ、スキルLVが一番高いもの
		query = "SELECT Max(item.skilllv) AS lv, item.id as itemid FROM item, accesory WHERE (((item.type)=6) AND ((item.equip)=0)) GROUP BY item.id ORDER BY Max(item.skilllv) DESC;";
		// Accessories are item type 6, ordered by skilllv only. Items with the same level have no
		// set order, so which one is picked is arbitrary.
		DataTable dataTable_ac = sqlDB.ExecuteQuery(query);
		foreach(DataRow row in dataTable_ac.Rows){
            itemid = (int)row["itemid"];
            string query_set = "update hero set Accesory=" + itemid + " where id=" + id;
            sqlDB.ExecuteQuery(query_set);

            query_set = "update item set equip=" + id + " where id=" + itemid;
			sqlDB.ExecuteQuery(query_set);
			break;
		}
		dataTable_ac = null;

		// Unlike Equip_Release_All(1), this method always ends by loading the hero scene.
		General.ReturnView = 1;
		General.StatusReturn = 1;
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel_nonAdd("hero", 0.2f);

	}

}
