/*
 * Creates Party.PartyMax frames from the prefab under this object, named "0", "1" and so on; Party
 * and PartyFrameMove find them by those names. Each frame gets a title from the Party.name column
 * or a default, a style label for the main or a quest party, and the on-quest message when
 * QuestMenuBase.goparty lists it. Frame 0's Heros child is kept in g so Update can show a message
 * while the main party has no heroes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyFrameController : MonoBehaviour
{
    //　フレームプレハブ
    [SerializeField]
    private RectTransform prefab;

    /// <summary>
    /// Reset to null before each query, so a missing row or name falls back to the default title.
    /// </summary>
    public static string PartyName;
    private GameObject g;
    // Use this for initialization
    void Start()
    {

        //　パーティリスト作成
        for (int j = 0; j < Party.PartyMax; j++)
        {
            SqliteDatabase sql = new SqliteDatabase("GameMaster.db");
            string query = "select * from Party where id=" + j;
            DataTable partyName = sql.ExecuteQuery(query);
            PartyName = null;
            foreach (DataRow record in partyName.Rows)
            {
                PartyName = (string)record["name"];
            }

            // Instantiate()で生成するとprefabの情報がrectTransform変数に入ります
            RectTransform rectTransform = Instantiate(prefab);

            // rectTransformの親を指定することで、Hierarchyにも追加され表示される
            rectTransform.SetParent(transform, false);
            rectTransform.name = "" + j;
            // Adds an empty entry when the list is empty, so the [Count - 1] lookups below always
            // have an element.
            if (SceneChangeList.SceneChangeArray.Count == 0)
            {
                SceneChangeList.SceneChangeArray.Add("");
            }
            if (j == 0)
            {
                //Heroが移動中かどうかチェック用
                g = rectTransform.gameObject.transform.FindChild("Heros").gameObject;
                // After a quest, frame 0 explains that the main party cannot go on quests.
                if (SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1] == "quest")
                {
                    Text QuestGo = rectTransform.transform.FindChild("MSG").GetComponent<Text>();
                    QuestGo.text = "参加主要聚会时不能做任务\r\r\r\r\r\r";
                }
            }
            else
            {
                for (int i = 0; i < QuestMenuBase.goparty.Count; i++)
                {
                    if (QuestMenuBase.goparty[i] == j)
                    {
                        Text QuestGo = rectTransform.transform.FindChild("MSG").GetComponent<Text>();
                        QuestGo.text = "任务出发中\r\r";
                    }
                }
            }
            Text ObjName = rectTransform.transform.FindChild("PartyName").GetComponent<Text>();
            if (PartyName != null)
            {
                ObjName.text = PartyName;
            }
            else
            {
                if (j == 0)
                {
                    ObjName.text = "主要聚会\r\r\r";
                }
                else
                {
                    // Shows the index plus one, so frame 3 is titled with 4.
                    ObjName.text = "聚会:\r\r" + (j + 1).ToString();
                }
            }
            if (j == 0)
            {
                Text PartyStyle = rectTransform.transform.FindChild("PartyStyle").GetComponent<Text>();
                PartyStyle.text = "<主要聚会>\r\r\r";
            }
            else
            {
                Text PartyStyle = rectTransform.transform.FindChild("PartyStyle").GetComponent<Text>();
                PartyStyle.text = "<任务聚会>\r\r\r\r";
            }

        }
    }

    /// <summary>
    /// Depends on g, set in Start for frame 0. It rewrites frame 0's MSG every frame; when heroes
    /// are present it is cleared, which also replaces the after-quest text Start wrote.
    /// </summary>
    void Update()
    {
        //メインパーティが０だったらメッセージ表示
        //移動先のオブジェクトを参照
        int ct = g.transform.childCount;
        if (ct == 0)
        {
            Text Msg = g.transform.parent.gameObject.transform.FindChild("MSG").GetComponent<Text>();
            Msg.text = "主要聚会里没有勇者。\n当有一名勇者进入聚会后\n冒险就会开始。\r\r\r\r\r\r\r\r\r\r\r\r\r\r";
        }
        else
        {
            Text Msg = g.transform.parent.gameObject.transform.FindChild("MSG").GetComponent<Text>();
            Msg.text = "";
        }
    }

}
