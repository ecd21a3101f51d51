/*
 * Runs at boot. It resets money and exp, loads prefs and hero data, and initializes each table in
 * General.Table. When the dimengeonMove pref is 1, it wipes the run. It then loads enemy data into
 * General's enemy lists and fades to the title scene. DimengeonLoad returns GameMaster.db and
 * prefs to a fresh-start state. EnemyLoad is public and clears its lists first, so repeated calls
 * replace the data rather than append to it.
 */
using System.Data;
using System.Numerics;
using UnityEngine;

public class Loading : MonoBehaviour
{
    #region Public Variables
    #endregion Public Variables

    #region Void Start

    /// <summary>
    /// データベース、モンスター、アニメーション読み込み
    /// </summary>
    private void Start()
    {
        General.Money = new BigInteger("0");
        General.Exp = new BigInteger("0");

        General.LoadPrefs();

        General.Message("HeroDataLoading");
        General.HeroLoad();
        General.Message("HeroDataLoading Success");

        //ゲーム全体のテーブルを初期化
        for (int i = 0; i < General.Table.Length; i++)
        {
            General.InitialTable(General.Table[i]);
        }

        //ダンジョン移動先がここの場合は
        if (PlayerPrefs.GetInt("dimengeonMove", 0) == 1)
        {
            // The flag is cleared and saved before the reset runs, so the reset is requested only
            // once.
            PlayerPrefs.SetInt("dimengeonMove", 0);
            PlayerPrefs.Save();
            DimengeonLoad();
        }

        // Runs after the optional reset so the loaded DOWN and OPEN values reflect the cleared
        // enemy table.
        EnemyLoad();

        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("title", 0.2f);
    }

    #endregion Void Start
    #region Void Update

    // Update is called once per frame
    private void Update()
    {
    }

    #endregion Void Update

    #region EnemyLoad

    /// <summary>
    /// Hero is dropped and recreated from Hero_master, so every Hero column returns to its master
    /// value.
    /// </summary>
    private void DimengeonLoad()
    {
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        string sqlQuery = string.Empty;

        //ダンジョン再挑戦初期化
        sqlQuery = "update enemyMasterN set DOWN=0,OPEN=0";
        // Every enemy is marked not defeated and closed, then only id 1 is reopened by the next
        // query.
        sqlDB.ExecuteQuery(sqlQuery);

        //ダンジョンへ進めるよう初期化
        sqlQuery = "update enemyMasterN set OPEN=1 where id=1";
        sqlDB.ExecuteQuery(sqlQuery);

        //勇者の補正値初期化
        sqlQuery = "drop table Hero";
        // The drop must come before the create below, which rebuilds the table under the same
        // name.
        sqlDB.ExecuteQuery(sqlQuery);

        //ダンジョン再挑戦、持ち物初期化
        sqlQuery = "create table Hero as select * from Hero_master";
        sqlDB.ExecuteQuery(sqlQuery);

        //勇者のスキルレベル0に
        sqlQuery = "update hero_skill set lv=0";
        sqlDB.ExecuteQuery(sqlQuery);

        //持ち物初期化
        sqlQuery = "delete from item";
        // Removes every owned item, which also empties what LoadItemList would find.
        sqlDB.ExecuteQuery(sqlQuery);

        //パーティ初期化
        sqlQuery = "update Party set name='',p1=0,p2=0,p3=0,p4=0,p5=0";
        sqlDB.ExecuteQuery(sqlQuery);

        //探索初期化
        sqlQuery = "update Quest set Go=0,GoParty=0,Return=''";
        sqlDB.ExecuteQuery(sqlQuery);

        //ゴールド初期化
        BigInteger Money = 0;
        BigInteger Exp = 0;
        // Prefs store the values as strings, here both "0".
        PlayerPrefs.SetString("Money", "" + Money);
        PlayerPrefs.SetString("Exp", "" + Exp);

        //ダンジョンレベルの初期化
        General.NowDungeon = 1;
        TrainChange.TrainHero = 1;

        PlayerPrefs.SetInt("NowDungeon", General.NowDungeon);
        PlayerPrefs.SetInt("TrainHero", TrainChange.TrainHero);

        PlayerPrefs.Save();
        // The in-memory values are set to match the prefs just saved.
        General.Money = 0;
        General.Exp = 0;
    }

    /// <summary>
    /// Clears all eight lists and appends one entry per enemyMasterN row to each, so index i in
    /// every list describes the same enemy.
    /// </summary>
    public static void EnemyLoad()
    {
        //以前のリストを削除
        General.EnemySprite.Clear();
        General.EnemyHP.Clear();
        General.EnemyPrice.Clear();
        General.EnemyPay.Clear();
        General.EnemyAttack.Clear();
        General.EnemyDown.Clear();
        General.EnemyOpen.Clear();
        General.EnemyRank.Clear();
        string sqlQuery = string.Empty;

        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");

        sqlQuery = "select * from enemyMasterN";
        DataTable records = sqlDB.ExecuteQuery(sqlQuery);

        foreach (DataRow record in records.Rows)
        {
            string img = (string)record["SRC"];

            // The extension is stripped because Resources.Load paths omit it.
            img = img.Replace(".png", string.Empty);

            Sprite sprite = Resources.Load<Sprite>("sprite/enemy/" + img);
            General.EnemySprite.Add(sprite);

            // HP, PRISE, PAY and ATTACK are read as text and built into BigInteger values; DOWN,
            // OPEN and RANK are cast to int.
            BigInteger num = new BigInteger((string)record["HP"]);

            General.EnemyHP.Add(num);

            num = new BigInteger((string)record["PRISE"]);

            General.EnemyPrice.Add(num);

            num = new BigInteger((string)record["PAY"]);

            General.EnemyPay.Add(num);

            num = new BigInteger((string)record["ATTACK"]);

            General.EnemyAttack.Add(num);

            General.EnemyDown.Add((int)record["DOWN"]);
            General.EnemyOpen.Add((int)record["OPEN"]);

            General.EnemyRank.Add((int)record["RANK"]);
        }
    }

    #endregion EnemyLoad
}
