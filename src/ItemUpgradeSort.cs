/*
 * Fills the sort combo box with seven options worded for the selected item type, using weapon when
 * none is selected. It then selects the stored General.SortIndex and writes each later selection
 * back to it. The option order is the same for every type: all, level high and low, one stat high
 * and low, proficiency high and low. So a stored index means the same kind of sort whatever the
 * type. The stat wording is defence for helm, armor and shield, 探索力 for shoes and globe, skill
 * level for accessories and attack for weapons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUpgradeSort : MonoBehaviour
{
    #region パブリック変数

    public ComboBox comboBox;//コンボボックス
    public Sprite image;//画像

    #endregion パブリック変数

    #region 開始時
    private void Start()
    {
        //今開いてる武器ならOK

        int nowtype = General.SelectedItemType;
        // The weapon default is local only; General.SelectedItemType is not changed here.
        if (nowtype == 0)
        {
            nowtype = (int)Common.ItemType.weapon;
        }
        //種別
        switch (nowtype)
        {
            case (int)Common.ItemType.helm:
                comboBox.AddItems("全部替换", "Lv高顺序", "Lv低顺序", "防御力高顺序", "防御力低顺序", "熟练度高顺序", "熟练度低顺序");
                break;

            case (int)Common.ItemType.ARMOR:
                comboBox.AddItems("全部替换", "Lv高顺序", "Lv低顺序", "防御力高顺序", "防御力低顺序", "熟练度高顺序", "熟练度低顺序");
                break;

            case (int)Common.ItemType.SHIELD:
                comboBox.AddItems("全部替换", "Lv高顺序", "Lv低顺序", "防御力高顺序", "防御力低顺序", "熟练度高顺序", "熟练度低顺序");
                break;

            case (int)Common.ItemType.shoes:
                comboBox.AddItems("全部替换", "Lv高顺序", "Lv低顺序", "探索力高顺序", "探索力低顺序", "熟练度高顺序", "熟练度低顺序");
                break;

            case (int)Common.ItemType.globe:
                comboBox.AddItems("全部替换", "Lv高顺序", "Lv低顺序", "探索力高顺序", "探索力低顺序", "熟练度高顺序", "熟练度低顺序");
                break;

            case (int)Common.ItemType.accesory:
                comboBox.AddItems("全部替换", "Lv高顺序", "Lv低顺序", "技能等级高顺序\r\r", "技能等级低顺序\r\r", "熟练度高顺序", "熟练度低顺序");
                break;

            case (int)Common.ItemType.weapon:
                comboBox.AddItems("全部替换", "Lv高顺序", "Lv低顺序", "攻击力高顺序", "攻击力低顺序", "熟练度高顺序", "熟练度低顺序");
                break;
        }

        //一度も選んでない場合はLv高順
        if (General.SortIndex == 0)
        {
            // A stored 0 is treated as unset and replaced with LevelHigh each time this starts.
            General.SortIndex = (int)Common.SortIndex.LevelHigh;
        }

        comboBox.SelectedIndex = General.SortIndex;


        // The handler ignores its index argument and reads comboBox.SelectedIndex instead.
        comboBox.OnSelectionChanged += (index) =>
        {
            SortChange(comboBox.SelectedIndex);
        };
    }

    #endregion 開始時
    #region SortChange
    /// <summary>
    /// Only stores the choice in General.SortIndex; no list is re-sorted here.
    /// </summary>
    private void SortChange(int index)
    {
        General.SortIndex = index;
    }

    #endregion SortChange

}
