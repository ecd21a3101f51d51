/*
 * On each mouse click, takes the 2D collider under the pointer and removes the hero named by that
 * collider's object from the current party page, unless that page's MSG shows the fixed busy text.
 * Every frame it also returns this object's hero, found by this object's name on the current page,
 * to its idle loop once a non-looping animation has finished. PartyOut repeats PartyHero's removal
 * steps, but without the GuildCheck call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PartyHeroOut : MonoBehaviour {
	public RectTransform Pup;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// True only in the frame the left button goes down, so a held click removes one hero at
		// most.
		if( Input.GetMouseButtonDown( 0 ) ){
			Vector2 pos = ( Vector2 )Camera.main.ScreenToWorldPoint( Input.mousePosition );
			// OverlapPoint returns any 2D collider at that world point, not only this object's
			// collider.
			Collider2D c2d = Physics2D.OverlapPoint( pos );
			if( c2d != null ) {
				Text tmpMsg = GameObject.Find( "Canvas/ScrollView/content/" + Party.PageCnt + "/MSG" ).GetComponent<Text>();
				Debug.Log( "" + tmpMsg.text );
				if( tmpMsg.text != "任务出发中\r\r" ){
					GameObject Target = c2d.transform.gameObject;
					// The hit object's name must parse as an int hero id, or int.Parse throws.
					int heroId = int.Parse( Target.name );
					PartyHero tmpSc = GetComponent<PartyHero>();
					PartyOut( heroId );
				}
			}
		}
		// アニメーションの差し替え
		HeroAnimationChange();
	}
	
    void HeroAnimationChange() {
	    GameObject tmpObject = (GameObject)GameObject.Find( "Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + name);
	    if( tmpObject != null ) {
			int heroId = int.Parse(name);
		    SpriteAnimation sp = tmpObject.GetComponent<SpriteAnimation>();
		    // Only a finished non-looping animation is replaced; clearing isFinish keeps the idle
		    // loop from being rebuilt every frame.
		    if(sp.isFinish){
				if( !sp.isLoop ) {
				    // ループしないアニメーションが終わったら待機アニメーションに戻す
		            sp.clips.Clear();
				    sp.clips = new List<Sprite>();
		            sp.clips.Add(General.heros[heroId-1,9]);
		            sp.clips.Add(General.heros[heroId-1,10]);
		            sp.clips.Add(General.heros[heroId-1,11]);
		            sp.clips.Add(General.heros[heroId-1,10]);
				    sp.isLoop = true;
				    sp.isFinish = false;
				}
			}
		}
	}
	
    // メンバーアウト
    public void PartyOut(int num) {
		GameObject Target = GameObject.Find( "Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + num );
		Destroy( Target );
		string sqlWhere = "select * from Party where id=" + Party.PageCnt;
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		DataTable valuesTable = sqlDB.ExecuteQuery( sqlWhere );
		List<int> tmpParty = new List<int>();;
		foreach (DataRow valuesRow in valuesTable.Rows) {
			tmpParty.Add( ( int )valuesRow["p1"] );
			tmpParty.Add( ( int )valuesRow["p2"] );
			tmpParty.Add( ( int )valuesRow["p3"] );
			tmpParty.Add( ( int )valuesRow["p4"] );
			tmpParty.Add( ( int )valuesRow["p5"] );
		}
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("poyo") ;
		foreach (int hit in tmpParty){
			if( hit == num){
				tmpParty.Remove(hit);
				break;
			}
		}
	    Text Pt = GameObject.Find( "Canvas 1/ScrollView/Content/" + num + "/Pt" ).GetComponent<Text>();
	    Pt.text = string.Empty;
		sqlWhere = string.Empty;
	    // 未設定の場合は０を設定
	    for( int i = tmpParty.Count; i < Party.PartyNumMax; i++ ) {
	    	tmpParty.Add( 0 );
	    }
	    sqlWhere = "p1=" +  tmpParty[0] + ",p2=" +  tmpParty[1] + ",p3=" +  tmpParty[2] + ",p4=" +  tmpParty[3] + ",p5=" + tmpParty[4];
	    sqlWhere = "update Party set " + sqlWhere + " where id=" + Party.PageCnt;
	    sqlDB.ExecuteQuery( sqlWhere );
		// 個別に職人かお試し行会員が１名以下になった場合パッシブ効果を取り消す
		string sqlselect = string.Empty;
		int cnt;
		for( cnt = 0; cnt < tmpParty.Count; cnt++ ){
			if( cnt != tmpParty.Count - 1 ){
				sqlselect = sqlselect + "guild_hero_master.id=" + tmpParty [cnt] + " Or ";
			} else {
				sqlselect = sqlselect + "guild_hero_master.id=" + tmpParty [cnt];
			}
		}
		sqlWhere = "select * from guild_hero_master where id=" + num;
		valuesTable = sqlDB.ExecuteQuery( sqlWhere );
		int guildId = 0;
		foreach (DataRow valuesRow in valuesTable.Rows) {
			guildId = (int)valuesRow["guildid"];
		}
		sqlWhere = "select * from guild_hero_master where guildid=" + guildId;
		valuesTable = sqlDB.ExecuteQuery( sqlWhere );
		tmpParty.Clear();
		foreach (DataRow valuesRow in valuesTable.Rows) {
			tmpParty.Add( ( int )valuesRow["id"] );
		}
		// Counts remaining party members in the removed hero's guild; more than one keeps the
		// effects.
		sqlselect = "select count(id) as ct , guildid from guild_hero_master where " + sqlselect + " group by guildid HAVING (((guild_hero_master.guildid)=" + guildId + "))";
		valuesTable = sqlDB.ExecuteQuery( sqlselect );
		int guildMates = 0;
		foreach (DataRow valuesRow in valuesTable.Rows) {
			guildMates = (int)valuesRow["ct"];
		}
		for( cnt = 0; cnt < tmpParty.Count; cnt++ ){
			GameObject SetHero = GameObject.Find( "Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + tmpParty[cnt] );
			if( SetHero != null ) {
				Transform Up = SetHero.transform.FindChild("effect_up");
				if( Up != null ) { Destroy( Up.gameObject ); }
				if( SetHero != null && guildMates > 1 ) {
					Vector3 localPos = new Vector3( -0.05f, -0.08f );
					RectTransform playerHero = Instantiate( Pup, localPos, Quaternion.identity ) as RectTransform;
					playerHero.name = "effect_up";
					playerHero.transform.SetParent( SetHero.transform, false );	
				}
			}
		}
    }
}
