/*
 * Test and debug handlers for buttons across several scenes. They toggle auto-exp, open and close
 * an event overlay, set money, swap hero animation frames, run SQL on GameMaster.db, drop and
 * reinitialise tables, change enemy HP and toggle tutorial prefabs. Most methods stand alone.
 * EventTest and EventEnd are a pair: the first stops the hero and moves the dungeon-change buttons
 * aside, and the second undoes both through object names that EventTest assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Numerics;

using UnityEngine;
using UnityEngine.UI;

using System.Data;//追加
using Mono.Data.Sqlite;//追加

public class test : MonoBehaviour {
    /// <summary>
    /// Move, Attack1 and Win are row numbers in the hero sprite sheet that ChangeClip reads, with
    /// three frames per row. Wait is never assigned, so it stays 0.
    /// </summary>
    int Move = 3;
    int Attack1 = 4;
    int Win = 8;
    private GameObject g;
    private int cnt = 0;

    int Wait;
    public int Hero;
    static Dictionary<string, int> bi;
    // Use this for initialization
    void Start() {
        Hero = 1;
    }

    // Update is called once per frame
    void Update() {
    }

    public void AutoE() {
        // AutoEXP mirrors the Toggle on this same GameObject.
        if (this.gameObject.GetComponent<Toggle>().isOn) {

            General.AutoEXP = true;
        } else {
            General.AutoEXP = false;
        }
    }

    public void EventTest() {
        //ヒーローの動きを止める
        GameObject.Find("BattleCanvas/MoveHero").GetComponent<HeroMoving>().state = HeroMoving.Hero_State.Wait;
        // These buttons are moved to world position (300,0) here, while EventEnd restores them
        // with localPosition (±152, 172.6).
        GameObject.Find("BattleCanvas/DungeonChangeUP").gameObject.transform.position = new UnityEngine.Vector3(300, 0);
        GameObject.Find("BattleCanvas/DungeonChangeDOWN").gameObject.transform.position = new UnityEngine.Vector3(300, 0);
        //背景にMsgWindowをかぶせる
        UnityEngine.Object prefab = Resources.Load("Prefab/Event");
        GameObject ev = Instantiate(prefab) as GameObject;
        ev.name = "Event";
        // Passing false keeps the prefab's local layout under the new parent instead of its world
        // position.
        ev.transform.SetParent(GameObject.Find("BattleCanvas/BattleScroll/content").gameObject.transform, false);

        UnityEngine.Object prefabMsg = Resources.Load("Prefab/MsgWindow");
        GameObject msg = Instantiate(prefabMsg) as GameObject;
        // The names "Event" and "MsgWindow" are the paths that EventEnd looks up to destroy these
        // objects.
        msg.name = "MsgWindow";
        msg.transform.SetParent(GameObject.Find("Canvas").gameObject.transform, false);
    }

    public void EventEnd() {
        // If EventTest has not run, Find returns null and this line throws before the hero state
        // is restored.
        Destroy(GameObject.Find("BattleCanvas/BattleScroll/content/Event").gameObject);
        Destroy(GameObject.Find("Canvas/MsgWindow").gameObject);
        GameObject.Find("BattleCanvas/MoveHero").GetComponent<HeroMoving>().state = HeroMoving.Hero_State.Move;
        GameObject.Find("BattleCanvas/DungeonChangeUP").gameObject.transform.localPosition = new UnityEngine.Vector3(152, 172.6f);
        GameObject.Find("BattleCanvas/DungeonChangeDOWN").gameObject.transform.localPosition = new UnityEngine.Vector3(-152, 172.6f);
    }

    /// <summary>
    /// マネーテスト
    /// </summary>
    public void LenTest() {
        // The values are built from decimal strings, so amounts beyond the long range can be set.
        General.Money = new BigInteger("100000000000000");
        General.Exp = new BigInteger("5000");
    }

    public void State_Wait() {
        // Because Wait is 0, this uses frames 0 to 2 of the sheet.
        ChangeClip(Wait);
    }
    public void State_Attack1() {
        ChangeClip(Attack1);
    }
    public void State_Win() {
        ChangeClip(Win);
    }
    public void State_Move() {
        ChangeClip(Move);
    }

    public void PartyMsgTest(){
        GameObject msgPanel = (GameObject)Resources.Load("Prefab/MsgPanel");
        GameObject canvas = GameObject.Find("Canvas");
        RectTransform panelPrefab = msgPanel.GetComponent<RectTransform>();
        // Instantiating the RectTransform clones its whole GameObject.
        RectTransform panel = GameObject.Instantiate(panelPrefab);
        panel.name = "MsgPanel";
        panel.transform.SetParent(canvas.transform, false);
        Text text_msg = panel.FindChild("Text").GetComponent<Text>();
        string tips = "试炼\r";
        text_msg.text = tips;

    }
    /// <summary>
    /// Loads every sprite for Heros.id and replaces the clip list with three frames in a row
    /// starting at state*3. For example, Win (8) uses sprites 24, 25 and 26. The sheet must hold at
    /// least state*3+3 sprites, and cnt counts the calls.
    /// </summary>
    public void ChangeClip(int state) {
        cnt++;
        GameObject player = GameObject.Find("MoveHero");
        SpriteAnimation main = player.GetComponent<SpriteAnimation>();
        Sprite[] heroSprite = Resources.LoadAll<Sprite>("sprite/hero/"+ Heros.id);
        main.clips = new List<Sprite>();
        main.clips.Add(heroSprite[state * 3]);
        main.clips.Add(heroSprite[state * 3 + 1]);
        main.clips.Add(heroSprite[state * 3 + 2]);
    }
    public void SqlInsertTest() {
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        // Joins each hero to its weapon through Hero.weapon.
        string query = "select Hero.name as Hname,Hero.attack as Hattack,Weapon.name as Wname, Weapon.attack as Wattack from Weapon inner join Hero on Weapon.id=Hero.weapon";
        DataTable dataTable = sqlDB.ExecuteQuery(query);
        string heroName = string.Empty;
        int heroAttack = 0;
        string weaponName = string.Empty;
        int weaponAttack = 0;

        // After the loop the locals hold the last row's values. With no rows they keep their empty
        // defaults.
        foreach (DataRow row in dataTable.Rows) {
            heroName = (string)row["Hname"];
            heroAttack = (int)row["Hattack"];
            weaponName = (string)row["Wname"];
            weaponAttack = (int)row["Wattack"];
        }

    }
    public void questTest() {
        int partyNum = Party.PageCnt;
        DateTime today = DateTime.Now;
        String todayStr = today.ToString("yyyy/MM/dd HH:mm");
        Debug.Log("Return:" + todayStr);

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        // Sets go=1, goparty and Return on the Quest row whose id is QuestMenuBase.Quest.
        string query = "update Quest set go=1,goparty=" + partyNum + ",Return='" + QuestConfirm.ReturnDate + "' where id=" + QuestMenuBase.Quest;
        sqlDB.ExecuteQuery(query);

        // Hero sprites are loaded only when the first cell of General.heros is still null.
        if (General.heros[0, 0] == null) {
            General.HeroLoad();
        }

        for (int i = 0; i < QuestConfirm.PartyMember.Count; i++) {
            GameObject Heromove = GameObject.Find("Canvas/PartyFrame/Heros/" + QuestConfirm.PartyMember[i]);
            SpriteRenderer render = Heromove.GetComponent<SpriteRenderer>();

            SpriteAnimation main = Heromove.GetComponent<SpriteAnimation>();
            main.clips.Clear();
            main.clips = new List<Sprite>();
            // PartyMember values are 1-based hero ids, hence the -1. Frame 26 is added three times
            // with looping off, so the clip ends held on that frame.
            main.clips.Add(General.heros[QuestConfirm.PartyMember[i] - 1, 24]);
            main.clips.Add(General.heros[QuestConfirm.PartyMember[i] - 1, 25]);
            main.clips.Add(General.heros[QuestConfirm.PartyMember[i] - 1, 26]);
            main.clips.Add(General.heros[QuestConfirm.PartyMember[i] - 1, 26]);
            main.clips.Add(General.heros[QuestConfirm.PartyMember[i] - 1, 26]);
            main.isLoop = false;
        }
    }
    public void deleteParty() {
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        string query = "delete from Party";
        sqlDB.ExecuteQuery(query);
    }
    public void deleteDataBase() {
        // The first pass drops every table named in General.Table. The second pass calls
        // General.InitialTable on each name, but only after all the drops are done.
        for(int i = 0; i < General.Table.Length;i++){
            InitialTable(General.Table[i]);
        }
        for(int i = 0; i < General.Table.Length;i++){
            General.InitialTable(General.Table[i]);
        }
    }
    void InitialTable(string tableName) {
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        // Drop errors are only logged, so a missing table does not stop the loop.
        try {
            string query = "drop table " + tableName;
            sqlDB.ExecuteQuery(query);
        } catch (SqliteException ex) {
            Debug.Log("err=" + ex + " table=" + tableName);
        }
    }

    public void toLoading() {
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("loading", 0f);
    }

    public void condbuttontest(){
        try
        {
            // The lookup only checks that the button can be found; a failure is logged.
            var cond = GameObject.Find("PartyCndButton/condition").GetComponent<Button>();
        }
        catch(System.Exception e){
            Debug.Log("" + e);
        }
    }

    public void createDatabase() {
    }

    public void EnemyHpMinus() {
        g = GameObject.Find("BattleCanvas/BattleScroll/content/0");
        // Reads the enemy's hp, lowers it by 1 and writes it back to the same component.
        BigInteger hp = g.transform.FindChild("Enemy").GetComponent<enemy>().hp;
        hp -= 1;
        g.transform.FindChild("Enemy").GetComponent<enemy>().hp = hp;

    }
    public void EnemyHPZero() {
        g = GameObject.Find("BattleCanvas/BattleScroll/content/0");
        BigInteger hp = g.transform.FindChild("Enemy").GetComponent<enemy>().hp;
        hp = 0;
        g.transform.FindChild("Enemy").GetComponent<enemy>().hp = hp;

    }


	public void NewEnemy()
	{
		GameObject cutIn = (GameObject)Resources.Load("Prefab/CutIn");
		GameObject res = GameObject.Instantiate(cutIn);
		res.name = "CutIn";
	}

	public void actest () {
		General.achievement(1);
	}

	public void ac1test () {
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string query;
		query = "update achievement set get=1 where id=36";
		sqlDB.ExecuteQuery(query);
		Debug.Log("" + query);
	}

	public void spatktest () {
		GameObject moveHero = GameObject.Find("MoveHero");
		foreach (Transform child in moveHero.transform)
		{
			// Child names are numbers starting at 0, so +1 gives the hero id; child "0" is hero 1.
			// A name that is not a number makes int.Parse throw.
			int heroid = int.Parse (child.name) + 1;
			int chance = General.SPAttackRate (heroid);
			Debug.Log ("SPattackRate=" + chance);
		}
	}

    public void testTime() {

        // The value is DateTime.ToBinary text, and GetString returns "" when the key is absent.
        String finishDateStr = PlayerPrefs.GetString("finishDate");
        if (finishDateStr != string.Empty) {
            Debug.Log("old;" + finishDateStr);
            DateTime finishDate = DateTime.FromBinary(Convert.ToInt64(finishDateStr));
            TimeSpan ts = finishDate - DateTime.Now;

        }
        DateTime today = DateTime.Now;

        // The current time overwrites the stored value on every call.
        PlayerPrefs.SetString("finishDate", today.ToBinary().ToString());
        PlayerPrefs.Save();
    }
    public void HeroAchivTest(){
        GameObject msgCanvas = (GameObject)Resources.Load("Prefab/msgCanvas");
        GameObject res = GameObject.Instantiate(msgCanvas);
        Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        Canvas wCanvas = res.gameObject.GetComponent<Canvas>();
        // The new canvas is given the main camera so that it renders through it.
        wCanvas.worldCamera = mainCamera;
        res.transform.FindChild("MsgPanel/Text").GetComponent<Text>().text = "获得新的战果！\r\r";
    }

    //チュートリアル用
    public void tutorial() {
        var tutorial = GameObject.Find("tutorial_main").gameObject;
        string tutorialName = "";
        // Picks a tutorial prefab from the scene name. In hero and upgrade the choice depends on
        // showStatus, and any other scene leaves the name empty.
        switch(Application.loadedLevelName){
            case "main":
                tutorialName = "tutorial_1";
                break;
            case "quest":
                tutorialName = "tutorial_2";
                break;
            case "party":
                tutorialName = "tutorial_3";
                break;
            case "hero":
                if (GameObject.Find("tutorial_main").GetComponent<tutorialButtonShowHide>().showStatus == 1)
                {
                    tutorialName = "tutorial_4";
                }
                else
                {
                    tutorialName = "tutorial_5";
                }
                break;
            case "upgrade":
                if (GameObject.Find("tutorial_main").GetComponent<tutorialButtonShowHide>().showStatus == 1)
                {
                    tutorialName = "tutorial_7";
                } else {
                    tutorialName = "tutorial_6";
                }
                break;
        }
        // A childCount of 1 means no tutorial is shown, so one is created as the first sibling.
        // Otherwise the "tutorial" child is destroyed, so each call toggles it.
        if (tutorial.transform.childCount == 1) {
            GameObject tutorialObj = (GameObject)Instantiate(Resources.Load("Prefab/tutorial/" + tutorialName));
            tutorialObj.transform.SetParent(tutorial.transform, false);
            tutorialObj.name = "tutorial";
            tutorialObj.transform.SetSiblingIndex(0);
        } else {
            var childTutorial = tutorial.transform.FindChild("tutorial").gameObject;
            Destroy(childTutorial);
        }
    }
}
