/*
 * Moves the condition button every frame. It goes to x 0 when the shown party (Party.PageCnt) is
 * not the main party, has at least one hero, and its MSG does not show the on-quest text;
 * otherwise it goes to x 300. condition() handles the click: for a non-main party that no Quest
 * row references, it plays a sound and loads QuestConfirm.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyCondButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        int No = 0;
        GameObject HeroSlot = GameObject.Find("Canvas/ScrollView/content/" + Party.PageCnt + "/Heros");
        int ct = HeroSlot.transform.childCount;
        if (ct == 0)
        {
            No = 1;
        }

        Text cutObj = GameObject.Find("Canvas/ScrollView/content/" + Party.PageCnt + "/MSG").GetComponent<Text>();
        // Compares against the exact text that Party.Start and PartyFrameController write for
        // parties on a quest.
        if (cutObj.text == "任务出发中\r\r") {
            No = 1;
        }
        if (Party.PageCnt == 0)
        {
            No = 1;
        }
        if (No == 0)
        {
            // Find returns null while the button is inactive, which Party.Start sets unless the
            // player came from a quest; the exception that follows is caught and this frame is
            // skipped.
            try
            {
                Button btn = GameObject.Find("PartyCndButton/condition").GetComponent<Button>();
                float x = btn.transform.position.x;
                float y = btn.transform.position.y;
                Vector3 vec2 = new Vector3(0, y);
                btn.transform.position = vec2;
                return;
            }
            catch (System.Exception e1)
            {
                return;
            }
        }

        else{
            try
            { 
                Button btn = GameObject.Find("PartyCndButton/condition").GetComponent<Button>();
                float x = btn.transform.position.x;
                float y = btn.transform.position.y;
                Vector3 vec2 = new Vector3(300, y);
                btn.transform.position = vec2;
            }
            catch (System.Exception e1)
            {
                return;
            }
        }
    }

    public void condition()
    {
        int Quest = QuestMenuBase.Quest;
        int Party_no = Party.PageCnt;

        // The main party (0) cannot be sent, so the click does nothing.
        if (Party_no == 0)
        {
            return;
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");

            SqliteDatabase sql = new SqliteDatabase("GameMaster.db");
            string query = "select * from quest where goparty=" + Party_no;
            DataTable quest = sql.ExecuteQuery(query);
            int no = 0;
            foreach (DataRow record in quest.Rows)
            {
                no = no + 1;
            }
            // QuestConfirm loads only when no quest row has goparty equal to this party.
            if (no == 0)
            {
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("QuestConfirm", 0.1f);
            }
        }
    }
}
