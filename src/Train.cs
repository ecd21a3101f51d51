/*
 * Runs the training ground. Tapping the bg3 collider awards getExp, and so does a timer once
 * automatic experience is unlocked; both the amount and the timer come from skill levels read at
 * start. A tap while idle sends the hero through a state machine of attack, return and rest, and
 * iTween completion callbacks set TweenMove to move it forward. When the talk countdown runs out,
 * a random friend walks in, the two trade emote balloons, and the friend pays gold and leaves.
 * Training resumes when the hero's win animation ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Train : MonoBehaviour
{
	private enum Train_State
	{
		wait,
		start,
		training,
		end,	
		talk,
		finish
	}
	;

	private Rect _rect = new Rect (0f, 80f, Screen.width, 210f);
	private float speed = 6f;
	/// <summary>
	/// Seconds until the next friend visit; Update counts it down and it is reset to 300 after each
	/// visit.
	/// </summary>
	private float talkWait = 300;
	
	private float trainX,trainY;
	public static float AddExpSpeed;
	public static bool AutoExp;
	private float AddExpCount;
	private System.Numerics.BigInteger getExp;
	private bool talkflg;
	private int talkstate;
	private float timer;
	private int talknum,i;
	private bool talking;
	
	Text text;
	GameObject trainHero,sword,sw;
	
	/// <summary>
	/// Tween handshake: 0 means start a tween, 1 means one is running, and 2, set by
	/// OnCompleteHandler, means it has ended.
	/// </summary>
	private int TweenMove = 0;
	Train_State trainstate = Train_State.wait;

	void Start ()
	{
		
		AddExpCount = 0;
		trainHero = GameObject.Find ("Train/TrainHero");
		Heros hr = trainHero.GetComponent<Heros> ();
		
		SqliteDatabase sqlDB = new SqliteDatabase ("GameMaster.db");
		string query = string.Empty;
		// Skill 49 sets the experience per tap and turns on automatic experience once any row has
		// level 1 or more. With several rows, the last row's level decides getExp.
		query = "select * from hero_skill where sid=49";
		DataTable dataTable = sqlDB.ExecuteQuery (query); 
		bool flg = false;
		getExp = new System.Numerics.BigInteger (1);
		foreach (DataRow row in dataTable.Rows) {
            if ((int)row["lv"] >= 1)
            {
                flg = true;
            }

            int lv = (int)row["lv"];
            getExp = General.roop(new System.Numerics.BigInteger(100), lv, 1.2f);
	        // With no rows, getExp stays at 1.
	        getExp = getExp/100;

		}
		General.AutoEXP = flg;
		Train.AutoExp = General.AutoEXP;
		
		query = "select * from hero_skill where sid=50";
		DataTable dataTable2 = sqlDB.ExecuteQuery (query);
		float AddExpPlus = 0;
		foreach (DataRow row in dataTable2.Rows) {
			AddExpPlus = (int)row["lv"] * 0.01f;
		}
		// Each level of skill 50 cuts 0.01 s from the 2 s automatic interval; for example, level
		// 30 gives 1.7 s.
		AddExpSpeed = 2 - AddExpPlus;
		
		hr.State_Wait (1);
	}
	
	void Update ()
	{
		// When the countdown ends, the talk sequence takes over whatever training state was
		// active.
		if (!talkflg) {
			talkWait -= Time.deltaTime;
			if (talkWait <= 0) {
				talkflg = true;
				trainstate = Train_State.talk;
				talkstate = 0;
			}
		}
		
		// Taps over UI elements are ignored, so pressing a button doesn't also count as a training
		// tap.
		if (Input.GetMouseButtonDown (0) && !IsPointerOverGameObject ()) {	
			Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
			
			if (collider2d != null) {
			
				GameObject clickObject = collider2d.transform.gameObject;
			
				if (clickObject.name == "bg3") {
					if (GameObject.Find("MoveHero").GetComponent<HeroMoving>().state == HeroMoving.Hero_State.Move){
						GameObject.Find("MoveHero").GetComponent<HeroMoving>().Move();	
					}
					if (GameObject.Find("MoveHero").GetComponent<HeroMoving>().state == HeroMoving.Hero_State.Attack1){
						GameObject.Find("MoveHero").GetComponent<HeroMoving>().Move();	
					}
		
					System.Numerics.BigInteger addExp = getExp;
				
					General.AddExp (addExp);
					GameObject prefab = (GameObject)Instantiate (Resources.Load ("Prefab/ExpText"));
					prefab.GetComponent<Text> ().text = "+" + General.StringFormat(addExp);
					prefab.transform.SetParent (GameObject.Find ("Canvas").transform, false);
					// Only a tap while waiting starts an attack; taps during an attack still give
					// experience but don't queue another one.
					if (trainstate == Train_State.wait) {
						trainstate = Train_State.start;
					}
					General.TapPower++;
				}		
			}
		}
		
		AddExpCount += Time.deltaTime;
		// Fires at most once per frame and resets the counter, so any time past AddExpSpeed is
		// dropped.
		if (General.AutoEXP == true && AddExpCount >= AddExpSpeed) {
			GameObject prefab = (GameObject)(Instantiate (Resources.Load ("Prefab/ExpText")));
			prefab.GetComponent<Text> ().text = "+" + General.StringFormat(getExp);
			prefab.transform.SetParent (GameObject.Find ("Canvas").transform, false);
			General.AddExp (getExp);
			
			AddExpCount = 0;	
		}



		switch (trainstate) {
		case Train_State.start:
			
			Heros hr = trainHero.GetComponent<Heros> ();
			trainstate = Train_State.training;
			sword = (GameObject)Resources.Load ("Prefab/sword");
			sw = GameObject.Instantiate (sword);
			sw.name = "sword";
			sw.transform.SetParent (trainHero.transform, false);
			sw.transform.localPosition = new Vector3 (0.2f, 0.15f);
			sw.transform.localScale = new Vector3 (-1, 1);
			hr.State_Attack1 (1);
			break;
		case Train_State.training:
		
			// The hero dashes to x = -10 while the dummy shakes after 0.15 s. The state then waits
			// for the callback to set TweenMove to 2.
			if (TweenMove == 0) {													
				iTween.MoveTo (trainHero, iTween.Hash ("x", -10d, "time", 0.4f, "oncomplete", "OnCompleteHandler", "oncompletetarget", this.gameObject));
				GameObject trainzako = GameObject.Find ("Train/dummy");
				iTween.ShakeRotation (trainzako, iTween.Hash ("delay", 0.15f, "time", 0.2f, "z", 10));
				iTween.ShakePosition (trainzako, iTween.Hash ("delay", 0.15f, "time", 0.2f, "x", 0.05f));
				TweenMove = 1;
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_slash");
			} else if (TweenMove == 2) {
				trainstate = Train_State.end;
				TweenMove = 0;

			}
			break;
		case Train_State.end:
				
			if (TweenMove == 0) {
				Destroy (sw);
				iTween.MoveTo (trainHero, iTween.Hash ("x", -25d, "time", 0.2f, "oncomplete", "OnCompleteHandler", "oncompletetarget", this.gameObject));
				TweenMove = 1;
				hr = trainHero.GetComponent<Heros> ();
	
				hr.State_Wait (1);

			} else if (TweenMove == 2) {
				trainstate = Train_State.finish;
				TweenMove = 0;
			}
			break;
		case Train_State.finish:
			trainstate = Train_State.wait;
			break;
		case Train_State.talk:
			switch (talkstate) {
			case 0:
				// Integer Random.Range excludes its upper bound, so talknum is 3 or 4. The friend
				// is picked from hero ids 1 to 63, leaving out the current training hero; hero id n's
				// sprites are row n - 1 of General.heros.
				talknum = Random.Range (3, 5);
				talking = false;
				i = 0;
				
				List <int> friendIds = new List<int>();
				for (int t=1; t<64; t++) {
					if (TrainChange.TrainHero!=t) {
						friendIds.Add(t);
					}
				}
				int heroid = friendIds [Random.Range (0, friendIds.Count)] - 1;
				
				trainstate = Train_State.talk;
				TweenMove = 0;
				GameObject Train = GameObject.Find ("Train");
				GameObject sw = null;
				try{
					sw = GameObject.Find ("Train/TrainHero/sword");
					Destroy (sw);
				}catch{
					
				}
				GameObject heroObj = GameObject.Find("Train/TrainHero");
				iTween.MoveTo (heroObj, iTween.Hash ("x", -25d, "time", 0.2f));

				Heros hr3 = trainHero.GetComponent<Heros> ();
				hr3.State_Wait (1);
				Transform trainenemy = Train.transform.FindChild ("dummy");
				trainenemy.gameObject.SetActive (false);
				
				Object move = Resources.Load ("Prefab/MoveHero");
				GameObject friend = Instantiate (move) as GameObject;
				friend.transform.SetParent (Train.transform, false);
				friend.transform.localPosition = new Vector3 (200, -65f);
				friend.transform.localScale = new Vector3 (80, 80);
				friend.name = "friend";
				SpriteAnimation anim = friend.GetComponent<SpriteAnimation> ();
				
				// The friend's animation is rebuilt from frames 9, 10, 11, 10 of the chosen hero's
				// sprite row and loops as it walks.
				anim.clips.Clear ();
				anim.clips = new List<Sprite> (); 
				anim.clips.Add (General.heros [heroid, 9]);
				anim.clips.Add (General.heros [heroid, 10]);
				anim.clips.Add (General.heros [heroid, 11]);
				anim.clips.Add (General.heros [heroid, 10]);
				anim.isFinish = false;
				anim.isLoop = true;
				
				talkstate = 1;
				break;
			case 1:
				GameObject Friend = GameObject.Find ("Train/friend");
				
				// This is reissued every frame while talkstate is 1. OnTalkCompleteHandler sets 2
				// when the walk to x = 25 ends.
				iTween.MoveTo (Friend, iTween.Hash ("x", 25, "time", 1.5f, "oncomplete", "OnTalkCompleteHandler", "oncompletetarget", this.gameObject));
				break;
			case 2:
				// Each balloon lasts until Talk clears talking. Because i is tested before it is
				// incremented, balloons run for i = 0 through talknum + 1, which is 5 or 6 in all,
				// and the last one overlaps the reward step.
				if (talking == false) {
					talking = true;
					if (i > talknum) {
						talkstate = 3;
					}
					StartCoroutine ("Talk", i);
					
					i++;
				}
				break;
			case 3:
				
				
				GameObject Prefab = (GameObject)Resources.Load ("Prefab/MsgPanel");
				Train = GameObject.Find ("Canvas");
				RectTransform panelPrefab = Prefab.GetComponent<RectTransform> ();
				
				// DropMoney is 80 to 119 plus TotalSch/100. The reward is EnemyPay for the current
				// dungeon (NowDungeon counts from 1) times DropMoney, divided by 100; for example,
				// pay 500 with DropMoney 100 gives 500 gold.
				System.Numerics.BigInteger DropMoney = Random.Range (80, 120);
				DropMoney += General.TotalSch/100;
				System.Numerics.BigInteger getMoney = General.EnemyPay [General.NowDungeon - 1] * DropMoney;

				getMoney = getMoney/100;
				RectTransform panel = Instantiate (panelPrefab) as RectTransform;
				panel.name = "MsgPanel";
				General.AddMoney (getMoney);
				panel.SetParent (Train.transform, false);

				panel.transform.localPosition = new Vector3 (-200, -0.5f);
				panel.FindChild ("Text").GetComponent<Text> ().text = "" + General.StringFormat(getMoney) + "Gold 得到了！\r\r";

				GameObject Friend2 = GameObject.Find ("Train/friend");
				// The negative x scale turns the friend around as it leaves. Talkstate 4 has no
				// case, so nothing happens until OnTalkFinishCompleteHandler sets 5.
				Friend2.transform.localScale = new Vector3 (-100, 100);
				iTween.MoveTo (Friend2, iTween.Hash ("x", 250, "time", 1.5f, "oncomplete", "OnTalkFinishCompleteHandler", "oncompletetarget", this.gameObject));
				
				GameObject.Find ("Train/TrainHero").GetComponent<Heros> ().State_Win (1);
				talkstate = 4;
				break;
			case 5:
				trainHero = GameObject.Find ("Train/TrainHero");
				Heros heroMove = trainHero.GetComponent<Heros> ();
				SpriteAnimation SPanimation = trainHero.GetComponent<SpriteAnimation> ();
				
				// Waits for the hero's SpriteAnimation to report isFinish, then brings the dummy
				// back, resets the countdown and returns to wait.
				if (SPanimation.isFinish) {
					Train = GameObject.Find ("Train");
					trainenemy = Train.transform.FindChild ("dummy");
					trainenemy.gameObject.SetActive (true);
					heroMove.State_Wait (1);
					talkWait = 300;
					trainstate = Train_State.wait;
					talkflg = false;
				}		
				break;
				
			}
			break;
		default:
			break;
		}									
	}
	
	/// <summary>
	/// Even steps put a balloon over the friend and odd steps put a mirrored one over the hero,
	/// showing a random emote from 0 to 8. After one second it clears talking so Update can start
	/// the next balloon.
	/// </summary>
	IEnumerator Talk (int i)
	{
		GameObject speaker;
		if (i % 2 == 0) {
			speaker = GameObject.Find ("Train/friend");
		} else {
			speaker = GameObject.Find ("Train/TrainHero");
		}
		GameObject emote = (GameObject)Resources.Load ("Prefab/emote");
		GameObject balloon = GameObject.Instantiate (emote) as GameObject;
		SpriteRenderer balloonRenderer = balloon.GetComponent<SpriteRenderer> ();
		string str = "sprite/game/emote/emote_" + Random.Range (0, 9);
		if (i % 2 == 0) {
			balloon.transform.localScale = new Vector3 (1, 1);
		} else {
			balloon.transform.localScale = new Vector3 (-1, 1);
		}
		Sprite emoteSprite = Resources.Load<Sprite> (str);
		
		balloonRenderer.sprite = emoteSprite;
		
		balloon.transform.SetParent (speaker.transform, false);
		balloon.transform.localPosition = new Vector3 (0, 0.4f);
		
		yield return new WaitForSeconds (1f);
		talking = false;
		Destroy (balloon.gameObject);
		
		
	}
	
	void OnCompleteHandler ()
	{
		TweenMove = 2;
	}
	void OnTalkFinishCompleteHandler ()
	{
		GameObject Friend2 = GameObject.Find ("Train/friend");
		talkstate = 5;
		Destroy (Friend2);
	}
	
	void OnTalkCompleteHandler ()
	{
		talkstate = 2;
	}

	void Training ()
	{
		
	}

	void GetExp ()
	{
		
	}

	/// <summary>
	/// True when the mouse or any current touch is over an EventSystem object; false when there is
	/// no EventSystem.
	/// </summary>
	public bool IsPointerOverGameObject ()
	{
		EventSystem eventSystem = EventSystem.current;
		
		if (eventSystem != null) {
			//PC
			if (eventSystem.IsPointerOverGameObject ()) {
				return true;
			}
			
			//Mobile
			foreach (Touch touch in Input.touches) {
				if (eventSystem.IsPointerOverGameObject (touch.fingerId)) {
					return true;
				}
			}
		}
		
		return false;
	}
}
