/*
 * Builds one scroll-list entry under this transform for each hero whose lv is above zero. Each
 * hero is read with its guild name from GameMaster.db through an inner join of Hero,
 * guild_hero_master and guild_Name_master. Each entry shows the hero's level and takes its name
 * and icon from a running counter. In the "party" scene it also appends to two General lists, in
 * the same row order: the hero's guild name to General.guildName, and the hero's party id to
 * General.partyID. The party id comes from the Party table, or is 0 when no row lists the hero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Data;
public class PartyScrollController : MonoBehaviour {

	[SerializeField]
	private RectTransform prefab;

	void Start () {
		General.partyName.Clear();
		General.guildName.Clear();

		string sql = "SELECT Hero.*, guild_Name_master.name as gname FROM Hero INNER JOIN (guild_hero_master INNER JOIN guild_Name_master ON guild_hero_master.guildid = guild_Name_master.id) ON Hero.id = guild_hero_master.id where lv>0;";
		SqliteDatabase sqlDB = new SqliteDatabase ("GameMaster.db");
		var dtHero = sqlDB.ExecuteQuery(sql);
		// The counter starts at 1 and follows row order rather than Hero.id. For example, the
		// third row returned is named "3" and loads Sprite/hero/single/3.
		int i = 1;
		foreach(DataRow drHero in dtHero.Rows){
			RectTransform item = Instantiate<RectTransform>(prefab);
			item.SetParent(transform, false);
			if(Application.loadedLevelName == "party"){
				General.guildName.Add((string)drHero["gname"]);
				string sqlPT = "select * from Party";
				DataTable dtPT = sqlDB.ExecuteQuery(sqlPT);
				int inParty = 0;
				int ID = (int)drHero["id"];
				int partyId = 0;
				string strName = string.Empty;
				// The first Party row whose p1–p5 holds this hero id wins, and the loop breaks. A
				// hero listed in several rows is recorded only with that first row's id.
				foreach(DataRow drPT in dtPT.Rows){
					int p1 = (int)drPT["p1"];
					int p2 = (int)drPT["p2"];
					int p3 = (int)drPT["p3"];
					int p4 = (int)drPT["p4"];
					int p5 = (int)drPT["p5"];
					if(p1 == ID){
						partyId = (int)drPT["id"];
						inParty = 1;break;
					}else if(p2 == ID){
						partyId = (int)drPT["id"];
						inParty = 1;break;
					}else if(p3 == ID){
						partyId = (int)drPT["id"];
						inParty = 1;break;
					}else if(p4 == ID){
						partyId = (int)drPT["id"];
						inParty = 1;break;
					}else if(p5 == ID){
						partyId = (int)drPT["id"];
						inParty = 1;break;
					}
				}
				if(inParty == 0){
					General.partyID.Add(0);
				}else{
					General.partyID.Add(partyId);
				}
			}
			item.name = string.Empty + i;
			Text lvHero = item.FindChild("Lv").GetComponent<Text>();
			lvHero.text = "Lv:" + (int)drHero["Lv"];
			Image icon = item.FindChild("ButtonHero").GetComponent<Image>();
			Sprite hs = Resources.Load<Sprite>("Sprite/hero/single/" + i);
			icon.sprite= hs;
			Text txtPT = item.FindChild("Pt").GetComponent<Text>();
			txtPT.text = string.Empty;
			i += 1;
		}
		if(General.StatusReturn == 1){
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
