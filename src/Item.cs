/*
 * Fills one row of the equipment list from the parallel static lists in ItemControllerLimited and
 * keeps the sell-all button in step with the sell toggles. UpdateItem takes a row index and reads
 * the name, level, rank, stat and image entries at that index. It then chooses between a sell
 * button and an equip button from the last entry in SceneChangeList. Update runs on every row each
 * frame: it counts every toggle tagged ItemListSellToggle and enables btnSell_All only while at
 * least one is on.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {
	[SerializeField] private Text ItemName;
	[SerializeField] private Text ItemNum;
	[SerializeField] private Text id;
	[SerializeField] private Text equip;
	[SerializeField] private Text rank;
	[SerializeField] private Text sellMoney;
	[SerializeField] private Button btn;
	[SerializeField] private Button btnSell;
	[SerializeField] private Image uiBackground;
	[SerializeField] private Image uiIcon;
	[SerializeField] private Image EquipHero;
	[SerializeField] private Toggle tglSell;

	void Start () {
	}

	public void Update ()
	{
		// 一括売却アイテム選択中の数
		int selectedTgl = 0;
		// 画面に表示されているイテムをリストにして、
		GameObject[] toggles = GameObject.FindGameObjectsWithTag ("ItemListSellToggle");
		// 数を数え
		foreach(GameObject toggle in toggles) {
			// The toggles come from every row on screen, so each row computes the same count.
			if (toggle.GetComponent<Toggle> ().isOn) {
				selectedTgl++;
			}
		}
		// 一括売却アイテムが

		if (selectedTgl > 0) {
			// 存在しているならボタンを有効に、
			GameObject.Find ("Canvas/Panel/btnSell_All").GetComponent<Button> ().interactable = true;
		} else {
			// 無ければ無効に。。
			GameObject.Find ("Canvas/Panel/btnSell_All").GetComponent<Button> ().interactable = false;
		}
	}

	public void UpdateItem (int index)
	{
		// 装備名を装備区SCENEから探して来たリストから探して来て書く。
		if(General.SelectedItemType == (int)Common.ItemType.accesory) {
			// Accessories are stored with level 0, so their name is shown without the Lv suffix.
			string item = "" + ItemControllerLimited.itemName [index];
			ItemName.text = item;
		} else {
			string item = "" + ItemControllerLimited.itemName [index] + " Lv" + ItemControllerLimited.itemLv [index];
			ItemName.text = item;
		}
		rank.text = "★" + ItemControllerLimited.itemrank[index];

		// The stat line depends on the type: 7 shows attack, 6 shows the skill name and level, 1
		// to 3 show defence, and 4 and 5 show exploration.
		string statText = "";
		// 装備のタイプによって、テキストを変更。
        if (General.SelectedItemType == (int)Common.ItemType.weapon) {
			// 武器
			statText = "攻击力:" + (ItemControllerLimited.itemNum [index]).ToString ();
		} else if (General.SelectedItemType == (int)Common.ItemType.accesory) {
			// 飾り
			statText = "技能:\r" + ItemControllerLimited.itemSkillName [index] + " Lv:" + ItemControllerLimited.itemSkillLv [index];
		} else if (General.SelectedItemType < 4) {
			// 防御
			statText = "防御力:" + (ItemControllerLimited.itemNum [index]).ToString ();
		} else {
			// 探索
			statText = "探索力:" + (ItemControllerLimited.itemNum [index]).ToString ();
		}


		// This is the folder under sprite/item that holds the icons for this type; the names match
		// the tables that LoadItemList queries.
		string path = null;
		switch (General.SelectedItemType) {
			case(int)Common.ItemType.helm:
				path = "helm";
				break;
			case(int)Common.ItemType.ARMOR:
				path = "armor";
				break;
			case(int)Common.ItemType.SHIELD:
				path = "shield";
				break;
			case(int)Common.ItemType.shoes:
				path = "shoes";
				break;
			case(int)Common.ItemType.globe:
				path = "globe";
				break;
			case(int)Common.ItemType.accesory:
				path = "accesory";
				break;
			case(int)Common.ItemType.weapon:
				path = "weapon";
				break;
		}

		id.text = ""+ItemControllerLimited.itemid[index];
		equip.text = "";
		// The last scene in SceneChangeList sets the mode: coming from ETC or ItemList the row can
		// be sold, otherwise it can be equipped.
		string scene = SceneChangeList.SceneChangeArray [SceneChangeList.SceneChangeArray.Count - 1];
		// The price is rank times 50 plus General.roop of 250, the level and 1.2; a rank 3 item
		// gets 150 on top of the roop term, while accessories have rank 0 and get only that term.
		BigInteger sell_money = ItemControllerLimited.itemrank [index] * 50 + General.roop(250, ItemControllerLimited.itemLv[index], 1.2f);
		if (scene == "ETC" || scene == "ItemList") {
			// 売れる。
			btn.gameObject.SetActive(false);
			btnSell.gameObject.SetActive(true);
			tglSell.gameObject.SetActive(true);
			statText = statText + "  售卖额：" + General.StringFormat (sell_money);
			sellMoney.text = "" + sell_money;
		} else {
			// 売れないので、装備する。
			btn.gameObject.SetActive(true);
			btnSell.gameObject.SetActive(false);
			tglSell.gameObject.SetActive(false);
		}
		// 装備区の場合は、表示ボタン変更
		if (General.ItemListViewType == (int)Common.ItemListViewType.equip) {
			// Later steps override earlier ones: the equip-list view hides the equip button set
			// above, and an equipped item then hides every button.
			btn.gameObject.SetActive(false);
			equip.text = "";
		}

		// それが、誰に装備されているか調べる。
		for (int i = 0; i < ItemControllerLimited.itemequip.Count; i++) {
			// itemequip and itemequipHero are parallel, so index i gives the hero wearing the
			// matching id; the loop breaks on the first match so that a later mismatch cannot hide
			// the marker again.
			if (ItemControllerLimited.itemid [index] == ItemControllerLimited.itemequip [i]) {
				// 装備されている場合は、売るボタンとか、装備するボタンを非表示に
				tglSell.gameObject.SetActive(false);
				btn.gameObject.SetActive(false);
				btnSell.gameObject.SetActive(false);
				// 装備中ですよ。という画像を表示させて
				EquipHero.gameObject.SetActive(true);
				// 誰に装備されているかの画像を読み込む
				EquipHero.sprite = Resources.Load<Sprite> ("sprite/hero/single/" + ItemControllerLimited.itemequipHero [i]);
				// 装備中というテキストを表示させ。
				equip.text = "装备中";
				break;
			} else {
				EquipHero.gameObject.SetActive(false);
			}
		}

		ItemNum.text = statText;
		// itemSrc entries already have .png removed, because Resources.Load takes a path without
		// the extension.
		string src = "sprite/item/" + path + "/" + ItemControllerLimited.itemSrc[index];
		uiIcon.sprite = Resources.Load<Sprite> (src);
	}
}
