/*
 * Handles the level-up buttons on one skill row. The parent object's name is the row index into
 * ScrollController's parallel arrays of ids, level, cost, name and max. SkillUp buys one level and
 * SkillUP10 up to ten; both call LvUP, which raises the level, grows the next cost and grants
 * level achievements, and then Refresh, which writes the level to hero_skill and redraws the row.
 * Gold is taken through General and saved to prefs after each purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillLvUp : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Buys one level when the player can afford the row's current cost. Skill id 52 instead opens
    /// the dungeon dialog when affordable, without leveling or charging.
    /// </summary>
    public void SkillUp()
    {
        int index = int.Parse(gameObject.transform.parent.name);
        // Read before LvUP raises the price, so the player pays the old cost: at a cost of 100 the
        // player is charged 100 and the next level then costs 120.
        System.Numerics.BigInteger need_gold = ScrollController.skillGold[index];
        if (ScrollController.SkillIds[index] == 52)
        {
            if (General.Money >= need_gold)
            {
                showDialog();
            }
        }
        else
        {
            if (General.Money >= need_gold)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip");
                int hid = ScrollController.HeroIds[index];
                int hsid = ScrollController.HeroSkillIds[index];
                int sid = ScrollController.SkillIds[index];
                LvUpSkillAnimation anim = gameObject.transform.parent.FindChild("Image").GetComponent<LvUpSkillAnimation>();
                anim.LvUp = 1;
                // LvUP must run before Refresh so the label shows the new level and the new cost.
                LvUP(hid, sid, hsid);
                Effect();
                Refresh(hid, sid, hsid);
                General.AddMoney(-need_gold);
                General.SavePrefs();
            }
        }
    }
    /// <summary>
    /// Buys levels one at a time, up to ten and while below the skill's max, rechecking the growing
    /// cost on each pass, then plays the sound, effect, database write and save once if at least
    /// one level was bought. For example, 300 gold at a cost of 100 buys levels at 100 and 120,
    /// leaving 80, which is short of 144. Skill id 52 gets no special handling here.
    /// </summary>
    public void SkillUP10()
    {
        try
        {
            bool flg = false;
            int index = int.Parse(gameObject.transform.parent.name);
            int hid = ScrollController.HeroIds[index];
            int hsid = ScrollController.HeroSkillIds[index];
            int sid = ScrollController.SkillIds[index];
            GameObject row = gameObject.transform.parent.transform.gameObject;
            for (int i = 0; i < 10; i++)
            {
                System.Numerics.BigInteger need_gold = ScrollController.skillGold[index];
                if (General.Money >= need_gold)
                {
                    int rowIndex = int.Parse(row.name);
                    int Lv = ScrollController.SkillLv[rowIndex];
                    if (Lv < ScrollController.SkillMax[rowIndex])
                    {

                        General.AddMoney(-need_gold);
                        LvUP(hid, sid, hsid);
                        flg = true;
                    }
                }
            }
            if (flg)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip");
                LvUpSkillAnimation anim = gameObject.transform.parent.FindChild("Image").GetComponent<LvUpSkillAnimation>();
                anim.LvUp = 1;
                Effect();
                flg = false;
                Refresh(hid, sid, hsid);
                General.SavePrefs();
            }

        }
        catch (System.Exception e)
        {
            Debug.Log("10Button error:" + e);
        }
    }
    /// <summary>
    /// Increments the row's level and multiplies its next cost by 1.2 using integer division, so
    /// 101 becomes 121. When the new level is exactly 2, 50 or 99 it grants achievement 46, 47 or
    /// 48, but only while that achievement row's get column is still 0. Only UnityException is
    /// caught here.
    /// </summary>
    void LvUP(int hid, int sid, int id)
    {
        try
        {
            GameObject row = gameObject.transform.parent.transform.gameObject;
            int index = int.Parse(row.name);
            ScrollController.SkillLv[index]++;
            int Lv = ScrollController.SkillLv[index];
            ScrollController.skillGold[index] = ScrollController.skillGold[index] * 12 / 10;
            Debug.Log("必要Gold:" + ScrollController.skillGold[index]);
            SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
            string query = string.Empty;
            DataTable dataTable = null;
            switch (Lv)
            {
                case 2:
                    query = "select get from achievement where id=46";
                    dataTable = sqlDB.ExecuteQuery(query);
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        var get = (int)dr["get"];
                        if (get == 0)
                        {
                            General.achievement(46);
                        }
                    }
                    break;
                case 50:
                    query = "select get from achievement where id=47";
                    dataTable = sqlDB.ExecuteQuery(query);
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        var get = (int)dr["get"];
                        if (get == 0)
                        {
                            General.achievement(47);
                        }
                    }
                    break;
                case 99:
                    query = "select get from achievement where id=48";
                    dataTable = sqlDB.ExecuteQuery(query);
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        var get = (int)dr["get"];
                        if (get == 0)
                        {
                            General.achievement(48);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        catch (UnityException e)
        {
            Debug.Log("LvUPerror:" + e);
        }
    }
    /// <summary>
    /// Puts the DimengeonDialog prefab under Canvas at the world origin, with zero size delta and
    /// unit scale.
    /// </summary>
    void showDialog()
    {
        GameObject dialog = Instantiate(Resources.Load("Prefab/DimengeonDialog")) as GameObject;
        dialog.transform.SetParent(GameObject.Find("Canvas").transform);
        dialog.GetComponent<RectTransform>().position = new Vector3(0, 0, 0);
        dialog.GetComponent<RectTransform>().sizeDelta = new Vector3(0, 0, 0);
        dialog.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
    }
    /// <summary>
    /// Passing false to SetParent keeps the effect's local position, so it appears at the origin of
    /// the row's Image.
    /// </summary>
    void Effect()
    {
        try
        {
            int index = int.Parse(gameObject.transform.parent.name);
            GameObject row = gameObject.transform.parent.gameObject;
            Image image = row.transform.FindChild("Image").GetComponent<Image>();
            Object effectPrefab = Resources.Load("Prefab/effect_LvUP");
            GameObject effect = (GameObject)Instantiate(effectPrefab, new Vector3(0, 0), Quaternion.identity);
            effect.transform.SetParent(image.transform, false);
        }
        catch (UnityException e)
        {
            Debug.Log("Effect error:" + e);
        }
    }
    /// <summary>
    /// Writes the row's level to the hero_skill row matching hid, id and sid, then rewrites the
    /// name and cost labels. Once the level reaches SkillMax, both level-up buttons are hidden.
    /// </summary>
    void Refresh(int hid, int sid, int id)
    {
        try
        {
            GameObject row = gameObject.transform.parent.transform.gameObject;
            int index = int.Parse(row.name);
			SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
			string query = "update hero_skill set lv=" + ScrollController.SkillLv[index] + " where hid=" + hid + " and id=" + id + " and sid=" + sid;
			sqlDB.ExecuteQuery(query);
            row.transform.FindChild("TextName").GetComponent<Text>().text = ScrollController.SkillName[index] + " Lv:" + ScrollController.SkillLv[index];
            row.transform.FindChild("LvlGold").GetComponent<Text>().text = "Gold:" + General.StringFormat(ScrollController.skillGold[index]);
			if (ScrollController.SkillLv[index] >= ScrollController.SkillMax[index])
			{
				row.transform.FindChild("btnLvUP").gameObject.SetActive(false);
				row.transform.FindChild("btnLvUP10").gameObject.SetActive(false);
			}
    }
    catch (UnityException e)
    {
        Debug.Log("Refresh error:" + e);
    }
}
/// <summary>
/// Sets the dimengeonMove pref and counts the move, granting achievement 34, 35 or 36 on the 1st,
/// 5th and 20th move. It then saves prefs and fades to the Loading scene.
/// </summary>
public static void Dimengeon()
    {
        PlayerPrefs.SetInt("dimengeonMove", 1);
        General.Dimengeion++;
        if (General.Dimengeion == 1)
        {
            General.achievement(34);
        }
        else if (General.Dimengeion == 5)
        {
            General.achievement(35);
        }
        else if (General.Dimengeion == 20)
        {
            General.achievement(36);
        }
        Debug.Log("dimengeon->" + General.Dimengeion);
        PlayerPrefs.SetInt("Dimengeion", General.Dimengeion);
        PlayerPrefs.Save();
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Loading", 0.5f);
    }
}
