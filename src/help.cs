/*
 * Expands or collapses one help panel when HelpTest is called. The parent object's name is the
 * index into helpHeight, and Update grows or shrinks the sibling Panel's height by a fixed step
 * each frame until it reaches that height or zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class help : MonoBehaviour {
    private float height = 160;
    private float[] helpHeight = new float[12] {  350f, 330f, 350f, 300f, 350f, 350f, 300f, 350f, 350f, 300f,250f,300f };
    private float timer = 5 ;
    private float now;
    private bool sw;
    private bool flg;
    private RectTransform r;
    private int id;
    private LayoutElement le;

    // Use this for initialization
    void Start () {
        r = gameObject.transform.parent.FindChild("Panel").GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update () {
        if ( flg == true ) {
            if ( sw == true ) {
                // The step is the target height divided by timer, so the change takes five frames:
                // a panel of 350 grows by 70 per frame.
                float speed = helpHeight[id] / timer;
                float h = r.sizeDelta.y;
                h += speed;
                r.sizeDelta = new Vector2 (300, h );
                if ( h >= helpHeight[id] ) {
                    flg = false ;
                }
            } else {
                float speed = helpHeight[id] / timer;
                float h = r.sizeDelta.y;
                h -= speed;
                r.sizeDelta = new Vector2(300,h);
                if (h <= 0)
                {
                    flg = false;
                }
            }
        }
    }

    public void HelpTest () {
        // Parent names must be integers from 0 to 11 to match the twelve heights.
        id = int.Parse(gameObject.transform.parent.name);
        le = gameObject.transform.parent.GetComponent<LayoutElement>();
        if (sw == false)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
            sw = true;
            flg = true;
            // The layout slot gets 50 more than the open panel's height, and 50 when closed.
            le.preferredHeight = (helpHeight[id] + 50);
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("poyo");
            sw = false;
            flg = true;
            le.preferredHeight = 50;
        }
    }
}
