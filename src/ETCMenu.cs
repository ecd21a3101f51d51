/*
 * Button handlers for the extras menu. Each screen button plays the confirm sound and loads its
 * scene through FadeManager with a 0.2 s fade. btnReset asks for confirmation and, only on a yes,
 * resetdata rewrites the GameMaster.db tables, the PlayerPrefs keys and the General fields back to
 * their starting values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ETCMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//アイテム図鑑
	public void ETC_ItemList(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		// View type 3 is set before the load so it is already in place when the ItemList scene
		// starts.
		General.ItemListViewType = (int)Common.ItemListViewType.equip;
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("ItemList", 0.2f);
	}

	//過去の記録
	public void Achievement(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("achievement", 0.2f);
	}

	//ヘルプ
	public void Help(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("help", 0.2f);
	}
	
	//図鑑
	public void Library(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("library", 0.2f);
	}

	//option
	public void OPTION(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("option", 0.2f);
	}

	public void btnReset(){
		DialogManager.Instance.SetLabel("是\r", "否\r\r", "关闭\r");
		DialogManager.Instance.ShowSelectDialog(
			"游戏的进行状态全部重设。\n" +
			"此操作无法撤销。可以吗？\r\r\r\r\r\r\r\r\r\r\r\r\r\r\r"
			, result =>
			{
				// A false result, from either of the other two labels, leaves all data untouched.
				if (result)
				{
					resetdata();
				}
			});
	}

	public void status(){
	}

	//リセット
	void resetdata(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		// The queries run in order against GameMaster.db.
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string query = string.Empty;

		// Every enemy is cleared first, then id 1 is reopened, so only the first enemy is left
		// open.
		query = "update enemyMasterN set DOWN=0,OPEN=0";
		sqlDB.ExecuteQuery(query);
		query = "update enemyMasterN set OPEN=1 where id=1";
		sqlDB.ExecuteQuery(query);
		query = "update accesory set Get=0";
		sqlDB.ExecuteQuery(query);
		query = "update armor set Get=0";
		sqlDB.ExecuteQuery(query);
		query = "update globe set Get=0";
		sqlDB.ExecuteQuery(query);
		query = "update helm set Get=0";
		sqlDB.ExecuteQuery(query);
		query = "update shield set Get=0";
		sqlDB.ExecuteQuery(query);
		query = "update shoes set Get=0";
		sqlDB.ExecuteQuery(query);
		query = "update weapon set Get=0";
		sqlDB.ExecuteQuery(query);
		query = "update accesory set Get=0";
		sqlDB.ExecuteQuery(query);
		// The drop has to come first because SQLite's CREATE TABLE fails when the table already
		// exists. Hero is rebuilt as a copy of Hero_master.
		query = "drop table Hero";
		sqlDB.ExecuteQuery(query);
		query = "create table Hero as select * from Hero_master";
		sqlDB.ExecuteQuery(query);
		query = "update hero_skill set lv=0";
		sqlDB.ExecuteQuery(query);
		query = "delete from item";
		sqlDB.ExecuteQuery(query);
		query = "update Party set name='',p1=0,p2=0,p3=0,p4=0,p5=0";
		sqlDB.ExecuteQuery(query);
		query = "update Quest set Go=0,GoParty=0,Return=''";
		sqlDB.ExecuteQuery(query);

		// Money and experience are BigInteger, so they are written to PlayerPrefs as strings.
		System.Numerics.BigInteger BreakMoney = new System.Numerics.BigInteger("0");
		System.Numerics.BigInteger BreakExp = new System.Numerics.BigInteger("0");
		General.Money = BreakMoney;
		General.Exp = BreakExp;
		PlayerPrefs.SetString("Money", string.Empty + BreakMoney);
		PlayerPrefs.SetString("Exp", string.Empty + BreakExp);

		General.NowDungeon = 1;
		TrainChange.TrainHero = 1;
		PlayerPrefs.SetInt("NowDungeon", 1);
		PlayerPrefs.SetInt("TrainHero", 1);
		PlayerPrefs.SetInt("Event", 0);
		PlayerPrefs.SetInt("PartyDescription", 1);

		// These sound and option flags are reset only in memory. Only the PlayerPrefs keys above
		// are saved.
		General.BGM = 1;
		General.SE = 1;
		General.Push = 1;
		General.Spattack_Skip = 0;

		// Flushes every PlayerPrefs value set above to storage.
		PlayerPrefs.Save();

		General.Money = (System.Numerics.BigInteger)0;
		General.Exp = (System.Numerics.BigInteger)0;
		General._EventScene = 0;
		Loading.EnemyLoad();
	}

}
