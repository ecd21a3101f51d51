/*
 * Sets up the item list screen. Start sets ItemListStatus to 1 and writes the selected hero and
 * item type into two debug texts. Depending on General.ItemListViewType, it also moves one UI
 * element to y = 500. Update handles the Android back key by loading the last scene in
 * SceneChangeList.SceneChangeArray when that name is ETC or hero.
 */
using UnityEngine;
using UnityEngine.UI;

//各武器
public class ItemList : MonoBehaviour
{
    #region Void

    // Use this for initialization
    public static int ItemListStatus = 0;
    private void Start()
    {
        ItemListStatus = 1;

        Text test = GameObject.Find("Canvas/Debug").GetComponent<Text>();
        test.text = "勇者ID：" + General.SelectedHero;

        Text test1 = GameObject.Find("Canvas/Debug1").GetComponent<Text>();
        test1.text = "物品种类：\r\r\r" + General.SelectedItemType;

        // Types 1 and 2 move the page panel and type 3 moves the return button; any other value
        // changes nothing. Only y is set, x is kept, and the two-argument Vector3 makes z 0.
        switch (General.ItemListViewType)
        {
            case 1://解体専用

                RectTransform item = null;
                float x = 0;
                float y = 0;

                item = GameObject.Find("Canvas/Panel/page").GetComponent<RectTransform>();
                x = item.transform.position.x;
                y = 500;
                Vector3 pos = new Vector3(x, y);
                item.transform.position = pos;

                break;

            case 2://強化専用

                item = GameObject.Find("Canvas/Panel/page").GetComponent<RectTransform>();
                x = item.transform.position.x;
                y = 500;
                pos = new Vector3(x, y);
                item.transform.position = pos;

                break;

            case 3://装備中アイテム一覧専用
                   //戻るを移動

                item = GameObject.Find("Canvas/btnReturn").GetComponent<RectTransform>();
                x = item.transform.position.x;
                y = 500;
                pos = new Vector3(x, y);
                item.transform.position = pos;

                break;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        //Android用の戻るボタン
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            // Checks the last entry of the scene history; any name other than ETC or hero leaves
            // the key press with no effect.
            if (SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1] == "ETC")
            {
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("ETC", 0.2f);
            }

            //カウントが１スタートのため-1しないとおかしくなる
            if (SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1] == "hero")
            {
                // Only the hero route sets General.ReturnView and General.StatusReturn to 1 before
                // the fade starts.
                General.ReturnView = 1;
                General.StatusReturn = 1;
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("hero", 0.2f);
            }
        }
    }

    #endregion Void
}
