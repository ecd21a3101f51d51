/*
 * Buys item level-ups from a list row whose object name is the item's index into the static arrays
 * of ItemLevelupScrollContoroller. The price is read back from the row's TextGold text. When
 * General.Money covers it, the money is taken, up raises the level and bonus and writes them to
 * the item table in GameMaster.db, and Refresh rewrites the row's texts and next price. Effect
 * then adds a level-up effect on the row image, and the prefs are saved.
 */
using UnityEngine;
using UnityEngine.UI ;
using System.Numerics;

public class itemLevelUp : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void itemUp () {
        GameObject g = transform.parent.gameObject;
        BigInteger money = new BigInteger("" + g.transform.FindChild("TextGold").GetComponent<Text>().text);
        if (General.Money >= money)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip");
            General.AddMoney(-money);
            up();
            Effect();
            Refresh();
            General.SavePrefs();
        }
    }

    public void itemUp10 () {
        GameObject g = transform.parent.gameObject;
        bool flg = false;
        // Each pass reads the price Refresh just wrote, so the ten buys pay rising prices and stop
        // paying once money runs short, though the loop still runs all ten passes.
        for (int i = 0; i < 10; i++)
        {
            BigInteger money = new BigInteger(g.transform.FindChild("TextGold").GetComponent<Text>().text);
            if (General.Money >= money)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip");
                General.AddMoney(-money);
                up();
                Refresh();
                flg = true;
            }
        }
        // The effect and the save happen once, and only if at least one buy went through.
        if (flg == true)
        {
            Effect();
            General.SavePrefs();
        }
    }

    private void up () {
        int id = int.Parse ( transform.parent.gameObject.name ) ;
        int itLv = ItemLevelupScrollContoroller.itemLv[id];
        int rank = ItemLevelupScrollContoroller.itemRank[id];
        itLv++;
        ItemLevelupScrollContoroller.itemLv[id] = itLv;
        // The bonus grows by rank + 1 per level: a rank-2 item gains 3 each time.
        ItemLevelupScrollContoroller.itemPlus[id] += rank + 1;

        SqliteDatabase sql = new SqliteDatabase("GameMaster.db");
        string query;
        query = "update item set lv=" + itLv + ",plus=" + ItemLevelupScrollContoroller.itemPlus[id] + " where id=" + ItemLevelupScrollContoroller.itemid[id];
        sql.ExecuteQuery(query);
    }

    private void Effect()
    {
        int id = int.Parse(transform.parent.gameObject.name);
        GameObject g = transform.parent.gameObject;
        Image image = g.transform.FindChild("Image").GetComponent<Image>();
        Object prefab = Resources.Load("Prefab/effect_LvUP");
        GameObject effect = Instantiate(prefab, new Vector3(0, 0), Quaternion.identity) as GameObject;
        effect.transform.SetParent(image.transform, false);
    }

    private void Refresh()
    {
        GameObject target = transform.parent.gameObject;
        int id = int.Parse(target.transform.name);
        target.transform.FindChild("Text").GetComponent<Text>().text = ItemLevelupScrollContoroller.itemName[id] + " Lv" + ItemLevelupScrollContoroller.itemLv[id];
        string EffectText = string.Empty;
        if (General.SelectedItemType == (int)Common.ItemType.weapon)
        {
            EffectText = "攻击力:" + (ItemLevelupScrollContoroller.itemNum[id] + ItemLevelupScrollContoroller.itemPlus[id]);
        }
        else if (General.SelectedItemType == (int)Common.ItemType.accesory)
        {
            EffectText = "技能:\r";
        }
        else
        {
            EffectText = "防御力:" + (ItemLevelupScrollContoroller.itemNum[id] + ItemLevelupScrollContoroller.itemPlus[id]);
        }
        target.transform.FindChild("TextDesc").GetComponent<Text>().text = EffectText;
        // The next price comes from General.roop with base 500, the current level and factor 1.2;
        // the raw number goes to TextGold so that the next buy can parse it.
        target.transform.FindChild("LvlGold").GetComponent<Text>().text = "Gold:" + General.StringFormat(General.roop(500, ItemLevelupScrollContoroller.itemLv[id], 1.2F));
        target.transform.FindChild("TextGold").GetComponent<Text>().text = "" + General.roop(500, ItemLevelupScrollContoroller.itemLv[id], 1.2F);
    }
}
