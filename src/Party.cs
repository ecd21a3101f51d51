/*
 * Builds the party screen when the scene starts. On the first visit it shows a description panel
 * for three seconds. It makes sure hero data is loaded and adds a default party row if the Party
 * table is empty. For each Party row, PartyIn places an animated hero into that party's frame
 * under Canvas/ScrollView/content/<id>/Heros, and frames referenced by Quest.GoParty get the
 * on-quest MSG text. The static PageCnt, the frame being shown, is also read and changed by
 * PartyFrameMove and PartyCondButton. Once PageCnt is set, GuildCheck marks heroes in the shown
 * party who share a guild.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Party : MonoBehaviour
{
    /// <summary>
    /// Sets how many frames PartyFrameController creates and the highest PageCnt that
    /// PartyFrameMove allows, which is PartyMax - 1.
    /// </summary>
    public static int PartyMax = 20; //Party上限数
    public static int PartyNumMax = 5; //HotParty人数上限
    /// <summary>
    /// Index of the frame on screen, where 0 is the main party; it is set in Start and changed by
    /// swipes in PartyFrameMove.
    /// </summary>
    public static int PageCnt; //遷移数回数
    public static int[,] PartyList;//PartyID,ユニットID
    public static int[] Partys;//PartyID,ユニットID

    public static int ptcnt;//Party最大数
    public static int onCondition;
    /// <summary>
    /// Read only in Start: when it is 1 and the previous scene was "quest", PageCnt keeps its
    /// earlier value instead of being reset to 1.
    /// </summary>
    public static int ReturnFlg;
    /// <summary>
    /// Prefab that GuildCheck clones as an "effect_up" child onto each hero who shares a guild with
    /// another member.
    /// </summary>
    [SerializeField] public RectTransform Pup;

    /// <summary>
    /// Set to 1 only on a first visit; while it is 1, Update adds frame time to timer until three
    /// seconds pass.
    /// </summary>
    private int desc_flg;//３秒間説明画像表示をuse
    private float timer;

    // Use this for initialization
    void Start()
    {
        SqliteDatabase sql = new SqliteDatabase("GameMaster.db");
        // A default of 1 means the panel shows when the key has never been written; writing 0 and
        // saving at once limits it to the first visit.
        int showDescription = PlayerPrefs.GetInt("PartyDescription", 1);
        // GameObject.Find returns only active objects, so the panel must start active in the
        // scene; on later visits it is hidden right away.
        GameObject obj = GameObject.Find("tutorial_main/PartyDescription");

        desc_flg = 0;
        if (showDescription == 1)//初回のみ３秒間説明を表示する
        {
            PlayerPrefs.SetInt("PartyDescription", 0);
            PlayerPrefs.Save();
            desc_flg = 1;

            obj.gameObject.SetActive(true);
        }
        else
        {
            obj.gameObject.SetActive(false);
        }

        //キャラデータ読み込みが終わっていなかったら
        if(General.heros[0, 0] == null)
        {
            // PartyIn reads sprites from General.heros, so the data must be loaded before the
            // party loop below.
            General.HeroLoad();
        }

        PartyList = new int[PartyMax, PartyNumMax];
        Partys = new int[PartyMax];

        int partyCount = 0;
        string partyCndQuery = "SELECT Count(Party.id) AS ct FROM Party";


        //パーティが１つもなかったら
        DataTable countTable = sql.ExecuteQuery(partyCndQuery);

        foreach (DataRow record in countTable.Rows)
        {
            // COUNT returns a single row, so this loop runs once and holds the number of parties.
            partyCount = (int)record["ct"];
        }

        if (partyCount == 0)
        {
            // A fresh database starts with hero 1 in the main party (id 0) and the other four
            // slots empty.
            partyCndQuery = "insert into party(id,p1,p2,p3,p4,p5) values(0,1,0,0,0,0)";
            sql.ExecuteQuery(partyCndQuery);
        }

        string query = "select * from Party";

        DataTable party = sql.ExecuteQuery(query);
        int id = 0;
        foreach (DataRow record in party.Rows)
        {
            int p1 = 0, p2 = 0, p3 = 0, p4 = 0, p5 = 0;
            //Party_id
            id = (int)record["id"];

            // A null column and a 0 both mean an empty slot, so only non-zero hero ids reach
            // PartyIn.
            if (record["p1"] != null) { p1 = (int)record["p1"]; }
            else p1 = 0;

            if (record["p2"] != null) { p2 = (int)record["p2"]; }
            else p2 = 0;

            if (record["p3"] != null) { p3 = (int)record["p3"]; }
            else p3 = 0;

            if (record["p4"] != null) { p4 = (int)record["p4"]; }
            else p4 = 0;

            if (record["p5"] != null) { p5 = (int)record["p5"]; }
            else p5 = 0;

            //Heroが入ってたら表示処理
            if (p1 != 0)
            {
                // The party id is used as the page, matching the frame named "<id>" that
                // PartyFrameController creates, so that frame must already exist.
                PartyIn(id, p1);
            }
            if (p2 != 0)
            {
                PartyIn(id, p2);
            }
            if (p3 != 0)
            {
                PartyIn(id, p3);
            }
            if (p4 != 0)
            {
                PartyIn(id, p4);
            }
            if (p5 != 0)
            {
                PartyIn(id, p5);
            }
            // Each Quest row whose GoParty equals this party id marks its frame as away on a
            // quest.
            string cutquery = "select * from Quest where GoParty=" + id;
            DataTable goParty = sql.ExecuteQuery(cutquery);
            foreach (DataRow rcuts in goParty.Rows)
            {
                GameObject msgObj = GameObject.Find("Canvas/ScrollView/content/" + id + "/MSG");
                msgObj.GetComponent<Text>().text = "任务出发中\r\r";

            }

        }
        //初期表示はメイン（0）に指定
        //１回目はメインをクエスト後は前回場所を保つ 
        if (SceneChangeList.SceneChangeArray.Count > 0)
        {
            // The last entry in SceneChangeArray is the scene the player came from.
            string s = SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1];
            if (s == "quest")
            {
                if (ReturnFlg == 1)
                {
                }
                else
                {
                    PageCnt = 1;
                }
                // The frame is repositioned only when the player comes back from the quest scene;
                // in other cases PageCnt is 0 and no move happens.
                PartyFrameMoving(PageCnt);
            }
            else
            {
                PageCnt = 0;
            }
        }
        else
        {
            PageCnt = 0;
        }

        //Partyにかぶってヒーローがいるか表示する
        GameObject PartyCondition = GameObject.Find("PartyCndButton/condition");
        // GuildCheck reads PageCnt, so it has to run after the branch above has set it.
        GuildCheck();
        int ct = SceneChangeList.SceneChangeArray.Count;
        if (ct > 0)
        {
            if (SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1] == "quest")
            {
                // The condition button is shown only when the previous scene was "quest".
                PartyCondition.SetActive(true);
            }
            else
            {
                PartyCondition.SetActive(false);
            }
        }
        else
        {
            PartyCondition.SetActive(false);
        }

    }
    // Update is called once per frame
    void Update()
    {
        // On Android, the back key returns to the quest scene only when the player came from
        // there.
        if ((Application.platform == RuntimePlatform.Android)
            && Input.GetKey(KeyCode.Escape)
            && SceneChangeList.SceneChangeArray.Count > 0
            && SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1] == "quest") //戻る
        {
            SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("quest", 0.2f);
        }


        if (desc_flg == 1)
        {
            timer += Time.deltaTime;
            // Hides the panel after three seconds and clears desc_flg so this check stops.
            if(timer >= 3.0f)//３秒間だけ
            {
                desc_flg = 0;
                GameObject obj = GameObject.Find("tutorial_main/PartyDescription");
                obj.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The hero id in num is 1-based. Rows 9, 10, 11 and 10 of General.heros[num - 1] are set as a
    /// looping sequence, so hero 4 uses heros[3, 9..11]. The clips are changed on the loaded prefab
    /// before it is instantiated, so the new instance gets them.
    /// </summary>
    public static void PartyIn(int page, int num)
    {
        //Resourcesの指定フォルダからプレハブを取得しinstantiate
        GameObject prefabObj = (GameObject)Resources.Load("Prefab/PAnimHero");
        RectTransform prefab = prefabObj.GetComponent<RectTransform>();
        SpriteRenderer spr = prefab.GetComponent<SpriteRenderer>();

        SpriteAnimation anim = prefab.GetComponent<SpriteAnimation>();

        //前のを削除
        anim.clips.Clear();
        //　キャラ画像読込
        anim.clips = new List<Sprite>();
        anim.clips.Add(General.heros[num - 1, 9]);
        anim.clips.Add(General.heros[num - 1, 10]);
        anim.clips.Add(General.heros[num - 1, 11]);
        anim.clips.Add(General.heros[num - 1, 10]);

        anim.isLoop = true;

        //Heroフレームを探索
        GameObject Slot = GameObject.Find("Canvas/ScrollView/content/" + page + "/Heros").gameObject;

        // Instantiate()で生成するとprefabの情報がrectTransform変数に入ります
        RectTransform rectTransform = Instantiate(prefab);

        // rectTransformの親を指定することで、Hierarchyにも追加され表示される
        rectTransform.transform.localScale = new Vector3(-103f, 103f);
        // Naming the clone after the hero id lets GuildCheck find it at Heros/<id>. The negative x
        // scale above mirrors the sprite.
        rectTransform.name = "" + num;
        // Passing false keeps the local scale and position set on the prefab instead of keeping
        // its world values.
        rectTransform.SetParent(Slot.transform, false);
        //Heroフレームを探索
        Text obj = GameObject.Find("Canvas 1/ScrollView/Content/" + num + "/Pt").GetComponent<Text>();
        // Marks the hero's entry in the "Canvas 1" list as in use, so a hero with that id must
        // exist in that list.
        obj.text = "使用中";
    }
    /// <summary>
    /// Tweens the content object over 0.1 s to an x worked out from the current world x of frame 0.
    /// </summary>
    public void PartyFrameMoving(int ct)
    {
        float hand, margin;
        float firstX = GameObject.Find("Canvas/ScrollView/content/0").transform.position.x;

        hand = firstX * 3;
        margin = hand + firstX * (1.5f * ct);
        margin = hand;
        //一つ先に移動
        GameObject top = GameObject.Find("Canvas/ScrollView/content");
        iTween.MoveTo(top, iTween.Hash(
               "x", margin,
               "time", 0.1f));
    }

    public void PartyListOut()
    {
        for (int i = 0; i < PartyMax; i++)
        {
            int num = PartyList[i, 0];
        }
    }

    /// <summary>
    /// Marks heroes in party PageCnt who share a guild with another member. For members 3, 7 and 9,
    /// with 3 and 7 in guild 2, the filter is "guild_hero_master.id=3 Or guild_hero_master.id=7 Or
    /// guild_hero_master.id=9". Guild 2 counts 2, passes HAVING &gt; 1, and all of its heroes are
    /// collected. Only those placed under this frame's Heros get the effect.
    /// </summary>
    void GuildCheck()
    {
        //同じギルドがいないかチェック
        string query = "select * from Party where id=" + PageCnt;
        SqliteDatabase sql = new SqliteDatabase("GameMaster.db");
        DataTable Party = sql.ExecuteQuery(query);
        List<int> Party_unit = new List<int>();

        foreach (DataRow record in Party.Rows)
        {
            if (record["p1"] != null && (int)record["p1"] != 0) { Party_unit.Add((int)record["p1"]); }
            if (record["p2"] != null && (int)record["p2"] != 0) { Party_unit.Add((int)record["p2"]); }
            if (record["p3"] != null && (int)record["p3"] != 0) { Party_unit.Add((int)record["p3"]); }
            if (record["p4"] != null && (int)record["p4"] != 0) { Party_unit.Add((int)record["p4"]); }
            if (record["p5"] != null && (int)record["p5"] != 0) { Party_unit.Add((int)record["p5"]); }
        }

        // With no members the WHERE clause below would be empty, so the method stops here.
        if (Party_unit.Count == 0) { return; }


        string guildsearch = "";
        //SQLで探せるように文字加工
        for (int i = 0; i < Party_unit.Count; i++)
        {
            // " Or " goes between terms and not after the last one.
            if (i != Party_unit.Count - 1)
            {
                guildsearch = guildsearch + "guild_hero_master.id=" + Party_unit[i] + " Or ";
            }
            else
            {
                guildsearch = guildsearch + "guild_hero_master.id=" + Party_unit[i];
            }
        }

        //重複しているギルドでgrougしたのを抽出
        query = "SELECT guild_Name_master.name, guild_hero_master.guildid, Count(guild_Name_master.name) AS cnt "
                    + "FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid "
                    + "WHERE " + guildsearch + " "
                    + "GROUP BY guild_Name_master.name, guild_hero_master.guildid "
                    + "HAVING (((Count(guild_Name_master.name))>1));";
        // This query and the per-guild lookups use General.sqlDB, not the local connection opened
        // above.
        DataTable GuildCnt = General.sqlDB.ExecuteQuery(query);
        List<int> GuildIDs = new List<int>();
        foreach (DataRow record in GuildCnt.Rows)
        {
            GuildIDs.Add((int)record["guildid"]);
        }

        //ギルド重複してるものを抽出
        List<int> GuildHeroIDs = new List<int>();//ヒーローIDを作る

        for (int i = 0; i < GuildIDs.Count; i++)
        {
            query = "select * from guild_hero_master where guildid=" + GuildIDs[i];
            DataTable GuildHero = General.sqlDB.ExecuteQuery(query);
            foreach (DataRow record in GuildHero.Rows)
            {
                GuildHeroIDs.Add((int)record["id"]);
            }
        }

        Vector3 localPos = new Vector3(-0.05f, -0.08f);
        Vector3 v4 = new Vector3(1, 1);

        //探して戦闘ユニットにオブジェクトをつける
        for (int i = 0; i < GuildHeroIDs.Count; i++)
        {
            // Find returns null for guild members who are not in this party, so only present
            // heroes get a clone.
            GameObject HeroObj = GameObject.Find("Canvas/ScrollView/content/" + PageCnt + "/Heros/" + GuildHeroIDs[i]);
            if (HeroObj != null)
            {
                // With no parent, the world position given here is also the local one, and
                // SetParent(…, false) keeps it, so the effect sits at (-0.05, -0.08) relative to
                // the hero.
                RectTransform clone = (RectTransform)Instantiate(Pup, localPos, Quaternion.identity);
                clone.SetParent(HeroObj.transform, false);
                clone.name = "effect_up";
            }
        }
    }

}
