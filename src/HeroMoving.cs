/*
 * Drives the party group during exploration. Each frame it walks the group right while auto-move
 * is on, switches to attacking once x reaches 60, and cycles the group off screen and back after a
 * win or a death. Awake reads skill 51 to set General.AutoMove, Start collects the child hero
 * objects, and Update switches their clips through Heros.State_Move. iTween completion callbacks
 * advance MoveToOut to MoveFromout and then back to Move.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Data;
using System.Numerics;

public class HeroMoving : MonoBehaviour {
	private GameObject mh;
	/// <summary>
	/// Holds every direct child of this object; each is expected to carry a Heros component.
	/// </summary>
	private List<RectTransform> MoveHeros = new List<RectTransform>();
	public Hero_State state = Hero_State.Move;
	public bool AnimFinish;
	
	//hero
	public static BigInteger hatk = new BigInteger("0");
	public static BigInteger hhp = new BigInteger("0");
	public static BigInteger hdef = new BigInteger("0");
	public static BigInteger hsch = new BigInteger("0");
	
	private Text t;

	public enum Hero_State{
		Wait,
		Damage,
		Dying,
		Move,
		Attack1,
		Attack2,
		Attack3,
		Magic,
		Win,
		Avoid,
		Nothing,
		Die,
		Forward,
		Left,
		Right,
		Back,
		
		MoveToOut,
		MoveFromout,
	}
	// Use this for initialization
	void Start () {

		AnimFinish=false;
		mh=gameObject;
		foreach (Transform heroparts in gameObject.transform)
		{
			MoveHeros.Add (heroparts.GetComponent<RectTransform>());
			
		}
	}
	/// <summary>
	/// Awake runs before Start and the first Update, so AutoMove is settled before any walking. Any
	/// row with lv of 1 or more turns it on, and with no rows it stays false.
	/// </summary>
	void Awake()
	{
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string query = string.Empty;
		query = "select * from hero_skill where sid=51";
		DataTable dt = sqlDB.ExecuteQuery (query);
		bool automove = false;
		foreach (DataRow d in dt.Rows) {
			if((int)d["lv"]>=1)
			{
				automove=true;
			}
		}
		General.AutoMove = automove;
	}
	// Update is called once per frame
	void Update () {

		//移动
		float mh_x=0;
		mh_x=mh.transform.position.x;
		if(General.AutoMove && state==Hero_State.Move && !General.Event_Run)
		{
			// The group moves 0.8 units per frame, so its speed follows the frame rate.
			mh_x+=0.8f;
			float mh_y=mh.transform.position.y;
			mh.transform.position=new Vector3(mh_x, mh_y);
		}
	
		//攻击判定
		if(mh_x>=60)
		{
			if(state==Hero_State.Move)
			{
				Attack();
			}
		} else {
		}
		
		//攻击モーション终了判定
		if(state==Hero_State.Attack1&&AnimFinish)
		{
			for(int i=0;i<MoveHeros.Count;i++)
			{
				Heros h=MoveHeros[i].GetComponent<Heros>();
				h.State_Move(0);
			}
			AnimFinish=false;
		}
		
		//胜利モーション终了判定
		if(state==Hero_State.Win&&AnimFinish)
		{
			state=Hero_State.MoveToOut;
			for(int i=0;i<MoveHeros.Count;i++)
			{
				Heros h=MoveHeros[i].GetComponent<Heros>();
				h.State_Move(0);

			}
			
			AnimFinish=false;
			
		}


		if (state == Hero_State.Die) {
			state=Hero_State.MoveToOut;

			for(int i=0;i<MoveHeros.Count;i++)
			{
				Heros h=MoveHeros[i].GetComponent<Heros>();
				h.State_Move(0);
				// This sits inside the loop, so it is assigned once per child, each time with the
				// same value.
				General.HitPoint=General.TotalDef;
			}
			AnimFinish=false;
			
		}


		//状態移项
		if(state==Hero_State.MoveToOut)
		{
			iTween.MoveTo(mh, iTween.Hash("x",250 , "time", 0.5f,"oncomplete","OnCompleteHandler","oncompletetarget", mh.gameObject));
		}
		if(state==Hero_State.MoveFromout)
		{
			iTween.MoveTo(mh, iTween.Hash("x",-152f , "time", 0.5f,"oncomplete","OnCompleteHandler","oncompletetarget", mh.gameObject));
		}

	}
	
	public void Move(){
		battle btl = GameObject.Find ("BattleCanvas/BattleScroll/content/0").GetComponent<battle> ();
		if (btl.dead == 0) {
			if(state==Hero_State.Move)
			{
				float mh_x=mh.transform.position.x;
				mh_x+=5;
				mh.transform.position = new Vector3(mh_x,mh.transform.position.y);
			}
		} else {
			// While the enemy is flagged dead, the step is replaced by counting its dead_count
			// down by 0.3 per call.
			btl.dead_count-=0.3f;
		}
		
	}
	
	public void Attack(){
		battle btl = GameObject.Find ("BattleCanvas/BattleScroll/content/0").GetComponent<battle> ();
		// Only the first call starts the battle; later calls leave turn and battleCounter
		// untouched.
		if (btl.BattleFlg == false) {
			btl.BattleFlg = true;
			btl.turn = 0;
			btl.battleCounter = 0.5f;
		}
		if(state==Hero_State.Move)
		{
			state=Hero_State.Attack1;
		}
		
	}
	
	private void OnCompleteHandler() {
		switch(state){
		case Hero_State.MoveToOut:
			float mh_y=mh.transform.localPosition.y;
			// After sliding out to x 250, the group jumps to local x -300, and the MoveFromout
			// branch then slides it in to x -152.
			mh.transform.localPosition=new Vector3(-300, mh_y);
			state=Hero_State.MoveFromout;
			break;
		case Hero_State.MoveFromout:
			state=Hero_State.Move;
			break;
		}

	}

}
