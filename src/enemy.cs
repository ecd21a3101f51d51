/*
 * Runs the battle enemy through a cycle held in dflg: 0 alive, 1 fading out after death, 2 ready
 * to drop in, 3 dropping. LoadEnemy sets stats, sprite, background and position for the current
 * floor from the General tables. Update calls EnemyDead when hp falls to zero and newEnemy once
 * the fade tween reports FinishFlg 1, then starts an iTween drop whose completion,
 * CompleteHandler, returns dflg to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;


public class enemy : MonoBehaviour {
    public BigInteger hp;
    public BigInteger hpMax;
    public BigInteger atk;
    public BigInteger def;
    public BigInteger chest;
    public BigInteger rank;
    public int rare;
    public int dflg;
    private TweenAlphaSprite tweenAlpha;
    private string nm;
    private float PixelToUnit = 89f;
    private float enemyY;
    private float enemyX;
    private float underY;

    private int chestflg;
    private int fieldid;
    private double _id = 0;

    private Image img;

    void Start () {
        LoadEnemy();
    }

    public void LoadEnemy () {
        // Floors are 1-based and the General tables 0-based; a floor below 1 is read as index 0.
        fieldid = General.NowDungeon - 1;
        if (fieldid < 0)
        {
            fieldid = 0;
        }
        rare = 0;
        hpMax = General.EnemyHP[fieldid];
        GameObject rareMark = null;
        try
        {
            rareMark = GameObject.Find("BattleCanvas/BattleScroll/content/0/Enemy/rare");
        }
        catch
        {
        }
        if ( rareMark != null)
        {
            Destroy(GameObject.Find("BattleCanvas/BattleScroll/content/0/Enemy/rare").gameObject);
        }
        GameObject.Find("BattleCanvas/BattleScroll/content/0/BOSS").GetComponent<Text>().text = string.Empty;
        // BOSS
        if (fieldid % 10 == 0 && fieldid > 0)
        {
            // Every tenth index after 0 (10, 20, ...) is a boss with five times the HP; index 0 is
            // left out even though 0 % 10 is 0.
            hpMax *= 5;
            GameObject.Find("BattleCanvas/BattleScroll/content/0/BOSS").GetComponent<Text>().text = "BOSS";
        }
        hp = hpMax;
        atk = General.EnemyAttack[fieldid];
        tweenAlpha = GetComponent<TweenAlphaSprite>();
        Image img = gameObject.GetComponent<Image>();
        img.sprite = General.EnemySprite[fieldid];
        img.SetNativeSize();
        SpriteRenderer sp = gameObject.GetComponent<SpriteRenderer>();
        sp.sprite = img.sprite;

        // Backgrounds change every ten floors: floor 57 loads sprite/field/6. From floor 290 the
        // number wraps back by 28, so floor 300 loads 3. Floor 560 and above use the catsle sprite
        // instead.
        int i = General.NowDungeon / 10;
        if ( i > 28 )
        {
            i -= 28;
        }
        i++;
        transform.parent.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprite/field/" + i);
        if ( General.NowDungeon >= 560 ) {
            transform.parent.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprite/field/catsle") ;
        }
        // Places the sprite by its size in pixels at 89 per unit: enemyY is -48 plus half the
        // height, and enemyX is 160 minus half the width. A sprite 2 units tall gives y = -48 + 89
        // = 41.
        enemyY = sp.bounds.size.y * PixelToUnit / 2f;
        enemyY = -48f + enemyY;
        enemyX = sp.bounds.size.x * PixelToUnit / 2f;
        enemyX = 160f - enemyX;
        gameObject.transform.localPosition = new Vector3(enemyX, enemyY);
    }

    void Update () {
        if (hp <= 0 && dflg == 0)
        {
            EnemyDead();
        }
        if (dflg == 1 && tweenAlpha.FinishFlg == 1) {
            newEnemy();
        }
        if (dflg == 2 ) {
            // Set to 3 at once so the drop starts a single time; the enemy falls from y 120, where
            // newEnemy put it.
            dflg = 3 ;
            gameObject.GetComponent<Image>().SetNativeSize();
            iTween.MoveTo(gameObject, iTween.Hash("y", enemyY, "time" , 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "CompleteHandler", "oncompletetarget", gameObject));            
        }
    }

    private void EnemyDead () {
        // 消え移行
        tweenAlpha.fromAlpha = 1f;
        tweenAlpha.toAlpha = 0f;
        tweenAlpha.duration = 1f ;
        tweenAlpha.Play();

        rare = 0;
        GameObject rareMark = null;
        try
        {
            rareMark = GameObject.Find("BattleCanvas/BattleScroll/content/0/Enemy/rare");
        }
        catch
        {
        }
        if (rareMark != null)
        {
            Destroy(rareMark.gameObject);
        }
        // チェスト
        int chestChance = 100 - General.EnemyRank[General.NowDungeon - 1];
        // Chest odds are out of 10000: rank 0 with TotalSch 0 gives 100 in 10000, or one percent,
        // and TotalSch adds to this directly.
        int roll = UnityEngine.Random.Range(0,  10000);
        if (chestChance + General.TotalSch > roll)
        {
            Object prefab = Resources.Load("Prefab/chest");
            Object obj = Instantiate(prefab);
        }

        // スフライト仮
        dflg = 1 ;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ( "se_down" ) ;
    }

    private void newEnemy ()
    {
        dflg = 2 ;                                                  // 降下フラグ
        hp = hpMax;
        rare = 0;
        int rareRoll = UnityEngine.Random.Range(0, 1000);
        // A roll from 0 to 999 at or below 1 + TotalSch / 100 makes a rare enemy with triple HP
        // and a Rare marker. With TotalSch 0, only rolls 0 and 1 qualify, 2 in 1000.
        BigInteger total = 1 + General.TotalSch / 100;

        if (rareRoll <= total)
        {
            rare = 1;
            hpMax = General.EnemyHP[fieldid] * 3;
            hp = hpMax;
            Object prefab = Resources.Load("Prefab/Rare");
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.name = "rare";
            obj.transform.SetParent(GameObject.Find("BattleCanvas/BattleScroll/content/0/Enemy").gameObject.transform, false);
        }
        else
        {
            rare = 0;
            hpMax = General.EnemyHP[fieldid];
            hp = hpMax;
        }
        // BOSS, as in LoadEnemy
        if (fieldid % 10 == 0 && fieldid > 0)
        {
            hpMax *= 5;
            hp = hpMax;
        }
        tweenAlpha.fromAlpha = 0f;
        tweenAlpha.toAlpha = 1f;
        tweenAlpha.duration = 0.3f;
        tweenAlpha.Play();
        gameObject.transform.localPosition = new Vector3(enemyX, 120f);

        Slider hpBar = GameObject.Find("BattleCanvas/BattleScroll/content/0/hp_bar_e").GetComponent<Slider>();
        // The slider takes floats, so the BigInteger values go through their text form.
        hpBar.maxValue = float.Parse("" + hpMax);
        hpBar.value = float.Parse("" + hp);

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ( "poyo" ) ;
    }

    private void CompleteHandler()
    {
        dflg = 0;
    }

    private BigInteger enemy_pow(BigInteger _x, BigInteger _n)
    {
        BigInteger ans = new BigInteger("" + _x);
        for (; 0 < _n; _n--)
        {
            ans *= _x;
        }
        return ans;
    }
}
