/*
 * Builds the item level-up list. LoadItemList reads two sets of rows from GameMaster.db for the
 * selected item type into static lists: the heroes holding an item in that slot, and the owned
 * items. It then sets max to the item count. CreateListItem fills one instantiated ItemLevelUpNode
 * from index id of those lists. Start forces the weapon type and adds max nodes under this object,
 * while LoadItemList2 clears a fixed scene Content object and rebuilds it the same way. The item
 * lists share one index per item row; itemequip and itemequipHero form a separate pair indexed per
 * hero row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class ItemLevelupScrollContoroller : MonoBehaviour
{
    #region Public Variables

    [SerializeField]
    private RectTransform prefab;

    /// <summary>
    /// Enhancement level per loaded item; index i here and in the other item lists below is the
    /// same row of the last LoadItemList query.
    /// </summary>
    public static List<int> itemLv = new List<int>();

    /// <summary>
    /// Bonus added to the base stat in itemNum when the node text is built.
    /// </summary>
    public static List<int> itemPlus = new List<int>();

    /// <summary>
    /// Sprite file name with ".png" removed, appended to sprite/item/&lt;type&gt;/ to load the
    /// icon.
    /// </summary>
    public static List<string> itemSrc = new List<string>();

    public static List<string> itemName = new List<string>();

    /// <summary>
    /// Base attack for weapons, the defence column for every other type.
    /// </summary>
    public static List<int> itemNum = new List<int>();

    public static List<string> itemType = new List<string>();

    /// <summary>
    /// item.id of each row, compared with itemequip to find which hero holds the item.
    /// </summary>
    public static List<int> itemid = new List<int>();

    /// <summary>
    /// Item ids stored in the selected type's column of the Hero table, one entry per hero whose
    /// value is above 0.
    /// </summary>
    public static List<int> itemequip = new List<int>();

    /// <summary>
    /// Hero id for the same index in itemequip.
    /// </summary>
    public static List<int> itemequipHero = new List<int>();

    public static List<int> itemRank = new List<int>();

    /// <summary>
    /// Number of nodes to create; LoadItemList overwrites it with the row count, or with 0 when the
    /// selected type is negative.
    /// </summary>
    [SerializeField, Range(1f, 999f)]
    public static int max = 30;

    #endregion Public Variables

    #region Void Start
    /// <summary>
    /// Selects weapons before loading, because LoadItemList and CreateListItem both branch on
    /// General.SelectedItemType.
    /// </summary>
    private void Start()
    {
        //Type指定 武器
        General.SelectedItemType = (int)Common.ItemType.weapon;

        LoadItemList();

        // max was just set by LoadItemList, so i stays inside every item list.
        for (int i = 0; i < max; i++)
        {
            #region Prefab取得

            GameObject prefab = (GameObject)Resources.Load("Prefab/ItemLevelUpNode");
            var obj = UnityEngine.Object.Instantiate(prefab) as GameObject;

            #endregion Prefab取得

            // worldPositionStays false keeps the prefab's local layout under this parent instead
            // of its world position.
            obj.transform.SetParent(transform, false);

            //一覧へアイテム名、ﾀｲﾌﾟ、ステ、レアリティ
            CreateListItem(i, obj);
        }
    }

    #endregion Void Start
    #region Void Update
    // Update is called once per frame
    private void Update()
    {
    }

    #endregion Void Update

    #region CreateListItem

    /// <summary>
    /// アイテムクリエイト
    /// </summary>
    /// <param name="id"></param>
    /// <param name="item"></param>
    public static void CreateListItem(int id, GameObject item)
    {
        //名前
        item.name = "" + id;
        //強化レベル
        item.gameObject.transform.FindChild("Text").GetComponent<Text>().text = itemName[id]

                                     + " Lv" + itemLv[id];
        //ステータス
        String hp = string.Empty;

        //武器か否か
        if (General.SelectedItemType == (int)Common.ItemType.weapon)
        {
            // Weapon nodes show base plus bonus, e.g. itemNum 40 and itemPlus 5 give 攻击力:45.
            hp = "攻击力:" + (itemNum[id] + itemPlus[id]);
        }
        else if (General.SelectedItemType == (int)Common.ItemType.accesory)
        {
            // Accessories show the label only, with no number.
            hp = "技能:\r";
        }
        else
        {
            // Every other type shows the defence value plus the bonus.
            hp = "防御力:" + (itemNum[id] + itemPlus[id]);
        }

        // FindChild looks up children by name, so the ItemLevelUpNode prefab must contain every
        // child name used in this method.
        item.gameObject.transform.FindChild("TextDesc").GetComponent<Text>().text = hp;
        //レアリティ
        item.gameObject.transform.FindChild("TextRank").GetComponent<Text>().text = "★" + itemRank[id];
        //マネー
        //Lv増加分の装備売却額計算用
        item.gameObject.transform.FindChild("LvlGold").GetComponent<Text>().text = "Gold:" + General.StringFormat(General.roop(500, itemLv[id], 1.2f));

        // Holds the unformatted result of the same General.roop(500, level, 1.2f) call that
        // LvlGold shows through General.StringFormat.
        item.gameObject.transform.FindChild("TextGold").GetComponent<Text>().text = "" + General.roop(500, itemLv[id], 1.2f);
        //アイコン

        //種別
        string type = string.Empty;

        // Maps the type to its sprite folder; a value outside these cases leaves type empty and
        // the path becomes sprite/item//<src>.
        switch (General.SelectedItemType)
        {
            case (int)Common.ItemType.helm:

                type = "helm";

                break;

            case (int)Common.ItemType.ARMOR:

                type = "armor";

                break;

            case (int)Common.ItemType.SHIELD:

                type = "shield";

                break;

            case (int)Common.ItemType.shoes:

                type = "shoes";

                break;

            case (int)Common.ItemType.globe:

                type = "globe";

                break;

            case (int)Common.ItemType.accesory:

                type = "accesory";

                break;

            case (int)Common.ItemType.weapon:

                type = "weapon";

                break;
        }

        var src = "sprite/item/" + type + "/" + itemSrc[id];

        Image iconImage = item.gameObject.transform.FindChild("Image").GetComponent<Image>();

        // Resources.Load returns null when no sprite exists at the path, leaving the icon without
        // a sprite.
        iconImage.sprite = Resources.Load<Sprite>(src);

        //通常、装備書き換え
        int heroId = 0;
        int equipped = 0;

        // Scans all entries without stopping at a match, so if two heroes list the same item id,
        // the later one sets heroId.
        for (int i = 0; i < itemequip.Count; i++)
        {
            if (itemequip[i] == itemid[id])
            {
                equipped = 1;
                heroId = itemequipHero[i];
            }
        }

        // Equipped nodes get the hero portrait from sprite/hero/single/<heroId> and the 装备中 label;
        // otherwise the hero image is set to alpha 0 and the label cleared.
        if (equipped == 1)
        {
            //勇者アイコン
            item.gameObject.transform.FindChild("EquipHero").GetComponent<Image>().sprite = Resources.Load<Sprite>("sprite/hero/single/" + heroId);

            //装備中へ変更
            item.gameObject.transform.FindChild("textEquip").GetComponent<Text>().text = "装备中";
        }
        else
        {
            //透明に
            item.gameObject.transform.FindChild("EquipHero").GetComponent<Image>().color = new Color(255, 255, 255, 0);
            //非装備に
            item.gameObject.transform.FindChild("textEquip").GetComponent<Text>().text = "";
        }
    }

    #endregion CreateListItem
    #region LoadItemList2

    /// <summary>
    /// Rebuilds the list under the Content object at a fixed scene path, which must exist because
    /// its transform is used directly.
    /// </summary>
    public static void LoadItemList2()
    {
        GameObject content = GameObject.Find("Canvas/View/content/LvUpContents/ItemUpGrade/Content");

        //まずリストの中身をクリア
        foreach (Transform child in content.transform)
        {
            // Destroy takes effect at the end of the frame, so removing children does not disturb
            // this foreach over the hierarchy.
            Destroy(child.gameObject);
        }

        // Reloads first so max and the lists match the current SelectedItemType before any node is
        // built.
        LoadItemList();

        for (int i = 0; i < max; i++)
        {
            #region Prefab取得
            GameObject prefab = (GameObject)Resources.Load("Prefab/ItemLevelUpNode");
            var obj = UnityEngine.Object.Instantiate(prefab) as GameObject;

            #endregion Prefab取得
            obj.transform.SetParent(content.transform, false);

            //一覧へアイテム名、ﾀｲﾌﾟ、ステ、レアリティを投げる
            CreateListItem(i, obj);
        }
    }

    #endregion LoadItemList2
    #region LoadItemList

    /// <summary>
    /// Opens GameMaster.db and maps the selected type to the Hero column and item table name used
    /// in the queries.
    /// </summary>
    public static void LoadItemList()
    {

        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        string sqlQuery = string.Empty;
        DataTable records;
        string type = string.Empty;
        if (General.SelectedItemType == 0)
        {
            // The weapon default is written back to General so CreateListItem later takes the same
            // branch.
            General.SelectedItemType = (int)Common.ItemType.weapon;
        }

        switch (General.SelectedItemType)
        {
            case (int)Common.ItemType.helm:

                type = "helm";

                break;

            case (int)Common.ItemType.ARMOR:

                type = "armor";

                break;

            case (int)Common.ItemType.SHIELD:

                type = "shield";

                break;

            case (int)Common.ItemType.shoes:

                type = "shoes";

                break;

            case (int)Common.ItemType.globe:

                type = "globe";

                break;

            case (int)Common.ItemType.accesory:

                type = "accesory";

                break;

            case (int)Common.ItemType.weapon:

                type = "weapon";

                break;

            // Any unmatched type falls back to the weapon column.
            default:
                type = "weapon";
                break;
        }

        itemequip.Clear();
        itemequipHero.Clear();

        // For weapons this is select id,weapon as e from Hero where weapon>0, giving one row per
        // hero with something in that slot.
        sqlQuery = "select id," + type + " as e from Hero where " + type + ">0";

        records = sqlDB.ExecuteQuery(sqlQuery);

        foreach (DataRow record in records.Rows)
        {
            itemequip.Add((int)record["e"]);
            itemequipHero.Add((int)record["id"]);
        }

        // Only positive types load items; after the default above, only a negative value reaches
        // the else branch.
        if (General.SelectedItemType > 0)
        {
            // Weapons join weapon and wtype to get the attack and typename columns.
            if (General.SelectedItemType == (int)Common.ItemType.weapon)
            {
                sqlQuery = "SELECT item.id, item.type, item.typeid, item.lv, rank,item.plus, weapon.src, weapon.name, weapon.attack, weapon.wtype, wtype.typename ";
                sqlQuery += "FROM (item INNER JOIN weapon ON item.typeid = weapon.id) INNER JOIN wtype ON weapon.wtype = wtype.id ";
                sqlQuery = sqlQuery + "WHERE item.type=" + General.SelectedItemType + ";";
            }
            else
            {
                type = null;

                switch (General.SelectedItemType)
                {
                    case (int)Common.ItemType.helm:

                        type = "helm";

                        break;

                    case (int)Common.ItemType.ARMOR:

                        type = "armor";

                        break;

                    case (int)Common.ItemType.SHIELD:

                        type = "shield";

                        break;

                    case (int)Common.ItemType.shoes:

                        type = "shoes";

                        break;

                    case (int)Common.ItemType.globe:

                        type = "globe";

                        break;

                    case (int)Common.ItemType.accesory:

                        type = "accesory";

                        break;

                    case (int)Common.ItemType.weapon:

                        type = "weapon";

                        break;
                }

                // Other types query their own table by name, e.g. helm gives FROM helm INNER JOIN
                // item ON helm.id = item.typeid WHERE type=<helm value>.
                sqlQuery = "SELECT item.id, name, lv, defence, plus, src,typeid,rank ";

                sqlQuery = sqlQuery + "FROM " + type + " INNER JOIN item ON " + type + ".id = item.typeid ";
                sqlQuery = sqlQuery + "WHERE type=" + General.SelectedItemType;
            }

            // All item lists are cleared together just before filling, so their indexes stay
            // aligned.
            itemid.Clear();
            itemLv.Clear();
            itemPlus.Clear();
            itemSrc.Clear();
            itemName.Clear();
            itemNum.Clear();
            itemType.Clear();
            itemRank.Clear();

            records = sqlDB.ExecuteQuery(sqlQuery);
            int id = 0;

            foreach (DataRow record in records.Rows)
            {
                itemLv.Add((int)record["lv"]);
                itemid.Add((int)record["id"]);
                itemPlus.Add((int)record["plus"]);
                string src = (string)record["src"];
                // The extension is stripped because Resources.Load paths omit it.
                src = src.Replace(".png", string.Empty);
                itemSrc.Add(src);
                itemName.Add((string)record["name"]);
                itemRank.Add((int)record["rank"]);

                // The stat and type name come from different columns depending on which query ran.
                if (General.SelectedItemType == (int)Common.ItemType.weapon)
                {
                    itemNum.Add((int)record["attack"]);
                    itemType.Add((string)record["typename"]);
                }
                else
                {
                    itemNum.Add((int)record["defence"]);
                    itemType.Add(string.Empty);
                }

                id++;
            }

            // id counts rows, so max equals the length of every item list; an empty result gives 0
            // and no nodes.
            max = id;
        }
        else
        {
            max = 0;
        }
    }
    #endregion LoadItemList
}
