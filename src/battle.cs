/*
 * Runs an automatic turn-based fight between the hero party under MoveHero and the enemy in the
 * first battle row. Each frame, Update copies the enemy's stats into labels. While BattleFlg is
 * set and battleCounter has reached battleSpeed, it starts one action: the hero acts on even turns
 * and the enemy on odd turns. Every action spawns a child named "battleEffect". Update waits for
 * that effect's animation to finish, then destroys it and advances the turn, so only one action is
 * ever in flight. When the enemy dies, the party wins and is rewarded; when HitPoint reaches zero,
 * dead switches to 1 and a ten-second countdown ends with the party in its Die state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Numerics;

public class battle : MonoBehaviour {

    /// <summary>
    /// Gates the turn loop in Update. Code here only ever sets it false (on start, on a kill and on
    /// defeat), so a fight starts only when something sets it true from outside.
    /// </summary>
    public bool BattleFlg;
    /// <summary>
    /// Parity picks the actor: 0 is the hero, 1 the enemy, 2 the hero again. It is reset to 0 at
    /// the end of a fight so the next fight opens with a hero attack.
    /// </summary>
    public int turn;
    /// <summary>
    /// The battle row "content/0". Its children Enemy, enemyHP, enemyAtk, HeroDef and Text are all
    /// looked up by name from this object.
    /// </summary>
    GameObject g;
    private Text hp;
    private Text atk;
    private Text rank;
    private string nm;
    /// <summary>
    /// Seconds of accumulated frame time required between the end of one action and the start of
    /// the next.
    /// </summary>
    private float battleSpeed = 0.5f;
    /// <summary>
    /// Starts at 0.5, equal to battleSpeed, so the first action fires on the first frame BattleFlg
    /// is true. After a turn it is reset to 0, so later actions wait the full 0.5 s.
    /// </summary>
    public float battleCounter = 0.5f;
    /// <summary>
    /// True from the moment an action starts until Update sees its effect finish. It stops a second
    /// action from starting while battleCounter is still above battleSpeed.
    /// </summary>
    private bool atkflg;
    /// <summary>
    /// 0 means the fight is running; 1 means the defeat sequence driven by dead_status is in
    /// progress.
    /// </summary>
    public int dead;
    /// <summary>
    /// Defeat sub-state: 0 means setup, 1 means counting down, 2 means finishing. It stays at 2
    /// until the next defeat sets it back to 0.
    /// </summary>
    private int dead_status;
    public float dead_count;
    /// <summary>
    /// Static, so it is shared by every battle instance. It is reset to 0 whenever a special attack
    /// starts.
    /// </summary>
    public static int spfinish = 0;
    private int spagoflg;

    // Use this for initialization
    void Start()
    {
        dead = 0;
        g = GameObject.Find("BattleCanvas/BattleScroll/content/0");
        hp = g.gameObject.transform.FindChild("enemyHP").GetComponent<Text>();
        atk = g.gameObject.transform.FindChild("enemyAtk").GetComponent<Text>();
        g.transform.FindChild("Text").GetComponent<Text>().text = "场景 \r\r\r" + nm;
        turn = 0;
        BattleFlg = false;
        atkflg = false;
        // Removes any leftover battleEffect child, so Update cannot mistake a stale animation for
        // the current action. When no such child exists, FindChild returns null and GetComponent
        // throws; the empty catch absorbs that.
        try
        {
            RectTransform r = this.gameObject.transform.FindChild("battleEffect").GetComponent<RectTransform>();
            Destroy(r.gameObject);
        }
        catch
        {
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (dead == 0)
        {
            BigInteger e_hp = 0;
            BigInteger e_atk = 0;

            // Enemy HP and attack are BigInteger values read fresh every frame, so the labels
            // follow damage applied by the coroutines.
            e_hp = g.transform.FindChild("Enemy").GetComponent<enemy>().hp;
            e_atk = g.transform.FindChild("Enemy").GetComponent<enemy>().atk;

            hp.text = "HP:" + e_hp;
            atk.text = "ATK:" + e_atk;

            g.transform.FindChild("HeroDef").GetComponent<Text>().text = "HP:" + General.HitPoint;

            if (BattleFlg)
            {
                // Time accumulates only while the fight is active, so pausing BattleFlg also
                // pauses the gap between actions.
                battleCounter += Time.deltaTime;
                if (battleCounter >= battleSpeed)
                {
                    if (atkflg == false)
                    {
                        atkflg = true;
                        // Example: after three completed actions turn is 3, so the enemy acts
                        // next.
                        if (turn % 2 == 0)
                        {
                            HeroAttack();
                        }
                        else
                        {
                            EnemyAttack();
                        }
                    }
                }
            }

            // Ends the current turn once its effect's SpriteAnimation reports isFinish. On most
            // frames there is no battleEffect child; the lookup then throws and the catch skips
            // this step. During a special attack's cut-in no effect exists yet, so the turn is
            // held until the effect is spawned and finishes.
            try
            {
                RectTransform r = this.gameObject.transform.FindChild("battleEffect").GetComponent<RectTransform>();
                SpriteAnimation spa = r.GetComponent<SpriteAnimation>();
                if (spa.isFinish == true)
                {
                    atkflg = false;
                    turn++;
                    // Clearing these three together lets the next action start once another 0.5 s
                    // of frames has accumulated.
                    battleCounter = 0;
                    UnityEngine.Object.Destroy(r.gameObject);
                }
            }
            catch
            {
            }
        }
        else if (dead == 1)
        {
            // One-time setup on the first defeat frame: remove the enemy's attack effect and spawn
            // the DeadText prefab, named "counter" so that later frames can find it by name.
            if (dead_status == 0)
            {
                RectTransform r = this.gameObject.transform.FindChild("battleEffect").GetComponent<RectTransform>();
                if (r != null)
                {
                    Destroy(r.gameObject);
                }
                dead_count = 10;
                dead_status = 1;
                UnityEngine.Object obj = Resources.Load("Prefab/DeadText");
                GameObject prefab = Instantiate(obj) as GameObject;
                prefab.transform.SetParent(this.gameObject.transform, false);
                prefab.name = "counter";
            }
            if (dead_status == 1)
            {
                // Example: at 60 fps each frame subtracts about 0.0167. The "f1" format shows 9.98
                // as "10.0".
                dead_count -= Time.deltaTime;
                var counterText = this.gameObject.transform.FindChild("counter").GetComponent<Text>();
                counterText.text = "" + dead_count.ToString("f1");
                if (dead_count <= 0)
                {
                    // The status checks are separate ifs rather than else-ifs, so the finishing
                    // block below runs in this same frame.
                    dead_status = 2;
                }
            }
            if (dead_status == 2)
            {
                // Setting dead back to 0 returns Update to its normal branch. The hero bar is
                // refilled to TotalDef, which serves as the hero's maximum HP; the counter text is
                // removed; and MoveHero is put into its Die state.
                dead = 0;
                // General.TotalDef is converted to float through its text form, which works for
                // any numeric type including BigInteger.
                GameObject.Find("BattleCanvas/BattleScroll/content/0/hp_bar_h").GetComponent<Slider>().value = float.Parse("" + General.TotalDef);
                Text deadtext = this.gameObject.transform.FindChild("counter").GetComponent<Text>();
                Destroy(deadtext.gameObject);
                RectTransform moveHero = GameObject.Find("MoveHero").GetComponent<RectTransform>();
                moveHero.GetComponent<HeroMoving>().state = HeroMoving.Hero_State.Die;

            }
        }
    }

    /// <summary>
    /// Decides between a normal and a special attack. Each SPARate entry is tried in order against
    /// a fresh roll in 0..49, and the first entry whose rate exceeds its roll wins. Example: a rate
    /// of 5 succeeds on rolls 0..4, a 10% chance. A rate of 50 or more always succeeds and shadows
    /// every later entry. SPARate and SPAid are indexed together, so they must stay aligned.
    /// </summary>
    private void HeroAttack()
    {
        int spa = 0;
        int spachar = 0;
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        for (int i = 0; i < General.SPARate.Count; i++)
        {
            int roll = UnityEngine.Random.Range(0, 50);
            if (roll < General.SPARate[i])
            {
                spa = 1;
                spachar = General.SPAid[i];
                break;
            }
        }
        if (spa == 0)
        {
            // Coroutines are started by name, so the string must match the method name. The named
            // form passes spachar as the single argument to spatk.
            StartCoroutine("normalatk");
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_slash");
        }
        else
        {
            spagoflg = 1;
            spfinish = 0;
            General.SPAchar = spachar;
            StartCoroutine("spatk", spachar);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_slash");

        }
    }
    /// <summary>
    /// Spawns the normal attack effect that Update polls and puts every hero into Attack1. After
    /// half a second it applies damage, updates the enemy bar and, on a kill, ends the fight and
    /// pays out.
    /// </summary>
    IEnumerator normalatk()
    {
        UnityEngine.Object effect;
        GameObject prefab;
        effect = Resources.Load("Prefab/HeroAttack_Normal");
        prefab = Instantiate(effect) as GameObject;
        prefab.name = "battleEffect";
        // Position and scale are set before SetParent(..., false), so they are kept as local
        // values under this object. The negative x scale mirrors the effect horizontally.
        prefab.transform.localPosition = new Vector3(118, -3);
        prefab.transform.localScale = new Vector3(-60, 60);
        prefab.transform.SetParent(this.gameObject.transform, false);
        RectTransform moveHero = GameObject.Find("MoveHero").GetComponent<RectTransform>();
        // Every child of MoveHero is expected to carry a Heros component.
        foreach (Transform child in moveHero)
        {
            Heros heros = child.GetComponent<Heros>();
            heros.herostate = Heros.Hero_State.Attack1;
            heros.State_Attack1(0);
        }
        yield return new WaitForSeconds(.5f);
        // Integer damage, multiplied before dividing. Example: TotalAtk 250 and TapPower 20 give
        // 250 * 120 / 100 = 300.
        BigInteger atk = General.TotalAtk * (General.TapPower + 100) / 100;
        g.transform.FindChild("Enemy").GetComponent<enemy>().hp -= atk;
        Slider _slider = GameObject.Find("BattleCanvas/BattleScroll/content/0/hp_bar_e").GetComponent<Slider>();
        _slider.maxValue = float.Parse("" + g.transform.FindChild("Enemy").GetComponent<enemy>().hpMax);
        _slider.value = float.Parse("" + g.transform.FindChild("Enemy").GetComponent<enemy>().hp);
        // Kill: clearing these flags stops Update from starting new actions. With battleCounter at
        // 0, the next fight's first action waits 0.5 s.
        if (g.transform.FindChild("Enemy").GetComponent<enemy>().hp <= 0)
        {
            atkflg = false;
            BattleFlg = false;
            turn = 0;
            battleCounter = 0;

            // Dungeons are numbered from 1, hence the -1 for the zero-based arrays, while the
            // database row id uses NowDungeon directly.
            General.EnemyDown[General.NowDungeon - 1]++;
            string sql;
            sql = "update enemyMasterN set DOWN=DOWN+1 where id=" + General.NowDungeon;
            SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
            sqlDB.ExecuteQuery(sql);
            // Rewards use the kill count after the increment above. Example: pay 1000 and 5 kills
            // give gold 1000 + 5 = 1005 and exp 100 + 5 + 100 = 205.
            BigInteger getGold = new System.Numerics.BigInteger("" + (General.EnemyPay[General.NowDungeon - 1] + General.EnemyDown[General.NowDungeon - 1]));
            BigInteger getExp = new System.Numerics.BigInteger("" + (General.EnemyPay[General.NowDungeon - 1] / 10 + General.EnemyDown[General.NowDungeon - 1] + General.EnemyPay[General.NowDungeon - 1] / 10));
            // Each Dimengeion level adds 5%, truncated by BigInteger division. Example: level 4
            // gives ratio 120, so gold 1005 becomes 1206.
            if (General.Dimengeion > 0)
            {
                int ratio = 100 + General.Dimengeion * 5;
                getGold = getGold *ratio/100;
                getExp = getExp *ratio /100;
            }
            // A rare enemy (rare == 1) triples both rewards, and the popup shows the multiplied
            // amounts.
            if (g.transform.FindChild("Enemy").GetComponent<enemy>().rare == 1)
            {
                General.AddMoney(getGold * 3);
                General.AddExp(getExp * 3);
                UnityEngine.Object obj = Resources.Load("Prefab/getText");
                GameObject txt = Instantiate(obj) as GameObject;
                txt.GetComponent<Text>().text = "+" + General.StringFormat(getGold * 3) + " Gold\n+" + General.StringFormat(getExp * 3) + " Exp";
                txt.transform.SetParent(GameObject.Find("BattleCanvas/BattleScroll/content/0").transform, false);
            }
            else
            {
                General.AddMoney(getGold);
                General.AddExp(getExp);
                UnityEngine.Object obj = Resources.Load("Prefab/getText");
                GameObject txt = Instantiate(obj) as GameObject;
                txt.GetComponent<Text>().text = "+" + General.StringFormat(getGold) + " Gold\n+" + General.StringFormat(getExp) + " Exp";
                txt.transform.SetParent(GameObject.Find("BattleCanvas/BattleScroll/content/0").transform, false);

            }

            moveHero.GetComponent<HeroMoving>().state = HeroMoving.Hero_State.Win;
            foreach (Transform child in moveHero)
            {
                Heros heros = child.GetComponent<Heros>();
                heros.herostate = Heros.Hero_State.Win;
                heros.State_Win(0);
            }

            // Triggers the one-time event scene only when the event stage is 2.
            if (General._EventScene == 2)
            {
                EventScene();
            }
        }
    }
    /// <summary>
    /// Runs the one-time event at stage 2. It parks MoveHero in Wait, moves both dungeon-change
    /// controls to world x 300 and spawns the Event and MsgWindow prefabs. It then stores stage 3
    /// under the PlayerPrefs key "Event" and saves it, so the event does not repeat.
    /// </summary>
    private void EventScene()
    {
        if (General._EventScene == 2)
        {
            GameObject.Find("BattleCanvas/MoveHero").GetComponent<HeroMoving>().state = HeroMoving.Hero_State.Wait;
            GameObject.Find("BattleCanvas/DungeonChangeUP").gameObject.transform.position = new Vector3(300f, 0f, 0f);
            GameObject.Find("BattleCanvas/DungeonChangeDOWN").gameObject.transform.position = new Vector3(300f, 0f, 0f);
            UnityEngine.Object obj = Resources.Load("Prefab/Event");
            GameObject prefab = Instantiate(obj) as GameObject;
            prefab.name = "Event";
            prefab.transform.SetParent(GameObject.Find("BattleCanvas/BattleScroll/content").gameObject.transform, false);
            UnityEngine.Object obj2 = Resources.Load("Prefab/MsgWindow");
            GameObject prefab2 = Instantiate(obj2) as GameObject;
            prefab2.name = "MsgWindow";
            prefab2.transform.SetParent(GameObject.Find("Canvas").gameObject.transform, false);
            General._EventScene = 3;
            PlayerPrefs.SetInt("Event", General._EventScene);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Special attack. The CutIn prefab plays for 2.5 s unless Spattack_Skip is nonzero, in which
    /// case the wait is 0.5 s. No battleEffect exists during that wait, so Update keeps the turn
    /// open. Damage is five times the normal hit.
    /// </summary>
    IEnumerator spatk(int spachar)
    {
        General.SPAchar = spachar;
        if (General.Spattack_Skip == 0)
        {
            GameObject cutin = (GameObject)Resources.Load("Prefab/CutIn");
            GameObject prefab = UnityEngine.Object.Instantiate(cutin) as GameObject;
            prefab.name = "CutIn";
            yield return new WaitForSeconds(2.5f);
        }
        else
        {
            yield return new WaitForSeconds(.5f);
        }
        Debug.Log("SpAttack!");
        RectTransform moveHero = GameObject.Find("MoveHero").GetComponent<RectTransform>();
        UnityEngine.Object effect;
        GameObject prefab2;
        effect = Resources.Load("Prefab/HeroAttack_SP");
        prefab2 = Instantiate(effect) as GameObject;
        prefab2.name = "battleEffect";
        prefab2.transform.localPosition = new Vector3(118, -3);
        prefab2.transform.localScale = new Vector3(-60, 60);
        prefab2.transform.SetParent(this.gameObject.transform, false);
        foreach (Transform child in moveHero)
        {
            Heros heros = child.GetComponent<Heros>();
            heros.herostate = Heros.Hero_State.Attack1;
            heros.State_Attack1(0);
        }
        yield return new WaitForSeconds(.5f);
        BigInteger atk = General.TotalAtk * (General.TapPower + 100) / 100;
        // Example: a normal hit of 300 becomes 1500 here.
        g.transform.FindChild("Enemy").GetComponent<enemy>().hp -= atk * 5;
        Slider _slider = GameObject.Find("BattleCanvas/BattleScroll/content/0/hp_bar_e").GetComponent<Slider>();
        _slider.maxValue = float.Parse("" + g.transform.FindChild("Enemy").GetComponent<enemy>().hpMax);
        _slider.value = float.Parse("" + g.transform.FindChild("Enemy").GetComponent<enemy>().hp);
        if (g.transform.FindChild("Enemy").GetComponent<enemy>().hp <= 0)
        {
            atkflg = false;
            BattleFlg = false;
            turn = 0;
            battleCounter = 0;

            General.EnemyDown[General.NowDungeon - 1]++;
            string sql;
            sql = "update enemyMasterN set DOWN=DOWN+1 where id=" + General.NowDungeon;
            SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
            sqlDB.ExecuteQuery(sql);
            BigInteger getGold = new System.Numerics.BigInteger("" + (General.EnemyPay[General.NowDungeon - 1] + General.EnemyDown[General.NowDungeon - 1]));
            BigInteger getExp = new System.Numerics.BigInteger("" + (General.EnemyPay[General.NowDungeon - 1] / 10 + General.EnemyDown[General.NowDungeon - 1] + General.EnemyPay[General.NowDungeon - 1] / 10));
            if (General.Dimengeion > 0)
            {
                int ratio = 100 + General.Dimengeion * 5;
                getGold = getGold *ratio/100;
                getExp = getExp *ratio /100;
            }
            // Reward multipliers: rare with cut-in ×6, rare skipped ×4, normal with cut-in ×3,
            // normal skipped ×2. Example: gold 1005 from a normal enemy with the cut-in shown
            // yields 3015.
            if (g.transform.FindChild("Enemy").GetComponent<enemy>().rare == 1)
            {
                if (General.Spattack_Skip == 0)
                {
                    General.AddMoney(getGold * 6);
                    General.AddExp(getExp * 6);
                    UnityEngine.Object obj = Resources.Load("Prefab/getText");
                    GameObject txt = Instantiate(obj) as GameObject;
                    txt.GetComponent<Text>().text = "+" + General.StringFormat(getGold * 6) + " Gold\n+" + General.StringFormat(getExp * 6) + " Exp";
                    txt.transform.SetParent(GameObject.Find("BattleCanvas/BattleScroll/content/0").transform, false);
                }
                else
                {
                    General.AddMoney(getGold * 4);
                    General.AddExp(getExp * 4);
                    UnityEngine.Object obj = Resources.Load("Prefab/getText");
                    GameObject txt = Instantiate(obj) as GameObject;
                    txt.GetComponent<Text>().text = "+" + General.StringFormat(getGold * 4) + " Gold\n+" + General.StringFormat(getExp * 4) + " Exp";
                    txt.transform.SetParent(GameObject.Find("BattleCanvas/BattleScroll/content/0").transform, false);

                }
            }
            else
            {
                if (General.Spattack_Skip == 0)
                {
                    General.AddMoney(getGold * 3);
                    General.AddExp(getExp * 3);
                    UnityEngine.Object obj = Resources.Load("Prefab/getText");
                    GameObject txt = Instantiate(obj) as GameObject;
                    txt.GetComponent<Text>().text = "+" + General.StringFormat(getGold * 3) + " Gold\n+" + General.StringFormat(getExp * 3) + " Exp";
                    txt.transform.SetParent(GameObject.Find("BattleCanvas/BattleScroll/content/0").transform, false);
                }
                else
                {
                    General.AddMoney(getGold * 2);
                    General.AddExp(getExp * 2);
                    UnityEngine.Object obj = Resources.Load("Prefab/getText");
                    GameObject txt = Instantiate(obj) as GameObject;
                    txt.GetComponent<Text>().text = "+" + General.StringFormat(getGold * 2) + " Gold\n+" + General.StringFormat(getExp * 2) + " Exp";
                    txt.transform.SetParent(GameObject.Find("BattleCanvas/BattleScroll/content/0").transform, false);
                }
            }

            moveHero.GetComponent<HeroMoving>().state = HeroMoving.Hero_State.Win;
            foreach (Transform child in moveHero)
            {
                Heros heros = child.GetComponent<Heros>();
                heros.herostate = Heros.Hero_State.Win;
                heros.State_Win(0);
                
            }

            if (General._EventScene == 2)
            {
                EventScene();
            }
        }

    }
    /// <summary>
    /// Unlike the hero's attack, damage lands immediately rather than after a delay. The effect
    /// uses a positive scale, so it is not mirrored. The hero bar's maximum is TotalDef. Example:
    /// HitPoint 40 hit by atk 55 drops to -15, which triggers defeat.
    /// </summary>
    private void EnemyAttack()
    {
        UnityEngine.Object effect;
        GameObject prefab;
        effect = Resources.Load("Prefab/EnemyAttack");
        prefab = Instantiate(effect) as GameObject;
        prefab.name = "battleEffect";
        prefab.transform.localPosition = new Vector3(99, -24);
        prefab.transform.localScale = new Vector3(60, 60);
        prefab.transform.SetParent(this.gameObject.transform, false);
        RectTransform moveHero = GameObject.Find("MoveHero").GetComponent<RectTransform>();
        General.HitPoint -=  g.transform.FindChild("Enemy").GetComponent<enemy>().atk;
        Slider _slider = GameObject.Find("BattleCanvas/BattleScroll/content/0/hp_bar_h").GetComponent<Slider>();
        _slider.maxValue = float.Parse("" + General.TotalDef);
        _slider.value = float.Parse("" + General.HitPoint);
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_damage");
        // Defeat: dead = 1 with dead_status 0 makes the next Update run the defeat setup, which
        // also destroys the effect spawned above, since the normal branch no longer polls it.
        if (General.HitPoint <= 0)
        {
            atkflg = false;
            dead = 1;
            dead_status = 0;
            BattleFlg = false;
            turn = 0;
            dead_count = 10;
            battleCounter = 0;
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_down");
            foreach (Transform child in moveHero)
            {
                Heros heros = child.GetComponent<Heros>();
                heros.herostate = Heros.Hero_State.Die;
                heros.State_Dead(0);
            }
        }
        else
        {
            // The party survives the hit, so every hero plays its Damage state.
            foreach (Transform child in moveHero)
            {
                Heros heros = child.GetComponent<Heros>();
                heros.herostate = Heros.Hero_State.Damage;
                heros.State_Damage(0);
            }

        }
    }

}
