/*
 * Runs a tap-through story dialogue. General._EventScene, from 1 to 4, picks a row of msg, and ct
 * steps along that row, one line per tap on MsgWindow, until it reaches "end". Start fills the
 * text, swaps the portrait for some scenes, repositions the hero group and sets Event_Run.
 * DestroyMessage removes the dialogue objects and resumes movement, then acts by scene: scene 1
 * loads main, scene 4 moves to the next dimension (SkillLvUp.Dimengeon) and loads Loading, and
 * scene 3 spawns a new Event and MsgWindow and moves on to scene 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class Event : MonoBehaviour {

	/// <summary>
	/// Column index within the current row. Start resets it and each tap advances it.
	/// </summary>
	int ct = 0;

	// Use this for initialization
	string[,] msg = new string[4,10];
	/// <summary>
	/// Row index is _EventScene minus 1. Each row ends with "end" before its tenth column.
	/// </summary>
	void Start () {
		msg[0,0] = "勇者啊、你终于来了！";
		msg[0,1] = "叫你来不是为了别的。\r\r\r\r\r\r\r";
		msg[0,2] = "想要把在世界的尽头、传说中的『■■■■■■■■』收于我手！\r\r\r\r\r\r\r\r\r\r";
		msg[0,3] = "『■■■■■■■■』到底、是什么东西现在还不知道！\r\r\r\r\r\r\r\r";
		msg[0,4] = "但是、如果是你的话一定可以把『■■■■■■■■』找出来我相信你！\r\r\r\r\r";
		msg[0,5] = "那么、去吧勇者！\r\r\r";
		msg[0,6] = "■■■■■■■■得到、安全地回来！\r\r\r\r\r\r\r";
		msg[0,7] = "end";

		msg[1,0] = "什么？\n"+
				   "这种地方居然有人会来可真是少见啊？\r\r\r\r\r\r";
		msg[1,1] = "诶？\u3000■■■■■■■■？\u3000那个我确实是有……\r\r\r\r\r\r\r\r\r\r";
		msg[1,2] = "咦、要做出来很麻烦啊、所以不能简简单单就交给你……\r\r\r\r\r\r\r\r\r\r\r";
		msg[1,3] = "……";
		msg[1,4] = "那、这么办吧！\r\r\r\r\r";
		msg[1,5] = "现在正好有空、如果你赢了我、■■■■■■■■就给你好了。\r\r\r\r";
		msg[1,6] = "来吧、开打！";
		msg[1,7] = "end";

		msg[2,0] = "你挺强的嘛。我好久都输过了！\r\r\r\r\r\r\r\r\r\r\r\r";
		msg[2,1] = "那么、就照约定的、■■■■■■■■给你……";
		msg[2,2] = "……";
		msg[2,3] = "抱歉。最近把最后一个跟蛋交换了。\r\r\r\r\r\r\r\r\r\r\r\r\r\r";
		msg[2,4] = "对不起嘛。别生气哦。真的就是这样啊！\r\r\r\r\r\r\r\r";
		msg[2,5] = "作为代替、『▲▲▲▲▲▲▲▲▲』给你吧！\r\r";
		msg[2,6] = "这个也很珍贵的哦！\u3000那、就这样！\r\r\r\r\r\r\r\r";
		msg[2,7] = "end";

		// Scene 4 starts on this empty entry, so its window is blank until the first tap.
		msg[3,0] = string.Empty;
		msg[3,1] = "哦哦、终于回来了！\u3000那么就快点把『■■■■■■■■』给我看看！\r";
		msg[3,2] = "……你说什么？\u3000■■■■■■■■是用蛋交换掉了？\r\r\r\r\r\r";
		msg[3,3] = "作为代替可以把『▲▲▲▲▲▲▲▲▲』收下吗？\r\r";
		msg[3,4] = "嗯……\r";
		msg[3,5] = "那我就收下了。做得好。值得褒奖。\r\r\r\r\r\r\r\r\r\r\r";
		msg[3,6] = "但是、■■■■■■■■找到了也不意味着就此结束。\r\r\r\r\r\r\r\r\r\r\r\r\r";
		msg[3,7] = "勇者们啊、继续旅行吧、无论如何也要把■■■■■■■■得到啊！\r\r\r\r\r\r\r\r\r\r";
		msg[3,8] = "明白吗！ 找不到的话就不要回来了！\r\r\r\r";
		msg[3,9] = "end";
		
		ct=0;

		ShowMessage();

		Debug.Log("scene" + General._EventScene);

		//Enemy画像を変える
		if(General._EventScene == 2){
			// Scenes 2 and 3 load the same sprite, and scene 4 loads the king. Scene 1 keeps
			// whatever the prefab already shows.
			this.gameObject.transform.FindChild("Enemy").GetComponent<Image>().sprite = Resources.Load<Sprite>("sprite/enemy/mon_290r");
			this.gameObject.transform.FindChild("Enemy").GetComponent<Image>().SetNativeSize();
		}
		if(General._EventScene == 3){
			this.gameObject.transform.FindChild("Enemy").GetComponent<Image>().sprite = Resources.Load<Sprite>("sprite/enemy/mon_290r");
			this.gameObject.transform.FindChild("Enemy").GetComponent<Image>().SetNativeSize();
		}
		if(General._EventScene == 4){
			this.gameObject.transform.FindChild("Enemy").GetComponent<Image>().sprite = Resources.Load<Sprite>("sprite/char/king");
			this.gameObject.transform.FindChild("Enemy").GetComponent<Image>().SetNativeSize();
		}

		// Event開始
		RectTransform moveParent = GameObject.Find("BattleCanvas/MoveHero").GetComponent<RectTransform>();
		float yPos = moveParent.transform.localPosition.y;
		// The group is placed at x -300 with y unchanged and set to MoveFromout.
		moveParent.transform.localPosition = new Vector3(-300f,yPos);

		HeroMoving hm = moveParent.GetComponent<HeroMoving>();
		hm.state = HeroMoving.Hero_State.MoveFromout;

		foreach (Transform v in moveParent)
		{
			// Every child of MoveHero needs a Heros component, or this throws.
			Heros h = v.GetComponent<Heros>();
			h.herostate = Heros.Hero_State.Wait;
			h.State_Wait(0);
		}
		// Set here and cleared again only in DestroyMessage.
		General.Event_Run = true;
	}
	
	// Update is called once per frame
	void Update () {

		//タップしたオブジェクトを探して、送る
		if(Input.GetMouseButtonDown(0)){
			// Converts the tap through the main camera. Only a 2D collider named exactly MsgWindow
			// advances the dialogue.
			Vector3 tapPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			Collider2D tapCollider = Physics2D.OverlapPoint((Vector2)tapPos);
			if (tapCollider != null) {
				
				GameObject hitObj = tapCollider.transform.gameObject; //hitObjがクリックしたオブジェクト
				if(hitObj.name == "MsgWindow"){
					ct++;
					// ct is incremented before the check, so the line after the shown one is
					// tested. Hitting "end" ends the dialogue instead of displaying it.
					if(msg[General._EventScene -1,ct] == "end"){
						DestroyMessage();
					}else{
						ShowMessage();
					}
				}
			}
		}
	}

	void ShowMessage(){
		// Uses the same row and column as the check in Update, so the text shown always matches
		// ct.
		Debug.Log(string.Empty + msg[General._EventScene -1,ct]);
		GameObject.Find("Canvas/MsgWindow/Text").GetComponent<Text>().text = msg[General._EventScene -1,ct];
	}

	void DestroyMessage(){
		// Both Find paths must exist, or Find returns null and the call throws.
		Destroy(GameObject.Find("BattleCanvas/BattleScroll/content/Event").gameObject);
		Destroy(GameObject.Find("Canvas/MsgWindow").gameObject);

		RectTransform moveParent = GameObject.Find("BattleCanvas/MoveHero").GetComponent<RectTransform>();
		float yPos = moveParent.transform.localPosition.y;

		HeroMoving hm = moveParent.GetComponent<HeroMoving>();
		// The state is first set to Move and later overwritten with MoveFromout after the position
		// is reset.
		hm.state = HeroMoving.Hero_State.Move;

		moveParent.transform.localPosition = new Vector3(-300f,yPos);
		
		General.Event_Run = false;

		// Only scenes 1 and 4 load another scene. Scene 4 saves the incremented Dimengeion, with
		// its achievements, before loading Loading.
		if(General._EventScene == 1){
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("main",0.1f);
		}
		if(General._EventScene == 4){
			SkillLvUp.Dimengeon();
		}
		//MaxSceneへ移動
		GameObject.Find("BattleCanvas/MoveHero").GetComponent<HeroMoving>().state = HeroMoving.Hero_State.MoveFromout;
		
		// The dungeon change markers are reset to their local positions. Scene 3 then overrides
		// them with world positions.
		Transform _up = GameObject.Find("BattleCanvas/DungeonChangeUP").gameObject.transform;
		Transform _down = GameObject.Find("BattleCanvas/DungeonChangeDOWN").gameObject.transform;
		
		_up.localPosition = new Vector3(152.0f, 172.6f);
		_down.localPosition = new Vector3(-152.0f, 172.6f);
		
		//Dungeon8にイベント入れる
		if(General._EventScene == 3){
			//移動しないようにする
			GameObject.Find("BattleCanvas/MoveHero").GetComponent<HeroMoving>().state = HeroMoving.Hero_State.Wait;
			
			// World position 300,0 is used here, unlike the local positions set above.
			_up.position = new Vector3(300f, 0f);
			_down.position = new Vector3(300f, 0f);
			
			//Event呼び出し
			GameObject resource = Resources.Load ("Prefab/Event") as GameObject;
			
			// ゲームオブジェクト生成
			GameObject ev = Instantiate(resource) as GameObject;
			
			// 名前を ←  にする
			ev.name = "Event";
			
			// 階層を設定（ここでは Canvas の配下に作る）
			ev.transform.SetParent (GameObject.Find("BattleCanvas/BattleScroll/content").gameObject.transform, false);

			// The new window is renamed MsgWindow so that Update's name check and the
			// Canvas/MsgWindow path both match it.
			GameObject resource2 = Resources.Load("Prefab/MsgWindow")as GameObject;
			

			GameObject msg = Instantiate(resource2) as GameObject;

			msg.name = "MsgWindow";

			msg.transform.SetParent (GameObject.Find("Canvas").gameObject.transform, false);
			
			// Any Start on the new prefabs runs after this method, so it reads scene 4. The value
			// is also saved under Event.
			General._EventScene = 4;
			PlayerPrefs.SetInt("Event",General._EventScene);
			PlayerPrefs.Save();
		}
		
	}
}
