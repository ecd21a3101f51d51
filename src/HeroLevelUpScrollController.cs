/*
 * Loads every hero with a level above zero, together with its level-up gains, into shared static
 * lists, then builds one list row per hero under this object. Start runs the query, refills the
 * lists in row order, and then reads the lists back by index to create and label each row. The
 * lists and the rows therefore stay aligned by position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Data;
using System.Numerics;

public class HeroLevelUpScrollController : MonoBehaviour {


	[SerializeField]
	private RectTransform prefab = null;

	/// <summary>
	/// These are parallel lists. Index i in each list belongs to the same query row, so they must
	/// always be filled and cleared together.
	/// </summary>
	public static List<int> id=new List<int>();
	public static List<int> lv=new List<int>();
	public static List<int> rank=new List<int>();
	public static List<int> exp=new List<int>();
	public static List<int> atk = new List<int>();
	public static List<int> def = new List<int>();
	public static List<int> sch = new List<int>();

	public static List<int> atkup = new List<int>();
	public static List<int> defup = new List<int>();
	public static List<int> schup = new List<int>();

	void Start()
	{
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string query = "SELECT Hero.id, Hero.Lv, Hero.Exp, Hero.Atk, Hero.Def, Hero.Sch,Hero.Rank, ";
		query = query + " HeroLvUp.atk AS atkUp,HeroLvUp.def AS defup, HeroLvUp.sch AS schUp ";
		// The inner join drops any hero with no HeroLvUp row, and Lv>0 drops level-zero heroes.
		query = query + "FROM Hero INNER JOIN HeroLvUp ON Hero.id = HeroLvUp.id where Hero.Lv>0;";
		
		DataTable dt = sqlDB.ExecuteQuery (query);

		// Clearing first keeps a second Start from appending a duplicate set of rows to the shared
		// lists.
		id.Clear();
		lv.Clear();
		exp.Clear();
		rank.Clear();
		atk.Clear();
		def.Clear();
		sch.Clear();
		atkup.Clear();
		defup.Clear();
		schup.Clear();

		foreach (DataRow d in dt.Rows) {
			// Each cast requires the column to hold a boxed int; any other stored type throws
			// InvalidCastException.
			id.Add((int)d["id"]);
			lv.Add((int)d["Lv"]);
			rank.Add((int)d["Rank"]);
			exp.Add((int)d["Exp"]);
			atk.Add((int)d["Atk"]);
			def.Add((int)d["Def"]);
			sch.Add((int)d["Sch"]);
			
			atkup.Add((int)d["atkUp"]);
			defup.Add((int)d["defup"]);
			schup.Add((int)d["schUp"]);
		}
		
		for (int num = 0; num < id.Count; num++)
		{
			RectTransform rectTransform = Instantiate<RectTransform>(prefab);
			rectTransform.SetParent(transform, false);
			// The row is named by its hero id, so id 7 gives a row named "7".
			rectTransform.name = string.Empty + id[num];
			rectTransform.transform.FindChild ("Text").GetComponent<Text>().text="等级:\r\r\r" + lv[num];
			rectTransform.transform.FindChild ("id").GetComponent<Text>().text="id:" + id[num];
			rectTransform.transform.FindChild ("LExp").GetComponent<Text> ().text="Exp:"+General.StringFormat (General.roop (new BigInteger(exp [num]), lv [num], 1.2f));
			rectTransform.transform.FindChild ("Exp").GetComponent<Text> ().text=""+General.roop (new BigInteger(exp [num]), lv [num], 1.2f);
		}
	}
	
	void Update () {
	
	}
}
