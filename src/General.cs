/*
 * Holds the game's global state in static fields and the helpers that read and write it: money and
 * experience as BigInteger totals saved to PlayerPrefs as decimal strings, settings flags, and
 * hero sprites loaded from Resources. Hero stats come from the GameMaster.db SQLite tables.
 * GetStatus writes one hero's attack, defence and search into the shared static atk, def and sch
 * fields. GetHeroAttack calls it for each party member and then overwrites those same fields with
 * party totals, so callers must read them right after the call. Other helpers unlock achievements,
 * count collected items and format large numbers with myriad-unit suffixes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Numerics;
using System.Linq;
using System.Collections.Generic;

#region General Stuff
public class General : MonoBehaviour {

	public static int StatusReturn = 0;
	public static int PartyToHeroStatus = 0;
	public static DateTime GameStart;
	/// <summary>
	/// Hero sprite table indexed by hero row, then sprite frame; HeroLoad fills row i from the
	/// sheet in folder i+1.
	/// </summary>
	public static Sprite[,] heros = new Sprite[63,48];
	/// <summary>
	/// Shared connection used by SPAttackRate; the other query helpers open their own
	/// SqliteDatabase on the same file.
	/// </summary>
	public static SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
	public static int SelectedHero = 0;
	public static int SelectedItemType;
	public static BigInteger Money = 0;
	public static BigInteger Exp = 0;
	public static int Spattack_Skip = 0;
	public static int TapPower = 0;
	public static bool AutoMove = false;
	public static bool AutoEXP = false;
	public static int AutoEXPSpeed = 0;

	public static int SortIndex = 0;
	public static string SortSceneName;
	/// <summary>
	/// Output slots: GetStatus leaves one hero's stats here and GetHeroAttack replaces them with a
	/// party sum, so each call overwrites the previous result.
	/// </summary>
	public static BigInteger atk = new BigInteger();
	public static BigInteger def = new BigInteger();
	public static BigInteger sch = new BigInteger();
	public static BigInteger TotalAtk = new BigInteger();
	public static BigInteger TotalDef = new BigInteger();
	public static BigInteger TotalSch = new BigInteger();
	public static BigInteger HitPoint = new BigInteger();
	public static int BGM = 0;
	public static int SE = 0;
	public static int Push = 0;
	public static int Dimengeion = 0;

	public static List<string> guildName = new List<string>();
	public static List<string> partyName = new List<string>();
	public static List<int> partyID = new List<int>();

	public static int _EventScene;	
	
	public static bool Event_Run = false;
	public static List<Sprite> EnemySprite = new List<Sprite>();
	public static List<BigInteger> EnemyHP = new List<BigInteger>();
	public static List<BigInteger> EnemyPay = new List<BigInteger>();
	public static List<BigInteger> EnemyPrice = new List<BigInteger>();
	public static List<BigInteger> EnemyAttack = new List<BigInteger>();
	public static List<int> EnemyOpen = new List<int>();
	public static List<int> EnemyRank = new List<int>();
	public static List<int> EnemyDown = new List<int>();
	public static List<int> SPARate = new List<int>();
	public static List<int> SPAid = new List<int>();
	public static int SPAchar=0;
	
	public static int ItemListViewType = 0;
	public static int NowDungeon = 0;
	public static int DungeonMax = 0;
	public static int ReturnView = 0;
	
	public static string[] Table ={"accesory","armor","globe","helm","Party","Quest","shield","shoes","weapon","Hero","skill","item","guild_Name","guild_hero"}; //テーブル一覧

	void Start () {
	}

	/// <summary>
	/// Adds m, which is negative when spending, and refreshes the gold label; the empty catch
	/// swallows the exception raised when Score/txtGold is absent from the current scene, so the
	/// total still changes there.
	/// </summary>
	public static void AddMoney(BigInteger m) {
		Money += m;
		try {
			GameObject.Find("Score/txtGold").GetComponent<Text> ().text = "" + StringFormat(Money);
		} catch {
		}
	}

	public static void AddExp(BigInteger e) {
		Exp += e;
		try {
			GameObject.Find("Score/txtExp").GetComponent<Text> ().text = "" + StringFormat(Exp);
		} catch {
		}
	}


	//-- お金の保存
	public static void SavePrefs() {
		// BigInteger values are stored as decimal strings because PlayerPrefs only holds int,
		// float and string; LoadPrefs parses them back.
		PlayerPrefs.SetString ("Money", "" + Money);
		PlayerPrefs.SetString ("Exp", "" + Exp);
		PlayerPrefs.SetInt ("NowDungeon", NowDungeon);
		PlayerPrefs.SetInt ("TrainHero", TrainChange.TrainHero);
		PlayerPrefs.SetInt ("Dimengeion", Dimengeion);
		PlayerPrefs.SetInt ("BGM", BGM);
		PlayerPrefs.SetInt ("SE", SE);
		PlayerPrefs.SetInt ("PUSH", Push);
		PlayerPrefs.SetInt ("SPAttack_Skip", Spattack_Skip);
		PlayerPrefs.Save ();
	}

	//-- お金のロード
	public static void LoadPrefs() {
		// Missing or empty keys are treated as "0", so money and experience start at zero on first
		// launch.
		var s = PlayerPrefs.GetString ("Money");
		if (s == null || s == "") {
			s = "0";
		}
		Money = new BigInteger ("" + s);

		s = PlayerPrefs.GetString ("Exp");
		if (s == null || s == "") {
			s = "0";
		}
		Dimengeion = PlayerPrefs.GetInt ("Dimengeion",0);
		BGM = PlayerPrefs.GetInt ("BGM",1);
		SE = PlayerPrefs.GetInt ("SE",1);
		Push = PlayerPrefs.GetInt ("PUSH",1);
		Spattack_Skip = PlayerPrefs.GetInt ("SPAttack_Skip",0);
		Exp = new BigInteger ("" + s);
		// On first launch the current time is encoded with ToBinary and written back, so later
		// loads read the same stored start time instead of a new one.
		var g = PlayerPrefs.GetString ("StartDate",DateTime.Now.ToBinary().ToString());
		PlayerPrefs.SetString ("StartDate",g);
		GameStart = DateTime.FromBinary(Convert.ToInt64(g));
		NowDungeon = PlayerPrefs.GetInt ("NowDungeon");
		TrainChange.TrainHero = PlayerPrefs.GetInt ("TrainHero");
		// Reading with default 0 and writing it back makes sure the Event key exists after the
		// first load.
		_EventScene = PlayerPrefs.GetInt ("Event",0);
		PlayerPrefs.SetInt ("Event",_EventScene);
		PlayerPrefs.Save ();
	}

	//-- データベースのチェック
	public static void InitialTable (string tableName) {
		try {
			SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
			// Single quotes are doubled for the string literal in the lookup and double quotes for
			// the quoted identifier in CREATE TABLE, so a name containing either still forms valid
			// SQL.
			string safeName = (tableName ?? "").Replace("'", "''");
			string safeIdent = (tableName ?? "").Replace("\"", "\"\"");
			string query = "SELECT COUNT(*) as ct FROM sqlite_master WHERE type='table' AND name='"+safeName+"'";
			DataTable dt = sqlDB.ExecuteQuery(query);
			int ct = 0;
			foreach (DataRow n in dt.Rows) {
				ct = (int)n["ct"];
			}
			// When the table is missing it is created as a full copy of its name+"_master"
			// counterpart, e.g. "weapon" from "weapon_master", so the game works on a copy of the
			// master rows.
			if (ct == 0) {
				string query2 = "create table \""+ safeIdent + "\" as select * from \"" + safeIdent +"_master\"";
				sqlDB.ExecuteQuery(query2);
			}
			
			Text mes = GameObject.Find ("Canvas/Text").GetComponent<Text> ();

			Message("DataBase Check Success");
			
		}	catch (SqliteException ex) {
			Message("DataBase Check Faild "+ ex);
		}
	}

	//-- メッセージをとりあえず表示
	public static void Message(string mes) {
		Text t = GameObject.Find ("Canvas/Text").GetComponent<Text> ();

		t.text = mes;
	}

	void Update () {
		
	}

	public static void HeroLoad() {
		// Row i is loaded from Resources folder Sprite/hero/(i+1), so hero 1's frames land in row
		// 0, and each sheet's sprites fill the row from column 0 in load order.
		for(int i=0;i<=63;i++){
			Sprite[] sheets = Resources.LoadAll<Sprite>("Sprite/hero/" + (i + 1));
			for (int j = 0; j < sheets.Length; j++) {
				heros[i, j] = sheets[j];
			}
		}
		HitPoint = TotalDef;
	}

	/// <summary>
	/// Collects the non-zero hero ids in slots p1 to p5 of the Party row, then sums each hero's
	/// GetStatus result; an empty or unknown party leaves atk, def and sch at zero.
	/// </summary>
	public static void GetHeroAttack(int partyID) {
		SqliteDatabase sqlDB = new SqliteDatabase ("GameMaster.db");
		string query = "select * from Party where id=" + partyID;
		DataTable dt = sqlDB.ExecuteQuery (query);
		List<int> heros = new List<int>();
		foreach (DataRow n in dt.Rows) {
			int id = (int)n["p1"];
			if (id != 0) {
				heros.Add ((int)n["p1"]);
			}
			id = (int)n["p2"];
			if (id != 0) {
				heros.Add ((int)n["p2"]);
			}
			id = (int)n["p3"];
			if (id != 0) {
				heros.Add ((int)n["p3"]);
			}
			id = (int)n["p4"];
			if (id != 0) {
				heros.Add ((int)n["p4"]);
			}
			id = (int)n["p5"];
			if (id != 0) {
				heros.Add ((int)n["p5"]);
			}
		}
		BigInteger partyAtk = new BigInteger("0");
		BigInteger partyDef = new BigInteger("0");
		BigInteger partySch = new BigInteger("0");
		// GetStatus overwrites atk, def and sch on every call, so each hero's values must be added
		// to the running sums before the next call.
		foreach (var h in heros) {
			GetStatus (h);
			partyAtk += atk;
			partyDef += def;
			partySch += sch;
		}
		atk = partyAtk;
		def = partyDef;
		sch = partySch;
	}

	//-- アタック、ディフェンス、スキルの取得
	public static void GetStatus(int id) {
		// Combines base stats, gear, skills and the Dimengeion bonus for one hero; a query
		// returning no rows leaves its part at zero, and with several rows the last one wins.
		BigInteger attack = new BigInteger("0");
		BigInteger defence = new BigInteger("0");
		BigInteger search = new BigInteger("0");
		string query = "select * from hero where id=" + id;
		SqliteDatabase sqlDB = new SqliteDatabase ("GameMaster.db");
		int weapon = 0;
		int armor = 0;
		int globe = 0;
		int shield = 0;
		int shoes = 0;
		int accesory = 0;
		int helm = 0;
		int skill1 = 0;
		int skill1lv = 0;
		int skill2 = 0;
		int skill2lv = 0;
		int skill3 = 0;
		int skill3lv = 0;
		DataTable dt = sqlDB.ExecuteQuery (query);
		foreach (DataRow d in dt.Rows) {
			attack = new BigInteger("" + d["Atk"]);
			defence = new BigInteger("" + d["Def"]);
			search = new BigInteger("" + d["Sch"]);
			weapon = (int)d["Weapon"];
			armor = (int)d["Armor"];
			globe = (int)d["Globe"];
			shield = (int)d["Shield"];
			shoes = (int)d["Shoes"];
			accesory = (int)d["Accesory"];
			helm = (int)d["Helm"];
			skill1 = (int)d["Skill1id"];
			skill1lv = (int)d["Skill1Lv"];
			skill2 = (int)d["Skill2id"];
			skill2lv = (int)d["Skill2Lv"];
			skill3 = (int)d["Skill3id"];
			skill3lv = (int)d["Skill3Lv"];
		}
		
		// Base stats are scaled by 100 before bonuses are added, so a stored Atk of 7 contributes
		// 700, while gear and skill bonuses are added unscaled.
		attack = attack * 100;

		defence = defence * 100;
		search = search * 100;

		
		BigInteger weaponAtk = new BigInteger ("0");
		query = "SELECT [attack]+[plus] AS atk FROM weapon INNER JOIN (item INNER JOIN Hero ON item.id = Hero.Weapon) ON weapon.id = item.typeid WHERE Hero.id=" + id;
		dt = sqlDB.ExecuteQuery (query);
		foreach (DataRow d in dt.Rows) {
			string s = ((int)d["atk"]).ToString();
			if (s == null) {
				s = "" + 0;
			}
			weaponAtk = new BigInteger (s);
		}
		
		BigInteger equipDef = new BigInteger ("0");
		BigInteger equipSch = new BigInteger ("0");
		string kind = "";
		#region item BIG defender
		// Helm, armor and shield (i 1 to 3) add their defence plus upgrade value to def, while
		// shoes and globe (i 4 and 5) add theirs to search instead.
		for (int i = 1; i < 6; i++) {
			switch (i) {
			case 1:
				kind = "helm";
				break;
			case 2:
				kind = "armor";
				break;
			case 3:
				kind = "shield";
				break;
			case 4:
				kind = "shoes";
				break;
			case 5:
				kind = "globe";
				break;
			}
			query = "SELECT [defence]+[plus] AS d FROM " + kind + " INNER JOIN (item INNER JOIN Hero ON item.id = Hero." + kind + ") ON " + kind + ".id = item.typeid WHERE Hero.id=" + id;
			dt = sqlDB.ExecuteQuery (query);
			foreach (DataRow d in dt.Rows) {
				int dd = 0;
				dd = (int)d["d"];
				if (i >= 4) {
					equipSch = equipSch + dd;
				} else {
					equipDef = equipDef + dd;
				}
			}
		}
		#endregion

		BigInteger skillAtk = new BigInteger ("0");
		
		BigInteger skillDef = new BigInteger ("0");
		
		BigInteger skillSch = new BigInteger ("0");

		// Each learned skill adds its base value times (1 + 0.75 × level), summed over all the
		// hero's skills and rounded; a skill with atk 10 at lv 2 gives 10 + 10 × 1.5 = 25.
		query = "SELECT Round(Sum([atk]+([atk]*([lv]*0.75)))) AS a, Round(Sum([def]+([def]*([lv]*0.75)))) AS d, Round(Sum([sch]+([sch]*([lv]*0.75)))) AS s FROM skill INNER JOIN hero_skill ON skill.id = hero_skill.sid GROUP BY hero_skill.hid HAVING hero_skill.hid=" + id;
		dt = sqlDB.ExecuteQuery (query);
		foreach (DataRow d in dt.Rows) {
			string s = ((double)d["a"]).ToString();
			if (s == null) {
				s = "" + 0;
			}
			skillAtk = new BigInteger (""+s);
			s = ((double)d["d"]).ToString();
			if (s == null) {
				s = "" + 0;
			}
			skillDef = new BigInteger (""+s);
			s = ((double)d["s"]).ToString();
			if (s == null) {
				s = "" + 0;
			}
			skillSch = new BigInteger (""+s);
		}
		#region acsesory Skills
		query = "select accesory from hero where id=" + id;
		dt = sqlDB.ExecuteQuery (query);
		int acc = 0;
		foreach(DataRow acs in dt.Rows) {
			acc = (int)acs["Accesory"];
		}
		if (acc > 0) {
			// The equipped accessory's item skill uses the same level formula and is added on top
			// of the learned skills.
			query = "SELECT Round(Sum([atk]+([atk]*([lv]*0.75)))) AS a, Round(Sum([def]+([def]*([lv]*0.75)))) AS d, Round(Sum([sch]+([sch]*([lv]*0.75)))) AS s FROM item INNER JOIN skill ON item.skillid = skill.id GROUP BY item.id HAVING (((item.id)=" + acc + "))";
			DataTable adt = sqlDB.ExecuteQuery (query);
			foreach (DataRow i in adt.Rows) {
				string s = ((double)i["a"]).ToString();
				if (s == null) {
					s = "" + 0;
				}
				skillAtk += new BigInteger (""+s);
				
				s = ((double)i["d"]).ToString();
				if (s == null) {
					s = "" + 0;
				}
				skillDef += new BigInteger (""+s);
				
				s = ((double)i["s"]).ToString();
				if (s == null) {
					s = "" + 0;
				}
				skillSch += new BigInteger (""+s);
			}
		}
		#endregion
		
		// Each Dimengeion step adds 4 to every stat, so a value of 3 adds 12 to atk, def and sch.
		BigInteger kakusei = new BigInteger (Dimengeion * 4);
		atk = attack + weaponAtk + skillAtk + kakusei;
		def = defence + equipDef + skillDef + kakusei;
		sch = search + equipSch + skillSch + kakusei;
	}
	/// <summary>
	/// Returns the hero's special attack rate: Skill1Lv + Skill2Lv, plus the skill level of the
	/// equipped accessory, plus a guild bonus.
	/// </summary>
	public static int SPAttackRate(int id) {
		string query = "select Skill1Lv+Skill2Lv AS slv from hero where id=" + id;
		int skilllv = 0;
		DataTable dt = sqlDB.ExecuteQuery (query);
		foreach(DataRow d in dt.Rows) {
			skilllv += (int)d["slv"];
		}
		query = "SELECT item.skilllv FROM Hero INNER JOIN item ON Hero.Accesory = item.id WHERE Hero.id=" + id;
		dt = sqlDB.ExecuteQuery (query);
		foreach (DataRow d in dt.Rows) {
			skilllv += (int)d["skilllv"];
		}
		int g=0;
		query = "select guildid from guild_hero where id=" + id;
		dt = sqlDB.ExecuteQuery (query);
		foreach(DataRow d in dt.Rows) {
			g = (int)d["guildid"];
		}
		// Party 0's filled slots, meaning ids above zero, are the members checked for the guild
		// bonus.
		query = "select * from party where id=0";
		List<int> l = new List<int>();
		string idc = "";

		dt = sqlDB.ExecuteQuery (query);
		foreach(DataRow d in dt.Rows) {
			if ((int)d["p1"] > 0) {
				l.Add((int)d["p1"]);
			}
			if ((int)d["p2"] > 0) {
				l.Add((int)d["p2"]);
			}
			if ((int)d["p3"] > 0) {
				l.Add((int)d["p3"]);
			}
			if ((int)d["p4"] > 0) {
				l.Add((int)d["p4"]);
			}
			if ((int)d["p5"] > 0) {
				l.Add((int)d["p5"]);
			}
		}

		// Joins the member ids into an OR list, e.g. members 3, 7 and 9 give "id=3 or id=7 or
		// id=9".
		for(int i=0;i<l.Count;i++) {
			if (i < l.Count -1) {
				idc += "id=" + l[i] + " or ";
			} else {
				idc += "id=" + l[i];
			}
		}
		query = "SELECT Count(guild_hero_master.guildid) AS gct FROM guild_hero_master WHERE (" + idc + ") and guildid=" + g + " GROUP BY guild_hero_master.guildid;";
		dt = sqlDB.ExecuteQuery(query);
		int gct = 0;
		foreach(DataRow d in dt.Rows) {
			gct = (int)d["gct"];
		}
		// The bonus needs at least two party members in this hero's guild; with three it adds 3 ×
		// 5 = 15.
		if (gct > 1) {
			skilllv += gct * 5;
		}
		return skilllv;
	}
	
	/// <summary>
	/// Applies b as percentage growth loop - 1 times, truncating at each step; b = 1.2 gives a
	/// factor of 120, so a = 100 with loop 3 yields 100 → 120 → 144, and loop 1 or less returns a
	/// unchanged.
	/// </summary>
	public static BigInteger roop (BigInteger a,int loop,float b) {
		b *= 100;
		BigInteger bb = new BigInteger ("" + b);
		BigInteger c = a;
		for(int i=0;i<loop - 1;i++) {
			c *= bb;
			c /= 100;
		}
		return c;
	}

	/// <summary>
	/// Unlocks an achievement once: only a row whose get is still 0 is set to 1 and shows the
	/// msgCanvas popup; an already-earned or unknown id does nothing.
	/// </summary>
	public static void achievement(int id) {
		SqliteDatabase sqlDBs = new SqliteDatabase ("GameMaster.db");
					string query;
					query = "select * from achievement where id=" + id;
		int get = 0;
		
					DataTable dt = sqlDBs.ExecuteQuery (query);
		foreach(DataRow d in dt.Rows) {
			if ((int)d["get"] == 0) {
				get = 1;
			}
		}
		if (get == 1) {
			query = "update achievement set get=1 where id=" + id; 
			sqlDBs.ExecuteQuery(query);
			
			GameObject msgCanvas = (GameObject)Resources.Load ("Prefab/msgCanvas");
			
			GameObject o = Instantiate (msgCanvas);
		}
	}

	/// <summary>
	/// Marks item id of the given type as obtained, counts obtained rows in that type's table and
	/// returns the achievement id whose threshold equals that count, or 0; for weapons a count of
	/// 10 returns 6.
	/// </summary>
	public static int GetItemAchievement(int type,int id) {
		int achv = 0;
		string g;
		int[] gct = new int[0];
        int[] achid = new int[0];
        // Each case pairs ascending count thresholds with achievement ids by index; the accesory
        // case sets none, so it returns 0, and unknown types fall back to the weapon table.
        switch(type) {
		case (int)Common.ItemType.helm: g = "helm";
			gct = new int[]{1,10,20,43};
			achid = new int[]{12,13,14,15};
			break;
		case (int)Common.ItemType.ARMOR: g = "armor";
			gct = new int[]{1,10,20,42};
			achid = new int[]{16,17,18,19};
			break;
		case (int)Common.ItemType.SHIELD: g = "shield";
			gct = new int[]{1,10,17};
			achid = new int[]{23,24,25};
			break;
		case (int)Common.ItemType.shoes: g = "shoes";
			gct = new int[]{1,10};
			achid = new int[]{26,27};
			break;
		case (int)Common.ItemType.globe: g = "globe";
			gct = new int[]{1,10,18};
			achid = new int[]{20,21,22};
			break;
		case (int)Common.ItemType.accesory: g = "accesory";
			break;
		case (int)Common.ItemType.weapon: g = "weapon";
			gct = new int[]{1,10,50,100,200,300,386};
			achid = new int[]{5,6,7,8,9,10,11};
			break;
		default: g = "weapon";
			gct = new int[]{1,10,50,100,200,300,386};
			achid = new int[]{5,6,7,8,9,10,11};
			break;
		}
		// A type value of 6 skips the update and the count and returns 0.
		if (type != 6) {
			SqliteDatabase sqlDB2 = new SqliteDatabase ("GameMaster.db");
			string geq = "update " + g + " set Get=1 where id=" + id;
			sqlDB2.ExecuteQuery (geq);
			geq = "SELECT Count(Get) AS ct FROM " + g + " GROUP BY Get HAVING Get=1";
			DataTable dt = sqlDB2.ExecuteQuery(geq);
			int ct = 0;
			foreach(DataRow d in dt.Rows) {
				ct = (int)d["ct"];
			}
			// Only an exact match fires, so the achievement is reported on the collect that lands
			// the count on a threshold.
			for(int i=0;i<gct.Length;i++) {
				if (ct == gct[i]) {
					achv = achid[i];
				}
			}
		}
		return achv;
	}

	/// <summary>
	/// Formats a number with a 万/亿… suffix after each group of four digits, keeping at most the top
	/// eight digits; 123456789 becomes "1亿2345万" and the lowest four digits are dropped.
	/// </summary>
	public static string StringFormat (BigInteger number) {
		if (number == 0 || number == null) {
			return "0";
		}
		string[] sections = {"", "1", "10", "100"}; 		// 小桁
		string[] suffixes = {"", "万", "亿", "兆", "京", "垓", "𥝱", "穣", "溝", "澗", "正", "載", "極", "恒河沙", "阿僧祇", "那由他",
			"不可思议",
			"无量大数"}; 	// 大桁
		string[] suffixnums = {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"};
		string strNumber = "";
		int suffixCount = 0;
		int suffixes2 = 0;
		string ns = number.ToString ();
		try {
			// Values above 10^70 are shown as "∞".
			if (number > new BigInteger("100000000000000000000000000000000000000000000000000000000000000000000000")) { //Max
				return "∞";
			}
		} catch {
		}
		try {
		// Each division removes four low digits and counts one group in suffixes2, which shifts
		// the suffix the remaining groups receive.
		while (number.ToString().Length > 8) {
			number /= 10000;
			suffixes2 += 1;
		}
		} catch {
			Debug.Log("error : " + number);
		}
		// Digits are emitted from least significant upward, and every fourth position (section 0)
		// starts a new group whose suffix is prepended first.
		for (; number > 0; number /= 10) {
			var section = suffixCount % 4;
			var num = number % 10;
			var num2 = int.Parse ("" + num);
			
			// A group whose four digits are all zero gets no suffix but its zeros are still
			// written, so 100000000 becomes "1亿0000".
			if (section == 0 && number % 10000 > 0) {
				strNumber = suffixes[suffixCount / 4 + suffixes2] + strNumber;
			}
			
			strNumber = suffixnums[num2] + strNumber;
			suffixCount += 1;
		}
		return strNumber;
	}
}
#endregion
