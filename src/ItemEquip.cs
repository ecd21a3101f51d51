/*
 * Equips, sells or bulk-sells items from an item list row. Equip maps the selected slot type to a
 * Hero table column, unequips whatever the hero wears there, stores the new item on the hero and
 * marks the item with the hero's id. It then sets return flags and goes back a scene. ItemSell and
 * sell_All only fill in a Dialog prefab and the shared ItemControllerLimited.sellIds list, for one
 * item or for every checked row; they do not touch the database themselves.
 */
using UnityEngine;
using System.Data;
using UnityEngine.UI;
using System.Numerics;

public class ItemEquip : MonoBehaviour {
	private int sellid=0;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	//装备
	public void Equip()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip");

		string column = string.Empty;

		// A type outside the seven listed leaves column empty.
		switch(General.SelectedItemType)
		{
		case (int)Common.ItemType.helm:
			column="helm";
			break;
		case (int)Common.ItemType.ARMOR:
			column="armor";
			break;
		case (int)Common.ItemType.SHIELD:
			column="shield";
			break;
		case (int)Common.ItemType.shoes:
			column="shoes";
			break;
		case (int)Common.ItemType.globe:
			column="globe";
			break;
		case (int)Common.ItemType.accesory:
			column="accesory";
			break;
		case (int)Common.ItemType.weapon:
			column="weapon";
			break;
		}
		
		GameObject row = transform.parent.gameObject;
		Text itemID = row.transform.FindChild ("id").GetComponent<Text>();
		int equipID;
		// The sibling id text must parse as an int; otherwise nothing is equipped.
		if (!int.TryParse(itemID.text, out equipID))
		{
			return;
		}
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string query = "select " + column + " as e from hero where id=" + General.SelectedHero;

		DataTable dt = sqlDB.ExecuteQuery (query);
		// If the hero row is missing, itemNO stays 0 and the unequip update targets item id 0.
		int itemNO=0;
		//装备解除
		foreach (DataRow d in dt.Rows) {
			itemNO=(int)d["e"];
		}
		// The old item is cleared before the new one is written, so the previous item no longer
		// claims this hero.
		query="update item set equip=0 where id="+itemNO;
		sqlDB.ExecuteQuery (query);
		//装备
		query="update Hero set ";
		query+=column+"="+equipID;
		query+=" where id=" + General.SelectedHero;
		sqlDB.ExecuteQuery (query);
		
		query="update item set equip="+General.SelectedHero+" where id="+equipID;
		sqlDB.ExecuteQuery (query);
		
		// Both flags make the hero screens reopen the status panel when the previous scene loads
		// again, through HeroListViewSelection and HeroListContent.Start.
		General.ReturnView = 1;
		General.StatusReturn = 1;
		
		SingletonMonoBehaviour<FadeManager>.Instance.ReturnLevel (0.2f);
	}

	//売却ダイアログ
	public void ItemSell()
	{
		sellid=0;
		var _Panel2 = Instantiate(Resources.Load("Prefab/Dialog")) as GameObject;
		_Panel2.transform.SetParent(GameObject.Find("Canvas").transform);
		_Panel2.GetComponent<RectTransform>().position = new Vector3(0f, 0f, 0f);
		_Panel2.GetComponent<RectTransform>().sizeDelta = new Vector3(0f, 0f, 0f);
		_Panel2.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		
		sellid=int.Parse (transform.parent.gameObject.transform.FindChild("id").GetComponent<Text>().text);
		// sellIds is cleared first, so it holds exactly this one item.
		ItemControllerLimited.sellIds.Clear ();
		ItemControllerLimited.sellIds.Add (sellid);

		_Panel2.transform.FindChild("Image").GetComponent<Image>().sprite = transform.parent.gameObject.transform.FindChild("icon").GetComponent<Image>().sprite;
		_Panel2.transform.FindChild("sellName").GetComponent<Text>().text = transform.parent.gameObject.transform.FindChild("Text").GetComponent<Text>().text;
		_Panel2.transform.FindChild("Text").GetComponent<Text>().text = 
			General.StringFormat(new BigInteger(""+ transform.parent.gameObject.transform.FindChild("sellMoney").GetComponent<Text>().text)) + "G\n确定要卖掉吗？\r\r\r\r\r\r\r\r";
		_Panel2.transform.FindChild("itemID").GetComponent<Text>().text = transform.parent.gameObject.transform.FindChild("id").GetComponent<Text>().text;
		_Panel2.transform.FindChild("sellMoney").GetComponent<Text>().text = transform.parent.gameObject.transform.FindChild("sellMoney").GetComponent<Text>().text;
		_Panel2.name = "sellDialog";
	}

	public void sellCancel()
	{

	}

	public void sellOK()
	{
		

	}


	public void sell_All()
	{
		int selectedCounter=0;
		int num = 0;
		GameObject targetObject=null;
		System.Collections.Generic.List<BigInteger> tempMoneyNum = new System.Collections.Generic.List<BigInteger> ();
		ItemControllerLimited.sellIds.Clear ();
		tempMoneyNum.Clear ();
		// Rows are found by their index name under Scroll Content, from 0 up to itemid.Count - 1;
		// missing rows are skipped.
		for (num = 0; num < ItemControllerLimited.itemid.Count; num++) {
			targetObject = GameObject.Find ("Canvas/Panel/Panel/Scroll Content/" + num);
			if (targetObject != null && targetObject.transform.FindChild ("ToggleSell").GetComponent<Toggle> ().isOn) {
				selectedCounter++;
				tempMoneyNum.Add(new BigInteger(targetObject.transform.FindChild("sellMoney").GetComponent<Text>().text));
				ItemControllerLimited.sellIds.Add (int.Parse (targetObject.transform.FindChild ("id").GetComponent<Text> ().text));
			}
		}
		
		BigInteger allMoney = new BigInteger ("0");
		// For example, two checked rows priced 100 and 250 give allMoney 350 and a count of 2.
		for (int id = 0; id < tempMoneyNum.Count; id++) {
			allMoney+=tempMoneyNum[id];		
		}

		var _Panel = Instantiate(Resources.Load("Prefab/Dialog")) as GameObject;
		_Panel.transform.SetParent(GameObject.Find("Canvas").transform);
		_Panel.GetComponent<RectTransform>().position = new Vector3(0f, 0f, 0f);
		_Panel.GetComponent<RectTransform>().sizeDelta = new Vector3(0f, 0f, 0f);
		_Panel.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		
		_Panel.transform.FindChild("Image").GetComponent<Image>().color = 
			new Color(255f, 255f, 255f, 0f);
		_Panel.transform.FindChild("sellName").GetComponent<Text>().text = selectedCounter + " 个物品选择\r\r\r\r" ;
		_Panel.transform.FindChild("Text").GetComponent<Text>().text = 
			"合计" + General.StringFormat(allMoney) +"G\n确定要卖掉吗？\r\r\r\r\r\r\r\r";
		// The dialog's sellMoney field stores the raw total, while Text shows the formatted one.
		_Panel.transform.FindChild("sellMoney").GetComponent<Text>().text = allMoney + "";
		_Panel.name = "sellDialog";
	}
}
