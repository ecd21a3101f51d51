/*
 * Fills the status screen for General.SelectedHero from GameMaster.db on Start. The hero row gives
 * level, base stats, equipped item ids and up to three skill ids. Further queries turn these into
 * skill names, levels and descriptions, the guild name, and each equipment slot's sprite, name and
 * bonus. Text and sprite children are found by path under Canvas/View/content/StatusContents, so
 * those names must match the scene. Attack is scaled by the weapon's percentage, defence by the
 * helm, armor and shield bonuses, and search by the shoes and globe bonuses, replacing the plain
 * values written first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewHeroStatus : MonoBehaviour {	
	void Start () {
		// 0 is taken as no selection and falls back to hero 1; ids start at 1 because
		// General.heros is indexed by SelectedHero-1.
		if(General.SelectedHero==0){
			General.SelectedHero=1;
		}

		int lv=0;
		int atk=0;
		int def=0;
		int sch=0;
		int weapon=0, armor=0, shield=0, globe=0, shoes=0, accesory=0, helm=0;
		int skill1=0;
		int skill2=0;
		int skill2lv=0;
		int skill3=0;
		int skill3lv=0;
		int hardlv=0;
		string skill1name=string.Empty;
		string skill2name=string.Empty;
		string skill3name=string.Empty;
		string skill1desc=string.Empty;
		string skill2desc=string.Empty;
		string skill3desc=string.Empty;
		int skilllv=0;
		float newDef=0,newSch=0;
		string heroName=string.Empty;
		//データベースを開く
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		
		string sql="select * from Hero where id="+General.SelectedHero;
		DataTable dt = sqlDB.ExecuteQuery(sql);
		// Every variable starts at zero or empty, so with no matching row the screen shows zeros;
		// with several rows the last one wins.
		foreach(DataRow dr in dt.Rows){
			lv=(int)dr["Lv"];
			atk=(int)dr["Atk"];
			def=(int)dr["Def"];
			sch=(int)dr["Sch"];
			weapon=(int)dr["Weapon"];
			armor=(int)dr["Armor"];
			shield=(int)dr["Shield"];
			globe=(int)dr["Globe"];
			shoes=(int)dr["Shoes"];
			accesory=(int)dr["Accesory"];
			helm=(int)dr["Helm"];
			skill1=(int)dr["Skill1id"];
			skill2=(int)dr["Skill2id"];
			skill2lv=(int)dr["Skill2Lv"];
			skill3=(int)dr["Skill3id"];
			skill3lv=(int)dr["Skill3Lv"];
			hardlv=(int)dr["HardLv"];
			skill1desc=string.Empty;
			skill2desc=string.Empty;
			skill3desc=string.Empty;
			heroName=(string)dr["heroName"];
		}

		// A skill id of 0 means an empty slot: no query runs and the slot's labels are cleared
		// further down.
		if(skill1!=0){
			sql="SELECT hero_skill.lv, skill.name, skill.desc FROM hero_skill INNER JOIN skill ON hero_skill.sid = skill.id WHERE skill.id="+skill1+" AND hero_skill.hid=" + General.SelectedHero;
			dt = sqlDB.ExecuteQuery(sql);
			foreach(DataRow dr in dt.Rows){
				skill1name = (string)dr["name"];
				skill1desc =(string)dr["desc"];
				// Skill 1's level comes only from hero_skill and is kept in skilllv, while skills
				// 2 and 3 overwrite the Skill2Lv and Skill3Lv read from Hero.
				skilllv=(int)dr["lv"];
			}
		}

		if(skill2!=0){
			sql="SELECT hero_skill.lv, skill.name, skill.desc FROM hero_skill INNER JOIN skill ON hero_skill.sid = skill.id WHERE skill.id="+skill2+" AND hero_skill.hid=" + General.SelectedHero;
			dt = sqlDB.ExecuteQuery(sql);
			foreach(DataRow dr in dt.Rows){
				skill2name = (string)dr["name"];
				skill2desc =(string)dr["desc"];
				skill2lv=(int)dr["lv"];
			}
		}
		if(skill3!=0){
			sql="SELECT hero_skill.lv, skill.name, skill.desc FROM hero_skill INNER JOIN skill ON hero_skill.sid = skill.id WHERE skill.id="+skill3+" AND hero_skill.hid=" + General.SelectedHero;
			dt = sqlDB.ExecuteQuery(sql);
			foreach(DataRow dr in dt.Rows){
				skill3name = (string)dr["name"];
				skill3desc =(string)dr["desc"];
				skill3lv=(int)dr["lv"];
			}
		}	
		GameObject StatusContents = GameObject.Find ("Canvas/View/content/StatusContents");
		Text lvT = StatusContents.transform.FindChild("Level").GetComponent<Text>();
		lvT.text="Lv:"+lv;
		Text atkT = StatusContents.transform.FindChild("Attack").GetComponent<Text>();
		atkT.text="攻击力:"+atk;
		Text defT = StatusContents.transform.FindChild("Defence").GetComponent<Text>();
		defT.text="防御力:"+def;
		Text schT = StatusContents.transform.FindChild("Search").GetComponent<Text>();
		schT.text="探索力:"+sch;
		Text hardT = StatusContents.transform.FindChild("Hard").GetComponent<Text>();
		hardT.text="熟练度:"+hardlv;
		
		// A missing name shows as 勇者 followed by the id, so hero 7 becomes 勇者7.
		if(heroName==string.Empty || heroName==null){
			heroName="勇者"+General.SelectedHero;
		}
		
		StatusContents.transform.FindChild("HeroName").GetComponent<Text>().text=heroName;
		
		Text skill1name_text = StatusContents.transform.FindChild("Skills/SkillName1").GetComponent<Text>();
		Text skill1desc_text = StatusContents.transform.FindChild("Skills/SkillDesc1").GetComponent<Text>();
		
		Text skill2name_text = StatusContents.transform.FindChild("Skills/SkillName2").GetComponent<Text>();
		Text skill2desc_text = StatusContents.transform.FindChild("Skills/SkillDesc2").GetComponent<Text>();
		
		Text skill3name_text = StatusContents.transform.FindChild("Skills/SkillName3").GetComponent<Text>();
		Text skill3desc_text = StatusContents.transform.FindChild("Skills/SkillDesc3").GetComponent<Text>();
		
		if(skill1!=0){
			skill1name_text.text = skill1name+" Lv"+skilllv;
			skill1desc_text.text = skill1desc;
		}else{
			skill1name_text.text = string.Empty;
			skill1desc_text.text = string.Empty;
		}
		
		if(skill2!=0){
			skill2name_text.text = skill2name+" Lv"+skill2lv;
			skill2desc_text.text = skill2desc;
		}else{
			skill2name_text.text = string.Empty;
			skill2desc_text.text = string.Empty;
		}
		
		if(skill3!=0){
			skill3name_text.text = skill3name+" Lv"+skill3lv;
			skill3desc_text.text = skill3desc;
		}else{
			skill3name_text.text = string.Empty;
			skill3desc_text.text = string.Empty;
		}

		//ギルド情報
		sql="SELECT guild_hero_master.id, name FROM guild_hero_master INNER JOIN guild_Name_master ON guild_hero_master.guildid = guild_Name_master.id WHERE guild_hero_master.id=" + General.SelectedHero;
		string guildname=string.Empty;

		// Only the last matching guild row is kept; a hero in no guild gets an empty label.
		dt = sqlDB.ExecuteQuery(sql);
		foreach(DataRow dr in dt.Rows){
			guildname=(string)dr["name"];
		}

		Text guildText = StatusContents.transform.FindChild("Guild").GetComponent<Text>();
		guildText.text=string.Empty+guildname;

		//画像の設定
		SpriteRenderer captainSpriteRenderer=StatusContents.transform.FindChild("1_0").GetComponent<SpriteRenderer>();
		SpriteAnimation captainSpriteAnimation=StatusContents.transform.FindChild("1_0").GetComponent<SpriteAnimation>();
		captainSpriteAnimation.clips.Clear();
		// General.heros is loaded on first use; row SelectedHero-1 holds that hero's sprite
		// frames.
		if(General.heros[0,0]==null){
			General.HeroLoad ();
		}

		// Frames 9, 10, 11, 10 give a back-and-forth loop in which the middle frame plays twice.
		captainSpriteAnimation.clips.Add (General.heros[General.SelectedHero-1,9]);
		captainSpriteAnimation.clips.Add (General.heros[General.SelectedHero-1,10]);
		captainSpriteAnimation.clips.Add (General.heros[General.SelectedHero-1,11]);
		captainSpriteAnimation.clips.Add (General.heros[General.SelectedHero-1,10]);

		sql="SELECT src, name, attack, wtype, typename, item.lv as lv, item.plus as plus ";
		sql+="FROM (Hero INNER JOIN item ON Hero.Weapon = item.id) INNER JOIN (weapon INNER JOIN wtype ON weapon.wtype = wtype.id) ON item.typeid = weapon.id ";
		sql=sql+"WHERE Hero.id=" + General.SelectedHero;

		Sprite sprite = null;
		string weaponName="没有";
		string powerText=string.Empty;
		
		dt = sqlDB.ExecuteQuery(sql);
		GameObject weaponContent=GameObject.Find("Canvas/View/content/StatusContents/Equip/Weapon");
		float newAtk=0f;

		// Only the last weapon row is used; the path drops .png because Resources.Load takes paths
		// without an extension.
		foreach(DataRow dr in dt.Rows){
			string src = (string)dr["src"];
			src = src.Replace(".png",string.Empty);
			src="sprite/item/weapon/"+src;
			sprite = Resources.Load<Sprite>(src);
			weaponName= (string)dr["name"]+"Lv:"+(int)dr["lv"]; 
			powerText="攻击力:+"+((int)dr["attack"]+(int)dr["plus"])+"%";
			int specialAtk = 100+(int)dr["attack"]+(int)dr["plus"];
			// The weapon bonus is a percentage on base attack: atk 50 with attack 20 and plus 5
			// gives specialAtk 125 and newAtk 62.5.
			newAtk = (float)atk*(float)specialAtk/100;
		}
		// With no weapon row newAtk stays 0, so the base attack is shown unchanged.
		if(newAtk==0){
			newAtk=atk;
		}

		atkT.text="攻击力:"+newAtk.ToString("F2");
		SpriteRenderer weaponSpriteRenderer=weaponContent.transform.FindChild("110").GetComponent<SpriteRenderer>();
		weaponSpriteRenderer.sprite=sprite;
		Text weaponNameText=weaponContent.transform.FindChild("itenName").GetComponent<Text>();
		weaponNameText.text=weaponName;
		Text weaponNumText=weaponContent.transform.FindChild("itemNum").GetComponent<Text>();
		weaponNumText.text=powerText;

		float EquipPowerTotalDef=0;
		float EquipPowerTotalSch=0;
		// Slots 1 to 6 run helm, armor, shield, shoes, globe, accesory; the slot number decides
		// below which total its bonus joins.
		for(int i=1; i<7; i++){
			string tableName=string.Empty;
			string slotName=string.Empty;
			
			switch(i){
			case 1:
				tableName="helm";
				slotName="Head";
				break;
			case 2:
				tableName="armor";
				slotName="Armor";
				break;
			case 3:
				tableName="shield";
				slotName="Shield";
				break;
			case 4:
				tableName="shoes";
				slotName="Shoes";
				break;
			case 5:
				tableName="globe";
				slotName="Globe";
				break;
			case 6:
				tableName="accesory";
				slotName="Accesory";
				break;
			}
			
			sql="SELECT item.id,item.lv, item.plus, src, defence,  name ";
			// The Hero column and the table are both named by tableName; SQLite matches
			// identifiers regardless of case, so helm finds Helm.
			sql=sql+"FROM (Hero INNER JOIN item ON Hero."+tableName+" = item.id) INNER JOIN "+tableName+" ON item.typeid = "+tableName+".id ";
			sql=sql+"WHERE Hero.id=" + General.SelectedHero;
			
			sprite = null;
			weaponName="没有";
			powerText=string.Empty;
			
			dt = sqlDB.ExecuteQuery(sql);
			GameObject equipContent=GameObject.Find("Canvas/View/content/StatusContents/Equip/"+slotName);
			foreach(DataRow dr in dt.Rows){
				string src = (string)dr["src"];
				src = src.Replace(".png",string.Empty);
				
				sprite = Resources.Load<Sprite>("sprite/item/"+tableName+"/"+src);
				weaponName= (string)dr["name"]+"Lv:"+(int)dr["lv"]; 
				// Slots 1 to 3 add to defence, 4 and 5 to search, and the accessory slot shows its
				// item's skill instead of a bonus.
				if(i<4){//防具
					powerText="防御力:+"+((int)dr["defence"]+(int)dr["plus"])+"%";
					EquipPowerTotalDef+=(int)dr["defence"]+(int)dr["plus"];
				}else if(i<6){//靴・地球儀（探索力）
					powerText="探索力:+"+((int)dr["defence"]+(int)dr["plus"])+"%";
					EquipPowerTotalSch+=(int)dr["defence"]+(int)dr["plus"];
				}else if(i==6){
					//スキル
					string skillText=string.Empty;
					// The accessory row's item.id finds the skill granted by that item and its
					// level.
					string sql2="SELECT skill.name AS sname,skill.desc, item.skilllv FROM item INNER JOIN skill ON item.skillid = skill.id WHERE item.id="+(int)dr["id"];
					Debug.Log(sql2);
					DataTable dt2 = sqlDB.ExecuteQuery(sql2);
					foreach(DataRow dr2 in dt2.Rows){
						skillText=(string)dr2["sname"] + " Lv:"+(int)dr2["skilllv"];
						// The accessory's skill overwrites the third skill slot's labels written
						// earlier.
						skill3name_text.text=(string)dr2["sname"] + " Lv"+(int)dr2["skilllv"];
						skill3desc_text.text =(string)dr2["desc"];
					}
					powerText="技能:\r"+skillText;

				}
				SpriteRenderer accessorySpriteRenderer=equipContent.transform.FindChild("110").GetComponent<SpriteRenderer>();
				accessorySpriteRenderer.sprite=sprite;
			}
			// These labels are set even without a row, so an empty slot shows 没有 and a blank
			// bonus.
			weaponNameText=equipContent.transform.FindChild("itenName").GetComponent<Text>();
			weaponNameText.text=weaponName;
			weaponNumText=equipContent.transform.FindChild("itemNum").GetComponent<Text>();
			weaponNumText.text=powerText;
		}

		// Bonuses add up before scaling: def 40 with armor 10 and shield 20 gives 40*130/100 = 52.
		newDef=def*(100+EquipPowerTotalDef)/100;
		if(newDef==0){
			newDef=def;
		}
		defT.text="防御力:"+newDef.ToString("F2");

		// Search is scaled the same way by the shoes and globe total, so sch 20 with a total of 15
		// gives 23.
		newSch=sch*(100+EquipPowerTotalSch)/100;
		if(newSch==0){
			newSch=sch;
		}
		schT.text="探索力:"+newSch.ToString("F2");
		Debug.Log("sch:"+sch+"plus"+EquipPowerTotalSch);
	}
	
	void Update () {
	}
}
