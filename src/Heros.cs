/*
 * Plays one hero's sprite animation by loading the frames for a state from the General.heros table
 * into its SpriteAnimation. It reports finished clips to the parent HeroMoving through AnimFinish.
 */
using UnityEngine;

public class Heros : MonoBehaviour {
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
	public static int id;
	public static int TrainID;
	/// <summary>
	/// These ints select frame columns in General.heros. Each state owns three consecutive columns,
	/// starting at its value times 3.
	/// </summary>
	private int sDamage=(int)Hero_State.Damage;
	private int sDying=(int)Hero_State.Dying;
	private int sMove=(int)Hero_State.Move;
	private int sWait=(int)Hero_State.Wait;
	private int sAttack1=(int)Hero_State.Attack1;
	private int sAttack2=(int)Hero_State.Attack2;
	private int sAttack3=(int)Hero_State.Attack3;
	private int sMagic=(int)Hero_State.Magic;
	private int sWin=(int)Hero_State.Win;
	private int sAvoid=(int)Hero_State.Avoid;
	private int sDie=10;
	private int sForward=11;
	private int sLeft=12;
	private int sRight=13;
	private int sBack=14;

	public Hero_State herostate;

	private GameObject hero;
	private SpriteAnimation heroAnim;
	private HeroMoving moving;

	// Use this for initialization
	void Start () {
		id = 1;
		TrainID=1;
		hero=gameObject;
		heroAnim=hero.GetComponent<SpriteAnimation>();
		try
		{
			// A missing parent throws here and the exception is swallowed, leaving moving null;
			// the catch in Update then ignores that null.
			moving=gameObject.transform.parent.GetComponent<HeroMoving>();
		} catch
		{
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The object named TrainHero never reports completion to a HeroMoving.
		if(this.gameObject.name!="TrainHero")
		if(heroAnim.isFinish)
			try{
		{
				moving.AnimFinish=true;
		}
			}catch
		{}
	}
	
	public void State_Wait(int type){
		ChangeClip(sWait,type,0);
	}

	public void State_Attack1(int type){
		ChangeClip(sAttack1,type,1);
	}

	public void State_Win(int type){
		ChangeClip(sWin,type,1);
	}

	public void State_Move(int type){
		ChangeClip(sMove,type,0);
	}

	public void State_Damage(int type){
		ChangeClip(sDamage,type,1);
	}

	public void State_Dead(int type){
		ChangeClip(sDie,type,0);
	}

	public void ChangeClip(int state,int type,int loop){
		int id = 0;
		heroAnim=gameObject.GetComponent<SpriteAnimation>();
		// Type picks the table row. A type of 0 uses this object's name as the index, 1 uses
		// TrainChange.TrainHero - 1 clamped to 0, and any other value uses General.SPAchar - 1.
		if (type == 0)
		{//探索のメインキャラ
			id=int.Parse(gameObject.name);
		}
		else if(type==1)
		{//通常のキャラ
			id=TrainChange.TrainHero-1;
			if(id<0)
			{
				id=0;
			}
		}
		else
		{
			//贬爵練習中のキャラ
			id=General.SPAchar-1;
		}
		// Looping clips play frames 0,1,2,1 so the cycle ping-pongs, while one-shot clips play
		// 0,1,2 and stop. For example, State_Attack1 passes state 4, so it uses columns 12, 13 and
		// 14 without looping.
		if(loop==0)
		{
			heroAnim.clips.Clear();
			heroAnim.clips = new System.Collections.Generic.List<Sprite>();
			heroAnim.clips.Add(General.heros[id,state*3]);
			heroAnim.clips.Add(General.heros[id,state*3+1]);
			heroAnim.clips.Add(General.heros[id,state*3+2]);
			heroAnim.clips.Add(General.heros[id,state*3+1]);
			heroAnim.isFinish=false;
			heroAnim.isLoop=true;
		}
		else
		{
			heroAnim.clips.Clear();
			heroAnim.clips = new System.Collections.Generic.List<Sprite>();
			heroAnim.clips.Add(General.heros[id,state*3]);
			heroAnim.clips.Add(General.heros[id,state*3+1]);
			heroAnim.clips.Add(General.heros[id,state*3+2]);
			heroAnim.isFinish=false;
			heroAnim.isLoop=false;
		}

		if(state==sAttack1)
		{
			heroAnim.interval=0.15f;
		}
		else
		{
			heroAnim.interval=0.2f;
		}

		// Restarting at frame 0 makes each new clip begin at its first frame.
		heroAnim.currentClip=0;
	}
}
