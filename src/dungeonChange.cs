/*
 * Moves the battle view between dungeon floors, held in General.NowDungeon, in response to a
 * horizontal drag, the slider or direct calls. Each entry point first checks that the battle
 * component on content/0 is alive (dead == 0) and not mid-fight (BattleFlg false). DungeonChange
 * then rebuilds the scene for the new floor: it removes any Lock panel, resets the battle turn and
 * reloads the enemy. For an open floor the hero walks in from off screen; for a floor whose
 * EnemyOpen entry is not 1, a Lock panel shows the floor's gold price and the hero waits.
 */
using UnityEngine;
using UnityEngine.UI ;

public class dungeonChange : MonoBehaviour {
    /// <summary>
    /// Set to 1 once a drag has changed the floor, so one drag moves at most one floor; it is
    /// cleared on mouse up.
    /// </summary>
    private int Move ;                  // Mouse移動フラグ

	private static Vector3 startPos;	// タップ開始時の座標
	private static Vector3 direction;	// ドラッグ方向
	private static Vector3 endPos;		// タップ終了時の座標
	public static bool change ;			// 変更フラグ

    private RectTransform heros;        // 主人公
    private int PageMax = 5;            // スクロールページ数最大
    private float _speed = 0.3f ;       // 速さ
    private bool touch;                 // タッチ中かどうか
    private int oldDungeon;             // 以前のダンジョン
	
	void Start () {
        change = false;
        touch = false ;

    }

    void Update () {
	}

	void OnMouseDown() {
		startPos = Input.mousePosition;
	}

	void OnMouseDrag() {
		// A drag counts once it passes 50 pixels from where the press began: rightward calls
		// DungeonUP, which lowers the floor number, and leftward calls DungeonDOWN, which raises
		// it.
		direction = Input.mousePosition - startPos;
        if (direction.x > 50 && Move == 0)
        {
            Move = 1;
            DungeonUP();
        }
        if (direction.x < -50 && Move == 0)
        {
            Move = 1;
            DungeonDOWN();
        }
    }

	void OnMouseUp() {
        touch = false;
        Move = 0;
    }

    public void Slider_Change () {
        battle b = GameObject.Find("BattleCanvas/BattleScroll/content/0").GetComponent<battle>() ;
        if ( b.dead == 0 && b.BattleFlg == false ) {
            // The slider value is truncated to an int and used as the 1-based floor number; when a
            // change is refused, the slider is set back to the current floor.
            int value = (int)GameObject.Find( "Canvas/Slider_dungeon" ).GetComponent<Slider>().value ;
            General.NowDungeon = value ;
            DungeonChange () ;
        } else {
            GameObject.Find ( "Canvas/Slider_dungeon" ).GetComponent<Slider>().value = General.NowDungeon ;
        }
    }

    public void DungeonUP () {
        battle b = GameObject.Find("BattleCanvas/BattleScroll/content/0").GetComponent<battle>() ;
        if ( b.dead == 0 && b.BattleFlg == false ) {
            oldDungeon = General.NowDungeon - 1;
            General.NowDungeon--;
            // Clamped at floor 1, so a drag at floor 1 still rebuilds the same floor.
            if (General.NowDungeon < 1)
            {
                General.NowDungeon = 1;
            }
            DungeonChange ();
        }
    }

    public void DungeonDOWN () {
        battle b = GameObject.Find("BattleCanvas/BattleScroll/content/0").GetComponent<battle>() ;
        if ( b.dead == 0 && b.BattleFlg == false ) {
            oldDungeon = General.NowDungeon - 1;
            General.NowDungeon++;
            if (General.NowDungeon > General.DungeonMax)
            {
                General.NowDungeon = General.DungeonMax;
            }
            DungeonChange ();
        }
    }

    public void DungeonChange () {
        GameObject oldLock = GameObject.Find("BattleCanvas/BattleScroll/Lock");
        if (oldLock != null)
        {
            Destroy(oldLock.gameObject);
        }
        GameObject.Find("BattleCanvas/DungeonChangeUP").gameObject.transform.localPosition = new Vector3(152, 172.6f);
        battle b = GameObject.Find("BattleCanvas/BattleScroll/content/0").GetComponent<RectTransform >().GetComponent<battle>();
        string str = string.Empty;
        if (General.Dimengeion > 0)
        {
            str = " 次元." + General.Dimengeion;
        }
        GameObject.Find("BattleCanvas/BattleScroll/content/0/Text").GetComponent<Text>().text = "场景 \r\r\r" + General.NowDungeon + str;
        b.BattleFlg = false;
        b.turn = 0;
        GameObject.Find("BattleCanvas/BattleScroll/content/0/Enemy").GetComponent<RectTransform>().GetComponent<enemy>().LoadEnemy();

        // 仮歩み
        heros = GameObject.Find("MoveHero").GetComponent<RectTransform>();
        float y = heros.transform.localPosition.y;
        heros.transform.localPosition = new Vector3(-300, y);
        HeroMoving move = heros.GetComponent<HeroMoving>();
        // EnemyOpen is 0-based, hence NowDungeon - 1; floor 3 reads EnemyOpen[2].
        if (General.EnemyOpen[General.NowDungeon - 1] == 1)
        {
            move.state = HeroMoving.Hero_State.MoveFromout;
        }
        else
        {
            Object prefab = Resources.Load("Prefab/Lock");
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.gameObject.transform.FindChild("TextFloor").GetComponent<Text>().text = "场景 \r\r\r" + General.NowDungeon;
            // TextGold gets the formatted price for display, while the child named Gold keeps the
            // raw number.
            obj.gameObject.transform.FindChild("TextGold").GetComponent<Text>().text = "" + General.StringFormat(General.EnemyPrice[General.NowDungeon -1]) + " Gold";
            obj.gameObject.transform.FindChild("Gold").GetComponent<Text>().text = "" + General.EnemyPrice[General.NowDungeon - 1];
            obj.name = "Lock";
            GameObject battleScroll = GameObject.Find("BattleCanvas/BattleScroll");
            obj.transform.SetParent(battleScroll.transform, false);
            GameObject.Find("BattleCanvas/DungeonChangeUP").gameObject.transform.position = new Vector3(300, 0);
            move.state = HeroMoving.Hero_State.Wait;
        }

    }

    private void OnCompleteHandler()
    {
    }
}
