/*
 * Animates a hero image from General.heros; the parent object's name minus one picks the hero row.
 * Every 0.3 seconds, Update starts a coroutine that shows the next frame. While LvUp is 0 it
 * cycles the move frames. Once LvUp is set, it plays the win frames and then resets LvUp, sw and
 * ct to return to the move cycle. ct is the frame counter for both sequences.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LvUpCharAnimation : MonoBehaviour
{
    int ct;
    float AnimTimer;
    public int LvUp;
    //取得したデータベースのデータをint型にして格納する
    public int _id;
    int sw = 0;
    /// <summary>
    /// Sprite columns of General.heros for the walk cycle: ct 0 to 3 shows 9, 10, 11, 10.
    /// </summary>
    int[] move = new int[] { 9, 10, 11, 10 };
    /// <summary>
    /// Win pose frames; 26 repeats so the final pose holds for six ticks, about 1.8 seconds.
    /// </summary>
    int[] win = new int[] { 24, 25, 26, 26, 26, 26, 26, 26 };

    #region Void

    // Use this for initialization
    private void Start()
    {
        // Loads the hero sprites if the table has not been filled yet.
        if (General.heros[0, 0] == null)
        {
            General.HeroLoad();
        }

        Image img = this.gameObject.GetComponent<Image>();
        string nm = this.gameObject.transform.parent.name;

        //数を合わせる
        int id = int.Parse(nm) - 1;

        //戦士のモーションで固定
        img.sprite = General.heros[id, 9];
    }

    // Update is called once per frame
    private void Update()
    {
        AnimTimer += Time.deltaTime;

        // A nonzero LvUp latches sw to 1, and sw stays 1 until HeroLvUp passes the last win frame.
        if (LvUp == 0)
        {
        }
        else
        {
            sw = 1;
        }

        if (AnimTimer >= 0.3f)
        {
            AnimTimer = 0f;

            //ダンジョン探索中などは走るアニメーション
            //補正がかかったらアニメを変える（実行中に切り替わる事はない）
            if (sw == 0)
            {
                // Each coroutine sets its sprite before its first yield, so the frame changes at
                // once; the wait only delays the coroutine's own end.
                StartCoroutine("HeroAnim");
            }
            else
            {
                StartCoroutine("HeroLvUp");
            }
        }
    }

    #endregion Void
    #region Coroutine

    private IEnumerator HeroAnim()
    {
        string nm = this.gameObject.transform.parent.name;

        int id = int.Parse(nm) - 1;

        Image img = this.gameObject.GetComponent<Image>();

        img.sprite = General.heros[id, move[ct]];

        ct++;

        if (ct >= 4)
        {
            ct = 0;
        }

        yield return new WaitForSeconds(2f);
    }

    private IEnumerator HeroLvUp()
    {
        string nm = this.gameObject.transform.parent.name;

        int id = int.Parse(nm) - 1;

        Image img = this.gameObject.GetComponent<Image>();

        img.sprite = General.heros[id, win[ct]];

        ct++;

        // Wraps after the eighth frame and clears both flags so the next tick returns to the move
        // cycle.
        if (ct >= win.Length)
        {
            ct = 0;
            LvUp = 0;
            sw = 0;
            //勝利ポーズをとったら攻撃アニメーションに
            //戻して完了
        }

        yield return new WaitForSeconds(2f);
    }

    #endregion Coroutine
}
