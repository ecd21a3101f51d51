/*
 * Animates a hero image in a list. The parent object's name indexes ScrollController.HeroIds, and
 * that id minus one picks the General.heros row; a negative result leaves the image untouched.
 * Every 0.3 seconds, Update advances ct through _move, which normally holds the move frames.
 * Setting LvUp copies the win frames into _move. When ct then passes the end with sw set, _move is
 * refilled with the move frames and LvUp is cleared, so the win pose plays once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LvUpSkillAnimation : MonoBehaviour
{
    int ct;
    float AnimTimer;
    public int LvUp;
    //取得したデータベースのデータをint型にして格納する
    public int _id;
    int sw = 0;
    Image img;
    int[] move = new int[] { 9, 10, 11, 10 };
    int[] win = new int[] { 24, 25, 26, 26, 26 };
    /// <summary>
    /// The active frame list; Update swaps its contents, so bounds are checked against _move.Count.
    /// </summary>
    List<int> _move = new List<int>();

    #region Void

    // Use this for initialization
    private void Start()
    {
        if (General.heros[0, 0] == null)
        {
            General.HeroLoad();
        }

        _move.Clear();
        for (int i = 0; i < move.Length; i++)
        {
            _move.Add(move[i]);
        }

        img = this.gameObject.GetComponent<Image>();

        int nm = int.Parse(this.gameObject.transform.parent.name);
        _id = ScrollController.HeroIds[nm];

        // Shifted down by one; an id of 0 gives -1, which both Start and Update skip.
        _id--;

        //戦士のモーションで固定
        if (_id >= 0)
        {
            img.sprite = General.heros[_id, 9];
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (_id >= 0)
        {
            AnimTimer += Time.deltaTime;

            if (AnimTimer >= 0.3f)
            {
                // ct is advanced before the sprite is set, so the first tick shows index 1, e.g.
                // frame 10 of the move cycle.
                ct++;

                AnimTimer = 0f;

                //ダンジョン探索中などは走るアニメーション
                //補正がかかったらアニメを変える（実行中に切り替わる事はない）
                if (ct >= _move.Count)
                {
                    // Only after the win sequence (sw 1) is _move restored to move and LvUp
                    // cleared; the plain move cycle just wraps ct to 0.
                    if (sw == 1)
                    {
                        Debug.Log("Reset Anim to Move");
                        _move.Clear();

                        for (int i = 0; i < move.Length; i++)
                        {
                            Debug.Log("" + move[i]);
                            _move.Add(move[i]);
                        }

                        sw = 0;
                        LvUp = 0;
                    }
                    ct = 0;
                }

                img.sprite = General.heros[_id, _move[ct]];
            }

            // Runs on every frame while LvUp is nonzero and refills _move with the win frames
            // without resetting ct, so the win sequence continues from the current index.
            if (LvUp != 0)
            {
                _move.Clear();

                for (int i = 0; i < win.Length; i++)
                {
                    _move.Add(win[i]);
                }

                sw = 1;
            }
        }
    }

    #endregion Void

    #region Coroutine

    private void ChangeAnim(int sw)
    {
        _move.Clear();

        if (sw == 0)
        {
        }
    }

    #endregion Coroutine
}
