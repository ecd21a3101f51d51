/*
 * Turns horizontal mouse or touch drags into page steps. A drag past 50 px moves Party.PageCnt by
 * one, kept within 0 to PartyMax - 1, and tweens the content so that frame is shown. Move blocks
 * further steps until the tween calls OnCompleteHandler. After a quest, it also enables or
 * disables the condition button based on QuestMenuBase.go.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyFrameMove : MonoBehaviour {

    private int Move;

    public RectTransform MoveHero;
    /// <summary>
    /// The start point of the drag, recorded on press and compared on each later drag frame.
    /// </summary>
    private static Vector3 startPos;
    private static Vector3 direction;
    private static Vector3 endPos;
    private float _speed = 0.3f;
    
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            OnMouseDown();
        }
        if (Input.GetMouseButton(0))
        {
            OnMouseDrag();
        }
        if (Input.GetMouseButtonUp(0))
        {
            OnMouseUp();
        }
    }
    private void OnMouseDown()
    {
        startPos = Input.mousePosition;
    }

    private void OnMouseDrag()
    {
        direction = Input.mousePosition - startPos;
        // 時間経過で位置変化
        if (direction.x < -50.0f && Move == 0)
        {
            Move = 1;
            PartyFrameMoveR();
        }
        if (direction.x > 50.0f && Move == 0)
        {
            Move = 1;
            PartyFrameMoveL();
        }
    }
    private void OnMouseUp()
    {
    }


    public void PartyFrameMoveR()
    {
        Party.PageCnt++;
        if (Party.PageCnt >= Party.PartyMax)
        {
            Party.PageCnt = Party.PartyMax - 1;
        }
        PartyFrameMoving();
    }

    public void PartyFrameMoveL()
    {
        Party.PageCnt--;
        if (Party.PageCnt < 0)
        {
            Party.PageCnt = 0;
        }
        PartyFrameMoving();
    }
    public void PartyFrameMoving()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        float frameWidth, moveX;
        float firstX = GameObject.Find("Canvas/ScrollView/content/0").transform.position.x;
        float secondX = GameObject.Find("Canvas/ScrollView/content/1").transform.position.x;

        // Frame spacing comes from the current x gap between frames 0 and 1. With firstX 100 and
        // secondX 400, frameWidth is -300, and PageCnt 2 gives moveX = 150 + (-300 × 3) = -750.
        frameWidth = firstX - secondX;
        moveX = (-(frameWidth / 2)) + (frameWidth * (Party.PageCnt + 1));
        //一つ先に移動
        GameObject top = GameObject.Find("Canvas/ScrollView/content");
        iTween.MoveTo(top, iTween.Hash(
               "x", moveX,
               "time", 0.5f,
               "oncomplete", "OnCompleteHandler",
               "oncompletetarget", gameObject));

        //1ターン1出撃の対応
        //出撃したらボタン解除

        if (SceneChangeList.SceneChangeArray.Count > 0) {
            string s = SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1];
            if (s == "quest" && QuestMenuBase.go.Count > 0) {
                // Quest is treated as 1-based here. A positive value in go for it disables the
                // button, so only one party is sent per quest.
                if (QuestMenuBase.go[QuestMenuBase.Quest - 1] > 0) {
                    GameObject.Find("PartyCndButton/condition").GetComponent<Button>().interactable = false;
                } else {
                    GameObject.Find("PartyCndButton/condition").GetComponent<Button>().interactable = true;
                }
            }
        }
    }

    // コールバックを受け取る。
    void OnCompleteHandler()
    {
        // Unlocks dragging once the tween ends; until then OnMouseDrag ignores further swipes.
        Move = 0;
    }

}
