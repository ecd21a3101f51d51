/*
 * Drives the hire-hero button. Hero rows with Lv above 0 count as hired, and the next price comes
 * from a fixed 63-entry table indexed by the highest hired id. Start hides the button once id 63
 * is hired, or else shows the price. Update enables the button only while General.Money covers
 * that price. addNewHero charges the price, sets Lv to 1 on the next id, reloads the hero scene
 * and grants hiring achievements.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;
using System.Numerics;
using UnityEngine.UI;

public class NewHero : MonoBehaviour {
	private int HeroCount;

	// Use this for initialization
	void Start () {
		SqliteDatabase _sd = new SqliteDatabase("GameMaster.db");
		string sql="SELECT Max(id) AS last FROM Hero WHERE Lv>0;";
		int lastId=0;
		DataTable dt=_sd.ExecuteQuery(sql);
		foreach(DataRow dr in dt.Rows) {
			lastId=(int)dr["last"];
		}
		// HeroCount caches the highest hired id, so Update can price the button each frame without
		// a query.
		HeroCount=lastId;
		if(lastId==63) {
			this.gameObject.SetActive(false);
		} else {
			BigInteger price = HeroPrice(lastId);
			this.gameObject.transform.FindChild("Text").GetComponent<Text>().text="雇佣新的勇者- \r\r" + General.StringFormat(price) + "G";
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(General.Money < HeroPrice(HeroCount)){
			this.gameObject.GetComponent<Button>().interactable = false;
		}else{
			this.gameObject.GetComponent<Button>().interactable = true;
		}


	
	}

	public void addNewHero() {
		int lastId=1;
		SqliteDatabase _sd = new SqliteDatabase("GameMaster.db");
		string sql="select max(id) as id from Hero where Lv>0";
		DataTable dt=_sd.ExecuteQuery(sql);
		foreach(DataRow dr in dt.Rows) {
			lastId=(int)dr["id"];
		}

		// The highest id is queried again rather than read from HeroCount, and the charge is the
		// table entry at that id: with ids up to 5 hired, hero 6 unlocks for price[5].
		if(General.Money >= HeroPrice(lastId)) {
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_dungeonopen");

			HeroCount++;
			sql="update Hero set Lv=1 where id=" + (lastId+1);
			_sd.ExecuteQuery(sql);
			BigInteger price = HeroPrice(lastId);
			this.gameObject.transform.FindChild("Text").GetComponent<Text>().text="雇佣新的勇者- \r\r" + General.StringFormat(price) + "G";
			General.AddMoney(-price);
			General.SavePrefs();
			// The scene reload is only queued, so the achievement check below still runs in this
			// frame.
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("hero", 0f);
			//アチーブメント処理
			string sqlHeroM=@"SELECT Count(Hero.Lv) AS ct FROM Hero WHERE (((Hero.Lv)>0))";
			DataTable dtm=_sd.ExecuteQuery(sqlHeroM);
			int hiredCount=0;
			int[] heroCount= new int[4]{2,10,30,62};
			int[] achvtID= new int[4]{1,2,3,4};
			foreach(DataRow ms in dtm.Rows) {
				hiredCount=(int)ms["ct"];
			}
			Debug.Log("雇佣的勇者:" + hiredCount);
			// Achievements fire on exact counts only, so hiring the 10th hero grants achievement 2
			// and the 11th grants nothing; counts 2, 10, 30 and 62 map to ids 1 to 4.
			for(int i=0;i<heroCount.Length;i++){
				if(hiredCount==heroCount[i]){
					General.achievement(achvtID[i]);
				}
			}
		}
	}

	BigInteger HeroPrice(int id) {
		BigInteger[] price = new BigInteger[63]
		{new BigInteger(0),new BigInteger(200),new BigInteger(320),new BigInteger(512),new BigInteger(819)
			,new BigInteger(1310),new BigInteger(2796),new BigInteger(4474)
				,new BigInteger(7158),new BigInteger(11453),new BigInteger(18325),new BigInteger(29320),new BigInteger(46912)
					,new BigInteger(75059),new BigInteger(120094),new BigInteger(192150),new BigInteger(307440),new BigInteger(491904)
						,new BigInteger(787046),new BigInteger(1259274),new BigInteger(2014838),new BigInteger(3223741)
							,new BigInteger(5157986),new BigInteger(8252778),new BigInteger(13204445),new BigInteger(21127112)
								,new BigInteger(33803379),new BigInteger(54085406),new BigInteger(86536650),new BigInteger(138458640)
									,new BigInteger(221533824),new BigInteger(354454118),new BigInteger(567126589),new BigInteger(907402542)
										,new BigInteger(1423874041),new BigInteger(2296571034),new BigInteger(3704146830)
											,new BigInteger(5974430371),new BigInteger(9636178018),new BigInteger(15542222610),new BigInteger(25068100984)
												,new BigInteger(40432420942),new BigInteger(65213582165),new BigInteger(105183000000),new BigInteger(169650000000)
													,new BigInteger(273630000000),new BigInteger(441338000000),new BigInteger(711835000000),new BigInteger(1148120000000)
														,new BigInteger(1851810000000),new BigInteger(2986790000000),new BigInteger(4817400000000),new BigInteger(7770000000000)
															,new BigInteger(12532300000000),new BigInteger(20213300000000),new BigInteger(32602100000000)
																,new BigInteger(52584100000000),new BigInteger(84813100000000),new BigInteger(136795000000000)
																	,new BigInteger(220638000000000),new BigInteger(355867000000000),new BigInteger(573979000000000)
																		,new BigInteger(925772000000000)
		};
		return price[id];
	}






}
