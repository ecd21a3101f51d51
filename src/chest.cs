/*
 * Animates a treasure chest: it drops in, opens, shows a randomly rolled item rising out of it,
 * then fades out and destroys itself. chestopen works as a state machine. At 0 the chest is
 * dropping; the iTween callback sets 1; Update moves it to 2 and calls GetItem once; the item-rise
 * callback sets 3; after a 0.5 s wait it becomes 4, starting the fade; finish then destroys the
 * chest. The item is rolled and written to the item table in Start, through chestgetitem. The roll
 * picks a rank from the current dungeon's enemy-rank band, a random equipment table and a random
 * row, and for type 6 also a skill id and skill level.
 */
using UnityEngine;
using System.Data;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class chest : MonoBehaviour
{

    /// <summary>
    /// Values 0–5 as described above. Update only acts on 1, 3 and 4, while callbacks drive the
    /// other steps.
    /// </summary>
    int chestopen;
    /// <summary>
    /// Pause between the item finishing its rise and the fade-out starting.
    /// </summary>
    float waittime;
    string item_name;
    /// <summary>
    /// Path below "sprite/", filled in by chestgetitem as "table/src without .png". chestgetitem
    /// therefore has to run before the sprite load in Start.
    /// </summary>
    string item_sprite;
    GameObject item;
    // Use this for initialization
    void Start()
    {
        chestopen = 0;
        waittime = .5f;
        item = this.gameObject.transform.FindChild("item").gameObject;
        item_name = chestgetitem();
        SpriteRenderer _SpriteRender = item.GetComponent<SpriteRenderer>();
        Debug.Log("get item:" + item_sprite);
        _SpriteRender.sprite = Resources.Load<Sprite>("sprite/" + item_sprite);
        // Nothing in Update acts while chestopen is 0, so this tween's completion callback is what
        // starts the opening sequence.
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "y", 120f,
            "time", .5f,    //0.5秒かけて
            "oncomplete", "OnCompleteHandler",//移動完了後callbackする関数名を指定。
            "oncompletetarget", this.gameObject,//移動完了後callbackする関数を実装したscriptが付いているgameobject
            "easetype", iTween.EaseType.easeOutBounce));
    }

    // Update is called once per frame
    void Update()
    {
        if (chestopen == 1)
        {
            // Moving to 2 in the same frame ensures GetItem runs only once.
            chestopen = 2;
            GetItem();
        }
        if (chestopen == 3)
        {
            waittime -= Time.deltaTime;
            if (waittime <= 0)
            {
                chestopen = 4;
            }
        }
        if (chestopen == 4)
        {
            // Both fades report to "finish" on this object, so whichever ends first destroys the
            // chest along with its item child.
            TweenAlphaSpriteSP _TweenAlphaSpriteSP = GetComponent<TweenAlphaSpriteSP>();
            _TweenAlphaSpriteSP.fromAlpha = 1f;
            _TweenAlphaSpriteSP.toAlpha = 0f;
            _TweenAlphaSpriteSP.duration = .3f;
            _TweenAlphaSpriteSP.eventReceiver = this.gameObject;
            _TweenAlphaSpriteSP.callWhenFinished = "finish";
            _TweenAlphaSpriteSP.Play();
            GameObject item = this.gameObject.transform.FindChild("item").gameObject;
            TweenAlphaSpriteSP _TweenAlphaSpriteSP2 = item.GetComponent<TweenAlphaSpriteSP>();
            _TweenAlphaSpriteSP2.fromAlpha = 1f;
            _TweenAlphaSpriteSP2.toAlpha = 0f;
            _TweenAlphaSpriteSP2.duration = .3f;
            _TweenAlphaSpriteSP2.eventReceiver = this.gameObject;
            _TweenAlphaSpriteSP2.callWhenFinished = "finish";
            _TweenAlphaSpriteSP2.Play();
        }
    }
    private void OnCompleteHandler2()
    {
        chestopen = 3;
    }
    /// <summary>
    /// Called by iTween when the drop ends. It swaps in the open-box sprite and lets Update start
    /// GetItem.
    /// </summary>
    private void OnCompleteHandler()
    {
        SpriteRenderer _SpriteRender = gameObject.GetComponent<SpriteRenderer>();
        Sprite _SpriteData = Resources.Load<Sprite>("sprite/game/box_red_open");
        _SpriteRender.sprite = _SpriteData;
        chestopen = 1;

    }
    /// <summary>
    /// Raises the item to local y 0.2 and replays its preconfigured alpha tween. When the rise
    /// completes, OnCompleteHandler2 moves the state machine to 3. It also places a message panel
    /// with the item label on "Canvas".
    /// </summary>
    void GetItem()
    {
        iTween.MoveTo(item.gameObject, iTween.Hash(
            "y", .2,
            "time", .5f,
            "islocal", true,
            "oncomplete", "OnCompleteHandler2",
            "oncompletetarget", this.gameObject));
        TweenAlphaSpriteSP _TweenAlphaSpriteSP2 = item.GetComponent<TweenAlphaSpriteSP>();
        _TweenAlphaSpriteSP2.Play();

        GameObject res = (GameObject)Resources.Load("Prefab/MsgPanel");

        GameObject canvas = GameObject.Find("Canvas");

        RectTransform _Panel = res.GetComponent<RectTransform>();
        RectTransform Panel = Instantiate(_Panel) as RectTransform; //Prefabを生成
        Panel.name = "MsgPanel";
        Panel.transform.SetParent(canvas.transform, false); //キャンバスに配置
        Panel.transform.localPosition = new Vector3(-200f, -.5f, 0);
        // item_name already ends with " Lv1", as returned by chestgetitem.
        Panel.FindChild("Text").GetComponent<Text>().text = item_name + " 把 得到手了！\r";
    }
    void finish()
    {
        chestopen = 5;
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Rolls one item, inserts it into the item table as a new row and returns its display label
    /// "name Lv1". Per-call state is limited to item_sprite, which it sets for Start.
    /// </summary>
    string chestgetitem()
    {
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        int id = 0;
        int lv = 1;
        string t_name = string.Empty;
        string item_name2 = string.Empty;
        int dif_power = 0;
        string t_name2 = string.Empty;
        int getitem = 0;
        int set_skill = 0;
        int entry = 0;
        int rank = 0;
        int skillrank = 0;
        int plus = 0;
        int spaid = 0;

        // rand is in 0..999, and the thresholds are inclusive. In the first band, rank 0 covers
        // 0..700 (701 of 1000 values), while rank 3 covers 981..999 (19 values). Example: with
        // enemyRank 15 and rand 870, the value fails ≤600 and ≤850 but passes ≤950, giving rank 2.
        int rand = UnityEngine.Random.Range(0, 1000);
        int itemrank = 0;
        int enemyRank = General.EnemyRank[General.NowDungeon - 1];

        // Bands: enemy rank ≤10 yields item ranks 0–3; ≤20 yields 0–4; ≤30 yields 2–7; ≤40 yields
        // 3–9; anything higher yields 4–10.
        if (enemyRank <= 10)
        {
            if (rand <= 700)
            { itemrank = 0; }
            else if (rand <= 880)
            { itemrank = 1; }
            else if (rand <= 980)
            { itemrank = 2; }
            else
            { itemrank = 3; }
        }
        else if (enemyRank <= 20)
        {

            if (rand <= 600)
            { itemrank = 0; }
            else if (rand <= 850)
            { itemrank = 1; }
            else if (rand <= 950)
            { itemrank = 2; }
            else if (rand <= 990)
            { itemrank = 3; }
            else
            { itemrank = 4; }

        }
        else if (enemyRank <= 30)
        {
            if (rand <= 500)
            { itemrank = 2; }
            else if (rand <= 780)
            { itemrank = 3; }
            else if (rand <= 900)
            { itemrank = 4; }
            else if (rand <= 960)
            { itemrank = 5; }
            else if (rand <= 990)
            { itemrank = 6; }
            else
            { itemrank = 7; }
        }
        else if (enemyRank <= 40)
        {
            if (rand <= 550)
            { itemrank = 3; }
            else if (rand <= 780)
            { itemrank = 4; }
            else if (rand <= 885)
            { itemrank = 5; }
            else if (rand <= 945)
            { itemrank = 6; }
            else if (rand <= 980)
            { itemrank = 7; }
            else if (rand <= 995)
            { itemrank = 8; }
            else
            { itemrank = 9; }
        }
        else
        {
            if (rand <= 550)
            { itemrank = 4; }
            else if (rand <= 780)
            { itemrank = 5; }
            else if (rand <= 885)
            { itemrank = 6; }
            else if (rand <= 945)
            { itemrank = 7; }
            else if (rand <= 980)
            { itemrank = 8; }
            else if (rand <= 995)
            { itemrank = 9; }
            else
            { itemrank = 10; }
        }

        string tablename = string.Empty;
        // rand is reused here as the item type, 1..7, because Range's integer upper bound is
        // exclusive. Values matching no ItemType case fall back to the weapon table.
        rand = UnityEngine.Random.Range(0, 7) + 1;
        switch (rand)
        {
            case (int)Common.ItemType.helm: tablename = "helm";
                break;
            case (int)Common.ItemType.ARMOR: tablename = "armor";
                break;
            case (int)Common.ItemType.SHIELD: tablename = "shield"; ;
                break;
            case (int)Common.ItemType.shoes: tablename = "shoes";
                break;
            case (int)Common.ItemType.globe: tablename = "globe";
                break;
            case (int)Common.ItemType.accesory: tablename = "accesory";
                break;
            case (int)Common.ItemType.weapon: tablename = "weapon";
                break;
            default: tablename = "weapon";
                break;
        }
        List<int> id_list = new List<int>();
        id_list.Clear();
        string search = string.Empty;
        int id_count = 0;
        // For type 6, every id in the table is a candidate whatever the rolled rank; other types
        // only draw from rows of that rank.
        if (rand == 6)
        {
            search = "select id from " + tablename;
        }
        else
        {
            search = "select id from " + tablename + " where rank=" + itemrank;
        }
        DataTable resultTable = sqlDB.ExecuteQuery(search);
        foreach (DataRow row in resultTable.Rows)
        {
            id_list.Add((int)row["id"]);
            id_count++;
        }
        int rand2 = UnityEngine.Random.Range(0, id_count);
        // When the candidate query returned no rows, id_list is empty, so indexing it throws and
        // the catch just logs the error.
        try
        {
            search = "select * from " + tablename + " where id=" + id_list[rand2];
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }

        int reskill = 0;
        int skilllv = 0;
        if (rand == 6)
        {
            int resrank = 0;
            //アクセサリーのみスペシャルアタックの指定を行う
            Debug.Log("rank:" + itemrank);
            // Pairs of item ranks share a skill multiplier: 0–2 map to 1, 3–4 to 2, 5–6 to 3, 7–8
            // to 4, and 9–10 to 5.
            switch (itemrank)
            {
                case 0:
                    resrank = 1;
                    break;
                case 1:
                    resrank = 1;
                    break;
                case 2:
                    resrank = 1;
                    break;
                case 3:
                    resrank = 2;
                    break;
                case 4:
                    resrank = 2;
                    break;
                case 5:
                    resrank = 3;
                    break;
                case 6:
                    resrank = 3;
                    break;
                case 7:
                    resrank = 4;
                    break;
                case 8:
                    resrank = 4;
                    break;
                case 9:
                    resrank = 5;
                    break;
                case 10:
                    resrank = 5;
                    break;
            }
            // restemp is 1..12. Values 1..9 give skill id restemp × resrank (example: 7 × 3 = 21),
            // and values 10..12 give fixed ids 46..48.
            int restemp = UnityEngine.Random.Range(1, 13);
            if (restemp >= 10)
            {
                resrank = 1;
            }
            if (restemp < 10)
            {
                set_skill = restemp * resrank;
            }
            else
            {
                switch (restemp)
                {
                    case 10: set_skill = 46;
                        break;
                    case 11: set_skill = 47;
                        break;
                    case 12: set_skill = 48;
                        break;
                }
            }
            Debug.Log("skillid:" + set_skill);
            // Cumulative thresholds over 0..29999. Level 20 needs a roll below 10 (1 in 3000), and
            // level 1 takes every roll from 15000 up, half the range. Example: a roll of 1200
            // fails <1050 and passes <1500, giving level 12. Non-type-6 items keep skill id and
            // level 0.
            skillrank = UnityEngine.Random.Range(0, 30000);
            if (skillrank < 10)
            {
                skilllv = 20;
            }
            else if (skillrank < 30)
            {
                skilllv = 19;
            }
            else if (skillrank < 70)
            {
                skilllv = 18;
            }
            else if (skillrank < 160)
            {
                skilllv = 17;
            }
            else if (skillrank < 300)
            {
                skilllv = 16;
            }
            else if (skillrank < 500)
            {
                skilllv = 15;
            }
            else if (skillrank < 750)
            {
                skilllv = 14;
            }
            else if (skillrank < 1050)
            {
                skilllv = 13;
            }
            else if (skillrank < 1500)
            {
                skilllv = 12;
            }
            else if (skillrank < 2000)
            {
                skilllv = 11;
            }
            else if (skillrank < 2600)
            {
                skilllv = 10;
            }
            else if (skillrank < 3300)
            {
                skilllv = 9;
            }
            else if (skillrank < 4000)
            {
                skilllv = 8;
            }
            else if (skillrank < 4800)
            {
                skilllv = 7;
            }
            else if (skillrank < 5800)
            {
                skilllv = 6;
            }
            else if (skillrank < 7400)
            {
                skilllv = 5;
            }
            else if (skillrank < 9200)
            {
                skilllv = 4;
            }
            else if (skillrank < 11200)
            {
                skilllv = 3;
            }
            else if (skillrank < 15000)
            {
                skilllv = 2;
            }
            else
            {
                skilllv = 1;
            }

        }
        // The query selects a single id, so this loop normally copies one row. Weapons read their
        // attack column; every other table reads defence.
        resultTable = sqlDB.ExecuteQuery(search);
        foreach (DataRow row in resultTable.Rows)
        {
            id = (int)row["id"];
            string spr = (string)row["src"];
            spr = spr.Replace(".png", string.Empty);
            item_sprite = tablename + "/" + spr;
            item_name2 = (string)row["name"];
            if (tablename != "weapon")
            {
                dif_power = (int)row["defence"];
            }
            else
            {
                dif_power = (int)row["attack"];
            }
            rank = (int)row["rank"];
            t_name2 = tablename;
            getitem = rand;
            spaid = set_skill;
            plus = skilllv;

        }

        // The new id is the table's max id + 1. If reading the max throws, itemid falls back to 0,
        // so the inserted id becomes 1.
        search = "select max(id) as id from item";
        resultTable = sqlDB.ExecuteQuery(search);
        int itemid = 0;
        try
        {
            foreach (DataRow row in resultTable.Rows)
            {
                itemid = (int)row["id"];
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
            itemid = 0;
        }
        itemid++;

        string sql;
        // The value held in the variable plus is the rolled skill level and goes into the skilllv
        // column. The plus column itself is always written as 0, lv as 1 and equip as 0.
        sql = "insert into item (id,type,typeid,lv,plus,skillid,skilllv,equip)";
        int achiev;
        sql += " values(" + itemid + "," + getitem + ",";
        sql += " " + id + ",1,0," + spaid + "," + plus + ",0)";
        sqlDB.ExecuteQuery(sql);
        // getitem is the rolled type number and id is the row in that type's table;
        // GetItemAchievement maps this pair to an achievement number, and only values above 0 are
        // recorded.
        achiev = General.GetItemAchievement(getitem, id);
        if (achiev > 0)
            General.achievement(achiev);
        // lv is never changed from 1, so the label always reads "Lv1".
        return "" + item_name2 + " Lv" + lv + "";
    }
}
