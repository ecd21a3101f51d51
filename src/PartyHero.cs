/*
 * Lets the player tap a hero to add it to or remove it from the party page in Party.PageCnt, and
 * shows the hero's guild after a long hold. Pointer down records the press time; Update then
 * invokes _onLongPress each _intervalAction seconds, and when the accumulated _nextTime reaches
 * LongTouchTime it shows the guild description and scrolls the page view to the hero's party. On
 * pointer up, a short press reads the Party table and calls PartyIn or PartyOut, and both rewrite
 * the five member columns of that page's row. PartyIn then runs GuildCheck(1), which fills
 * GuildNames; the next Update shows the last name in a message panel and adds effect objects to
 * guild mates.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;

public class PartyHero : MonoBehaviour , IPointerDownHandler , IPointerUpHandler
{
    /// <summary>
    /// Invoked repeatedly while the pointer is held, and once on press when _callEventFirstPress is
    /// set.
    /// </summary>
    public UnityEvent _onLongPress = new UnityEvent();
    public bool _pressed{ get; private set; }
    /// <summary>
    /// Added to _nextTime after each invocation, so it is the spacing of repeated invocations in
    /// seconds.
    /// </summary>
    public float _intervalAction = 0.2f;
    public bool _callEventFirstPress;
    /// <summary>
    /// Offset from _pressedTime at which the next invocation fires; it also counts the hold, since
    /// OnPointerUp compares it with LongTouchTime, and it is reset there.
    /// </summary>
    private float _nextTime = 0f;
    private float _pressedTime = 0f;
	private RectTransform prefab;
	private int GuildNumCount;
	private List<string> GuildNames = new List<string>();
	private List<int> GuildCount = new List<int>();       
	public RectTransform Pup;
	private float _chargePower = 0f;
    /// <summary>
    /// 0 while counting the hold, 1 to show the guild once, 2 after showing until OnPointerUp
    /// resets it to 0.
    /// </summary>
    private int LongTouchFlg = 0;
	/// <summary>
	/// With _intervalAction 0.2 this is reached after about 25 invocations, so a hold of roughly
	/// five seconds; slow frames make it longer, because _nextTime grows per invocation, not per
	/// second.
	/// </summary>
	private float LongTouchTime = 5f;
	private bool btnChar;
    
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
		if(LongTouchFlg == 0){
	        // realtimeSinceStartup ignores Time.timeScale, so the hold is timed even when the game
	        // is paused.
	        if (_pressed && _pressedTime + _nextTime < Time.realtimeSinceStartup) {
            	_onLongPress.Invoke();
	            _nextTime += _intervalAction;
				if(_nextTime >= LongTouchTime){
					LongTouchFlg = 1;
				}
        	}
		}
		// 条件が満たされたら行会員名を表示
		if(LongTouchFlg == 1){
			// The parent's name must parse as an int hero id, or int.Parse throws; ids are
			// 1-based, hence the heroId-1 indexing below.
			string heroIdText = transform.parent.name;
			int heroId = int.Parse(heroIdText);
			GameObject ParentObj = (GameObject)GameObject.Find( "Canvas 1/HeroDesc" );
			ParentObj.GetComponent<Image>().color = new Color( 231f / 255f, 1f, 1f, 240f / 255f );
			ParentObj.transform.FindChild( "Text" ).GetComponent<Text>().text = "所属行会 [\r" + General.guildName[heroId-1] + "]";
			ParentObj.transform.FindChild( "Text" ).GetComponent<Text>().color = new Color( 0f, 0f, 0f, 1f );
			// An empty Pt label means the hero is in no party, so only the description is shown
			// and the view does not scroll.
			if( transform.parent.FindChild( "Pt" ).GetComponent<Text>().text == string.Empty ) {
			} else{
				float frameWidth, moveX;
				float firstX = GameObject.Find ("Canvas/ScrollView/content/0").transform.position.x;
                float secondX = GameObject.Find ("Canvas/ScrollView/content/1").transform.position.x;
                frameWidth = firstX - secondX;
                //~ 画面から左にどれほど動かせばよいか計算
                moveX = -( frameWidth / 2f )+ ( frameWidth * ( General.partyID[heroId-1] + 1 ) );
                GameObject ContentObj = GameObject.Find("Canvas/ScrollView/content");
                iTween.MoveTo(ContentObj, iTween.Hash( "x", moveX, "time", 0.5f, "oncomplete", "OnCompleteHandler", "oncompletetarget", gameObject ));
				// PageCnt changes at once, before the 0.5 s tween ends, so a later OnPointerUp
				// acts on the new page.
				Party.PageCnt = General.partyID[heroId-1];
			}
			// State 2 stops the description and scroll from repeating every frame while the hold
			// goes on.
			LongTouchFlg = 2;
		}
		// Names from GuildCheck(1) are shown here on the next frame; clearing afterwards shows the
		// panel only once, and it must follow ViewGuildName, which reads the last name.
		if( GuildNames.Count > 0 ){
			ViewGuildName();
			GuildNames.Clear();
		}
	}
    // ボタン押下時の保存
    public void OnPointerDown(PointerEventData _eventData)
    {
		// While Party.onCondition is not 0 the press is ignored and _pressed stays false.
		if(Party.onCondition == 0){
	        _pressed = true;
	        _pressedTime = Time.realtimeSinceStartup;
    	    if (_callEventFirstPress)
        	{
            	_onLongPress.Invoke();
        	}
		}
    }
    // マウスアップ時の処理
    public void OnPointerUp(PointerEventData _eventData)
    {
        _pressed = false;
		_chargePower = 0f;
		LongTouchFlg = 0;
		int flg = 0;
		GameObject ParentObj = ( GameObject )GameObject.Find( "Canvas 1/HeroDesc" );
		// Alpha 0 hides the panel and its text; this reset runs on every pointer up.
		ParentObj.GetComponent<Image>().color = new Color( 231f, 255f, 255f, 0f );
		ParentObj.transform.FindChild( "Text" ).GetComponent<Text>().color = new Color( 0f, 0f, 0f, 0f );
		Text tmpMsg = GameObject.Find( "Canvas/ScrollView/content/" + Party.PageCnt + "/MSG" ).GetComponent<Text>();
		// もしメッセージが仕事中の場合は処理を中断
		if( tmpMsg.text == "任务出发中\r\r" ){
			flg = 1;
		}
		// ちょっとした長さで押したかどうかを判定
		if( _nextTime < LongTouchTime && Party.onCondition == 0 ) {
			int slot = 0;
			int checkFlg = 0;
			int heroParty = 0;
		    string heroIdText = transform.parent.name;
			int heroId = int.Parse(heroIdText);
			//~ リストの取得
			SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
			// パーティメンバー用DBがない場合はDBの作成
			int DBCount = 0;
			DataTable dt = sqlDB.ExecuteQuery( "select count(id) as ct from Party where id=" + Party.PageCnt );
			foreach (DataRow dr in dt.Rows){
				DBCount = ( int )dr["ct"];
			}
			// Makes sure the current page has a Party row, with an empty string and five zero
			// slots, before any update.
			if( DBCount == 0 ){
	            sqlDB.ExecuteQuery( "insert into Party values(" + Party.PageCnt + ",'',0,0,0,0,0)" );
			}
			string sqlWhere = "select * from Party";
			DataTable valuesTable = sqlDB.ExecuteQuery( sqlWhere );
			int rowPartyId = 0;
			//~ エントリents配列の先頭から末尾までループ
			foreach (DataRow valuesRow in valuesTable.Rows) {
				rowPartyId = ( int )valuesRow["id"];
				if( heroId == ( int )valuesRow["p1"] ) slot = 1;
				if( heroId == ( int )valuesRow["p2"] ) slot = 2;
				if( heroId == ( int )valuesRow["p3"] ) slot = 3;
				if( heroId == ( int )valuesRow["p4"] ) slot = 4;
				if( heroId == ( int )valuesRow["p5"] ) slot = 5;
				if( slot >= 1 ) {
					heroParty = rowPartyId;
					checkFlg = 1;
					slot = 0;
				}
			}
			// Not in any party adds the hero; in the current page's party removes it; in another
			// page's party does nothing.
			if( flg == 0 ){
				if( checkFlg == 0 ) {
		            // メンバー外
					PartyIn();
				} else if( heroParty == Party.PageCnt ){
					// メンバー内
					PartyOut(heroId);
				} else {
				}
			}
        }
		// Reset so the next press starts counting from zero.
		_nextTime = 0f;
    }
    
    // メンバーチェンジ
    void PartyIn() {
		// パーティメンバー数のチェック
		GameObject Parent = GameObject.Find( "Canvas/ScrollView/content/" + Party.PageCnt + "/Heros" ).gameObject;
		int Ccount = Parent.transform.childCount;
		// The hero is only added while the page's Heros container has fewer than PartyNumMax
		// children.
		if( Ccount < Party.PartyNumMax ) {
		    GameObject SpriteObj = ( GameObject )Resources.Load("Prefab/pAnimHero");
		    RectTransform prefab = SpriteObj.GetComponent<RectTransform>();
		    SpriteRenderer Shero = prefab.GetComponent<SpriteRenderer>();
		    string heroIdText = transform.parent.name;
		    int heroId = int.Parse(heroIdText);
		    //~ PageCntを記憶
		    General.partyID[heroId-1] = Party.PageCnt;
			// チャリーン
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip") ;
		    SpriteAnimation tmpSprite = prefab.GetComponent<SpriteAnimation>();
			tmpSprite.clips.Clear();
			tmpSprite.clips = new List<Sprite>();
            // Sets a looping four-frame idle from columns 9, 10, 11, 10 on the loaded prefab, and
            // Instantiate below copies it into the clone.
            tmpSprite.clips.Add(General.heros[heroId-1,9]);
            tmpSprite.clips.Add(General.heros[heroId-1,10]);
            tmpSprite.clips.Add(General.heros[heroId-1,11]);
            tmpSprite.clips.Add(General.heros[heroId-1,10]);
		    tmpSprite.isLoop = true;
		    Parent = GameObject.Find( "Canvas/ScrollView/content/" + Party.PageCnt + "/Heros" ).gameObject;
			RectTransform prefab2 = Instantiate( prefab ) as RectTransform;
			// The negative x scale mirrors the sprite horizontally.
			prefab2.transform.localScale = new Vector3(-103, 103);
			// Naming the clone with the hero id lets later Find paths and int.Parse locate it.
			prefab2.name = "" + heroId;
	    	prefab2.transform.SetParent(Parent.transform, false);
		    // パーティで使用中であることを表示
		    Text Pt = GameObject.Find( "Canvas 1/ScrollView/Content/" + heroIdText + "/Pt" ).GetComponent<Text>();
		    Pt.text = "使用中";
			// GetComponentsInChildren also returns Heros itself and deeper children; names that
			// fail int.Parse throw and are skipped, so tmpL holds the hero ids in hierarchy order,
			// the new clone included.
			Transform[] tmpT = Parent.transform.GetComponentsInChildren<Transform>();
			List<int> tmpL = new List<int>();;
			int Cnt = 0;
		    // DB情報変更
		    foreach (Transform child in tmpT)
		    {
				try{
			        // ここで子オブジェクトの名前で処理
					tmpL.Add(int.Parse(child.name));
					Cnt++;
				} catch ( System.Exception ){
				}
		    }
		    // 未設定の場合は０を設定
		    for( int i = tmpL.Count; i < Party.PartyNumMax; i++ ) {
		    	tmpL.Add( 0 );
		    }
		    SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		    string sqlWhere = "p1=" +  tmpL[0] + ",p2=" +  tmpL[1] + ",p3=" +  tmpL[2] + ",p4=" +  tmpL[3] + ",p5=" + tmpL[4];
		    sqlWhere = "update Party set " + sqlWhere + " where id=" +  Party.PageCnt;
		    sqlDB.ExecuteQuery( sqlWhere );
			// Argument 1 lets GuildCheck collect shared guild names for the panel.
			GuildCheck( 1 );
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
		// Reads all five slots, zeros included, from the current page's row.
		foreach (DataRow valuesRow in valuesTable.Rows) {
			tmpParty.Add( ( int )valuesRow["p1"] );
			tmpParty.Add( ( int )valuesRow["p2"] );
			tmpParty.Add( ( int )valuesRow["p3"] );
			tmpParty.Add( ( int )valuesRow["p4"] );
			tmpParty.Add( ( int )valuesRow["p5"] );
		}
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("poyo") ;
		// Only the first match is removed, and break is needed because changing a List during
		// foreach throws.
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
		// With argument 0 no guild names are added, so no panel appears after a removal.
		GuildCheck( 0 );
		// 個別に職人かお試し行会員が１名以下になった場合パッシブ効果を取り消す
		string sqlselect = string.Empty;
		int cnt;
		// Builds an OR filter over every remaining slot id, zeros included.
		for( cnt = 0; cnt < tmpParty.Count; cnt++ ){
			if( cnt != tmpParty.Count - 1 ){
				sqlselect = sqlselect + "guild_hero_master.id=" + tmpParty [cnt] + " Or ";
			} else {
				sqlselect = sqlselect + "guild_hero_master.id=" + tmpParty [cnt];
			}
		}
		// guildId stays 0 if the removed hero has no guild_hero_master row.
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
		// Counts remaining party members who belong to the removed hero's guild; guildMates stays
		// 0 when none match.
		sqlselect = "select count(id) as ct , guildid from guild_hero_master where " + sqlselect + " group by guildid HAVING (((guild_hero_master.guildid)=" + guildId + "))";
		valuesTable = sqlDB.ExecuteQuery( sqlselect );
		int guildMates = 0;
		foreach (DataRow valuesRow in valuesTable.Rows) {
			guildMates = (int)valuesRow["ct"];
		}
		// For each guild member shown on this page, the effect is removed and rebuilt only if at
		// least two members remain; three dropping to two keeps it, two dropping to one removes
		// it.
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
    
    // 調査！
    public void GuildCheck( int arg ) {
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string sqlWhere = "select * from Party where id=" + Party.PageCnt;
		DataTable valuesTable = sqlDB.ExecuteQuery( sqlWhere );
		List<int> members = new List<int>();;
		foreach (DataRow valuesRow in valuesTable.Rows) {
			// A zero slot means empty and is skipped.
			if( ( int)valuesRow["p1"] != 0 && valuesRow["p1"] != null ) members.Add( ( int )valuesRow["p1"] );
			if( ( int)valuesRow["p2"] != 0 && valuesRow["p2"] != null ) members.Add( ( int )valuesRow["p2"] );
			if( ( int)valuesRow["p3"] != 0 && valuesRow["p3"] != null ) members.Add( ( int )valuesRow["p3"] );
			if( ( int)valuesRow["p4"] != 0 && valuesRow["p4"] != null ) members.Add( ( int )valuesRow["p4"] );
			if( ( int)valuesRow["p5"] != 0 && valuesRow["p5"] != null ) members.Add( ( int )valuesRow["p5"] );
		}

		// 判定は最後に確定したキャラの行会名で行う
		if( members.Count > 0 ){
			// 最後に追加／変更されたキャラのID
			int id = members[members.Count-1];
			string tmpName = string.Empty;
			sqlWhere = "SELECT guild_Name_master.name FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid WHERE guild_hero_master.id=" + id;
			valuesTable = sqlDB.ExecuteQuery( sqlWhere );
			foreach (DataRow valuesRow in valuesTable.Rows) {
				tmpName = ( string )valuesRow["name"];
			}
			string sqlselect = string.Empty;
			int cnt;
			for( cnt = 0; cnt < members.Count; cnt++ ){
				if( cnt != members.Count - 1 ){
					sqlselect = sqlselect + "guild_hero_master.id=" + members [cnt] + " Or ";
				} else {
					sqlselect = sqlselect + "guild_hero_master.id=" + members [cnt];
				}
			}
			// Counts party members per guild name.
			sqlWhere = "SELECT guild_Name_master.name, Count(guild_Name_master.name) AS cnt FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid WHERE " + sqlselect + " GROUP BY guild_Name_master.name;";
			valuesTable = sqlDB.ExecuteQuery( sqlWhere );
			int tmpcheck;
			foreach (DataRow valuesRow in valuesTable.Rows) {
				tmpcheck = (int)valuesRow["cnt"];
				// Only names shared by two or more members are collected, and only when arg is 1.
				if( tmpcheck > 1 && arg == 1 ) {
					GuildNames.Add( ( string )valuesRow["name"] );
				}
			}
			// 最後に変更したキャラがお試しだった場合パッシブが発動しない
			if( GuildNames.Count > 0 && GuildNames[GuildNames.Count-1] != tmpName ) {
				GuildNames.Clear();
			}
		}
	}
    void ViewGuildName() {
		// すでにメッセージパネルが有った場合は、出現しているかもしれないので削除
		GameObject ExistMsgPanel = GameObject.Find ("PanelCanvas/MsgPanel");
		// Removes an earlier panel so only one is shown at a time.
		if(ExistMsgPanel != null)
		{
			Destroy(ExistMsgPanel);
		}
        // パネル生成
        GameObject panelObj = (GameObject)Resources.Load("Prefab/MsgPanel");
        GameObject parentCanvas = GameObject.Find("PanelCanvas");
        RectTransform panelPrefab = panelObj.GetComponent<RectTransform>();
        RectTransform panel = Instantiate (panelPrefab) as RectTransform;
        panel.name = "MsgPanel";
        // Set before SetParent with worldPositionStays false, so the value is kept as the panel's
        // local position in PanelCanvas.
        panel.transform.localPosition = new Vector3( 0, 480f );
	    panel.transform.SetParent(parentCanvas.transform, false);
        Text panelText = panel.transform.FindChild("Text").GetComponent<Text> ();
		panelText.text = GuildNames[GuildNames.Count-1];
		
		// エフェクトを追加
		GuildCheck();
	}

	/// <summary>
	/// Gives the guild effect and animation to every hero on the current page whose guild has at
	/// least two party members.
	/// </summary>
	private void GuildCheck() {
		// hitMeにヒットしたキャラ名前をすべて格納
		string sqlWhere = "select * from Party where id=" + Party.PageCnt;
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		DataTable valuesTable = sqlDB.ExecuteQuery( sqlWhere );
		List<int> members = new List<int>();;
		foreach (DataRow valuesRow in valuesTable.Rows) {
			if( ( int)valuesRow["p1"] != 0 && valuesRow["p1"] != null ) members.Add( ( int )valuesRow["p1"] );
			if( ( int)valuesRow["p2"] != 0 && valuesRow["p2"] != null ) members.Add( ( int )valuesRow["p2"] );
			if( ( int)valuesRow["p3"] != 0 && valuesRow["p3"] != null ) members.Add( ( int )valuesRow["p3"] );
			if( ( int)valuesRow["p4"] != 0 && valuesRow["p4"] != null ) members.Add( ( int )valuesRow["p4"] );
			if( ( int)valuesRow["p5"] != 0 && valuesRow["p5"] != null ) members.Add( ( int )valuesRow["p5"] );
		}
		// Returning here keeps the WHERE clause below from being empty.
		if( members.Count == 0 ) return;
		string sqlselect = string.Empty;
		for( int cnt = 0; cnt < members.Count; cnt++ ){
			if( cnt != members.Count - 1 ){
				sqlselect = sqlselect + "guild_hero_master.id=" + members [cnt] + " Or ";
			} else {
				sqlselect = sqlselect + "guild_hero_master.id=" + members [cnt];
			}
		}
		// ゲストも含めて判定
		sqlWhere = "SELECT guild_Name_master.name, guild_hero_master.guildid, Count(guild_Name_master.name) AS cnt FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid WHERE " + sqlselect + " GROUP BY guild_Name_master.name, guild_hero_master.guildid HAVING (((Count(guild_Name_master.name))>1))";
		valuesTable = General.sqlDB.ExecuteQuery( sqlWhere );
        List<int> HeroGuildID = new List<int>();;
		foreach (DataRow valuesRow in valuesTable.Rows) {
			HeroGuildID.Add( (int)valuesRow["guildid"] );
		}
        List<int> GuildHeroID = new List<int>();;
        // Collects every hero of those guilds; heroes not on this page are filtered out by the
        // Find below.
        for( int cnt = 0; cnt < HeroGuildID.Count; cnt++ ){
			sqlWhere = "select * from guild_hero_master where guildid=" + HeroGuildID[cnt];
			valuesTable = General.sqlDB.ExecuteQuery( sqlWhere );
			foreach (DataRow valuesRow in valuesTable.Rows) {
				GuildHeroID.Add( ( int )valuesRow["id"] );
			}
		}

        Vector3 localPos = new Vector3( -0.05f, -0.08f );

        Vector3 Pup_scale = new Vector3(1f,1f);
        for( int cnt = 0; cnt < GuildHeroID.Count; cnt++ ){
	        GameObject tmpHero = GameObject.Find( "Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + GuildHeroID[cnt] );
	        if( tmpHero != null ) {
                GameObject tmpEffect = GameObject.Find( "Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + GuildHeroID[cnt] + "/effect_up" );
                SpriteAnimation sp = tmpHero.GetComponent<SpriteAnimation>();
                sp.clips.Clear();
                sp.clips = new List<Sprite>();
                // Swaps in a non-looping animation, frame 24, then 25, then frame 26 held for six
                // steps; PartyHeroOut restores the idle loop once it finishes.
                sp.clips.Add(General.heros[int.Parse(tmpHero.name)-1,24]);
                sp.clips.Add(General.heros[int.Parse(tmpHero.name)-1,25]);
                sp.clips.Add(General.heros[int.Parse(tmpHero.name)-1,26]);
                sp.clips.Add(General.heros[int.Parse(tmpHero.name)-1,26]);
                sp.clips.Add(General.heros[int.Parse(tmpHero.name)-1,26]);
                sp.clips.Add(General.heros[int.Parse(tmpHero.name)-1,26]);
                sp.clips.Add(General.heros[int.Parse(tmpHero.name)-1,26]);
                sp.clips.Add(General.heros[int.Parse(tmpHero.name)-1,26]);
                sp.isLoop = false;
		        // Adds the effect only if the hero does not already have one.
		        if( tmpEffect == null ) {
			        RectTransform playerHero = Instantiate( Pup, localPos, Quaternion.identity ) as RectTransform;
    			    playerHero.transform.SetParent(tmpHero.transform, false);
			        playerHero.name = "effect_up"; 
				}
			}
		}
	}

    public void HeroClick()
    {
        // Adds 3 to _chargePower through LongPress; OnPointerUp resets it to zero.
        btnChar = true; LongPress();
    }

    public void LongPress()
    {
        _chargePower += 3f;
    }
}
