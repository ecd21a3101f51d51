/*
 * Drives the level-up buttons on a hero row whose parent object is named with the hero's 1-based
 * id, which indexes the HeroLevelUpScrollController arrays at id - 1. The cost is read back from
 * the row's Exp label and compared against General.Exp. Each level rolls stat gains in up() and
 * checks level achievements, then the new Atk, Def, Sch and Lv are written to the Hero table.
 * Refresh rewrites the labels with the next cost, so the Exp label holds the price of the
 * following level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class HeroLevelUpButton : MonoBehaviour {

	int effect;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Spends the cost shown in the Exp label for one level; with too little experience nothing
	/// happens.
	/// </summary>
	public void LvUp () {
		BigInteger needExp = new BigInteger(""+gameObject.transform.parent.FindChild("Exp").GetComponent<Text>().text);
		if (General.Exp >= needExp) {
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip");
			int i = int.Parse (gameObject.transform.parent.name);
			GameObject p = gameObject.transform.parent.gameObject;
			LvUpCharAnimation lv = p.transform.FindChild ("Image").GetComponent<LvUpCharAnimation>();
			lv.LvUp = 1;
			up (i - 1);
			SqliteDatabase sqlDB = new SqliteDatabase ("GameMaster.db");
			string query = "update Hero set " +
				"Atk=" + HeroLevelUpScrollController.atk[i - 1] + "," +
					"Def=" + HeroLevelUpScrollController.def[i - 1] + "," +
					"Sch=" + HeroLevelUpScrollController.sch[i - 1] + "," +
					"Lv=" + HeroLevelUpScrollController.lv[i - 1] + " where id=" + i;
			sqlDB.ExecuteQuery(query);
			Effect();
			Refresh();
			
			// needExp was read before Refresh replaced the label with the next level's cost, so
			// the amount deducted is the price of the level just bought.
			General.AddExp (-needExp);
			General.SavePrefs ();
		}
	}
	
	void up (int i) {
		// Random.Range with ints excludes the max, so roll is 0 to 9 and a stat rises when roll <=
		// its up value; atkup 4 gives a 5 in 10 chance, and the gain lies between 1 and rank - 1.
		int roll = Random.Range (0, 10);
		if (roll <= HeroLevelUpScrollController.atkup[i]) {
			int gain = Random.Range (1, HeroLevelUpScrollController.rank[i]);
			HeroLevelUpScrollController.atk[i] += gain;
		}
		roll = Random.Range (0, 10);
		if (roll <= HeroLevelUpScrollController.defup[i]) {
			int gain = Random.Range (1, HeroLevelUpScrollController.rank [i]);
			HeroLevelUpScrollController.def [i] += gain;
		}
		roll = Random.Range (0, 10);
		if (roll <= HeroLevelUpScrollController.schup[i]) {
			int gain = Random.Range (1, HeroLevelUpScrollController.rank [i]);
			HeroLevelUpScrollController.sch [i] += gain;
		}
		HeroLevelUpScrollController.lv[i]++;
				SqliteDatabase sqlDB = new SqliteDatabase ("GameMaster.db");	
				string query;
				
		// Levels 2, 30 and 99 each unlock their achievement if its get flag is still 0.
		if (HeroLevelUpScrollController.lv[i] == 2) {
				query = "select get from achievement where id=37";
					DataTable dt = sqlDB.ExecuteQuery (query);
					int get = 0;
					foreach(DataRow d in dt.Rows) {
						get = (int)d["get"];		
						if (get == 0) {
							General.achievement(37);
						}
					}
		}
				if (HeroLevelUpScrollController.lv[i] == 30) {
					query = "select get from achievement where id=38";
					DataTable dt = sqlDB.ExecuteQuery (query);
					int get = 0;
					foreach(DataRow d in dt.Rows) {
						get = (int)d["get"];		
						if (get == 0) {
							General.achievement(38);
						}
					}
				}
				if (HeroLevelUpScrollController.lv[i] == 99) {
					query = "select get from achievement where id=39";
					DataTable dt = sqlDB.ExecuteQuery (query);
					int get = 0;
					foreach(DataRow d in dt.Rows) {
						get = (int)d["get"];		
						if (get == 0) {
							General.achievement(39);
						}
					}
				}
				// Counts heroes already stored at level 99 to award the 10, 30 and 63 hero
				// milestones.
				if (HeroLevelUpScrollController.lv[i] == 99) {
					query = "SELECT Count(Hero.Lv) AS ct FROM Hero WHERE Hero.Lv=99";
					DataTable dt = sqlDB.ExecuteQuery (query);
					int get = 0;
					int ct = 0;
					foreach(DataRow d in dt.Rows) {
						// This hero's level 99 is saved only after up() returns, so it is counted here.
						ct = (int)d["ct"] + 1;
						if (ct == 10) {
						query = "select get from achievement where id=40";
						dt = sqlDB.ExecuteQuery (query);
						foreach(DataRow dd in dt.Rows) {
							get = (int)dd["get"];
							if (get == 0) {
								General.achievement(40);
							}
						}
						}
						if (ct == 30) {
						query = "select get from achievement where id=41";
						dt = sqlDB.ExecuteQuery (query);
						foreach(DataRow dd in dt.Rows) {
							get = (int)dd["get"];
							if (get == 0) {
								General.achievement(41);
							}
						}
						}
						if (ct == 63) {
						query = "select get from achievement where id=42";
						dt = sqlDB.ExecuteQuery (query);
						foreach(DataRow dd in dt.Rows) {
							get = (int)dd["get"];
							if (get == 0) {
								General.achievement(42);
							}
						}
						}
					}
				}
	}
	
	/// <summary>
	/// Tries up to ten levels in one press, re-reading the Exp label each time because it is
	/// rewritten with the next, higher cost after every level; once experience runs short, the
	/// remaining passes change nothing.
	/// </summary>
	public void LvUp10 () {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip");
		int i = int.Parse (gameObject.transform.parent.name);
		GameObject p = gameObject.transform.parent.gameObject;
		LvUpCharAnimation lv = p.transform.FindChild ("Image").GetComponent<LvUpCharAnimation>();
		bool levelledUp = false;
		int num = int.Parse (p.transform.name);
		for (int ii = 0; ii < 10; ii++) {
			BigInteger needExp = new BigInteger (""+gameObject.transform.parent.FindChild("Exp").GetComponent<Text>().text);
			if (General.Exp >= needExp) {
				up (i - 1);
				General.AddExp (-needExp);
				// The new cost is exp × 1.2 for each level past the first, truncated at each step;
				// with base 100, reaching lv 3 sets the label to 144.
				p.transform.FindChild("Exp").GetComponent<Text> ().text = "" + General.roop(HeroLevelUpScrollController.exp[num - 1],HeroLevelUpScrollController.lv[num - 1],1.2f);
				levelledUp = true;
				
			}
		}
		Debug.Log("Lvup:" + levelledUp);
		// The sound plays on every press, but the database write, effect, save and refresh happen
		// once after the loop and only if at least one level was bought, so the Hero row gets the
		// final stats.
		if (levelledUp) {
			lv.LvUp = 1;
		SqliteDatabase sqlDB = new SqliteDatabase ("GameMaster.db");
			string query = "update Hero set " +
			"Atk=" + HeroLevelUpScrollController.atk[i - 1] + "," +
				"Def=" + HeroLevelUpScrollController.def[i - 1] + "," +
				"Sch=" + HeroLevelUpScrollController.sch[i - 1] + "," +
				"Lv=" + HeroLevelUpScrollController.lv[i - 1] + " where id=" + i;
		sqlDB.ExecuteQuery(query);
		Effect();
		General.SavePrefs();
		Refresh();
		}
	}

	void Effect() {
		int i = int.Parse (gameObject.transform.parent.name);
				GameObject p = gameObject.transform.parent.gameObject;
				Image image = p.transform.FindChild ("Image").GetComponent<Image> ();
				Object effectPrefab = Resources.Load ("Prefab/effect_LvUP");
				// Parenting with worldPositionStays false keeps (0, 0) as a local position,
				// centring the effect on the hero image.
				GameObject lvUpEffect = Instantiate (effectPrefab, new Vector3(0, 0), Quaternion.identity) as GameObject;
				lvUpEffect.transform.SetParent (image.transform, false);
	}

	void Refresh() {
		GameObject p = gameObject.transform.parent.gameObject;
		int i = int.Parse (p.transform.name);
		// LExp shows the formatted cost, while Exp keeps the raw digits that LvUp and LvUp10
		// parse.
		p.transform.FindChild ("Text").GetComponent<Text> ().text = "等级:\r\r\r" + HeroLevelUpScrollController.lv [i - 1];
		p.transform.FindChild ("LExp").GetComponent<Text> ().text = "Exp:" + General.StringFormat(General.roop (HeroLevelUpScrollController.exp[i-1],HeroLevelUpScrollController.lv[i-1],1.2f));
		p.transform.FindChild ("Exp").GetComponent<Text> ().text = "" + General.roop (HeroLevelUpScrollController.exp[i-1],HeroLevelUpScrollController.lv[i-1],1.2f);
	}
}
