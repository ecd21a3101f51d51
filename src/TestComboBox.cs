/*
 * Holds combo-box entries and fills the equipment screen's sort combo box with captions that suit
 * the selected equipment type. ComboBoxItem stores a caption, an image, a disabled flag and a
 * select action, and raises OnUpdate whenever one of its properties changes. TestComboBox puts the
 * saved sort choice back into the box on Start. When the user picks another entry, it stores the
 * new index in General.SortIndex and reloads the itemList scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable, together with the SerializeField backing fields, lets these entries be edited in
/// the Unity inspector; each constructor leaves any field it does not take at its default, null or
/// false.
/// </summary>
[Serializable]
public class ComboBoxItem
{	// コンボボックスでリスト表示する項目の値や表示文字、選択時の処理を持っている
    [SerializeField]
    private string _caption; // ボタンに文字を持たせる場合

    [SerializeField]
    private Sprite _image; // ボタンに画像を持たせる場合

    [SerializeField]
    private bool _isDisabled;
    /// <summary>
    /// Only the constructors that take an Action set this; the others leave it null.
    /// </summary>
    public Action OnSelect;
    internal Action OnUpdate;

    //////////////////////////////////////////////////////////////////////////
    #region Constructors

    public ComboBoxItem(string caption)
    {
        _caption = caption;
    }

    public ComboBoxItem(Sprite image)
    {
        _image = image;
    }

    public ComboBoxItem(string caption, bool disabled)
    {
        _caption = caption;
        _isDisabled = disabled;
    }

    public ComboBoxItem(Sprite image, bool disabled)
    {
        _image = image;
        _isDisabled = disabled;
    }

    public ComboBoxItem(string caption, Sprite image, bool disabled)
    {
        _caption = caption;
        _image = image;
        _isDisabled = disabled;
    }

    public ComboBoxItem(string caption, Sprite image, bool disabled, Action onSelect)
    {
        _caption = caption;
        _image = image;
        _isDisabled = disabled;
        OnSelect = onSelect;
    }

    public ComboBoxItem(string caption, Sprite image, Action onSelect)
    {
        _caption = caption;
        _image = image;
        OnSelect = onSelect;
    }

    public ComboBoxItem(string caption, Action onSelect)
    {
        _caption = caption;
        OnSelect = onSelect;
    }

    public ComboBoxItem(Sprite image, Action onSelect)
    {
        _image = image;
        OnSelect = onSelect;
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////
    #region Properties

    public string Caption
    {
        get { return _caption; }
        // Every setter stores the value first and then raises OnUpdate, if one is attached, so a
        // listener that reads the item sees the new caption, image or disabled state.
        set
        {
            _caption = value;
            if (OnUpdate != null)
                OnUpdate();
        }
    }

    public Sprite Image
    {
        get { return _image; }
        set
        {
            _image = value;
            if (OnUpdate != null)
                OnUpdate();
        }
    }

    public bool IsDisabled
    {
        get { return _isDisabled; }
        set
        {
            _isDisabled = value;
            if (OnUpdate != null)
                OnUpdate();
        }
    }


    #endregion
}

public class TestComboBox : MonoBehaviour
{
	// 装備区SCENEのコンボボックス
	public ComboBox comboBox;
	public Sprite image;

	void Start ()
	{
		// 受け取った装備タイプの値によって、装備区SCENEの並べ替えするコンボボックスの中身を変える。
		int itemType = General.SelectedItemType;
		// Zero means no type has been chosen yet and falls back to the weapon captions; only this
		// local copy changes, and General.SelectedItemType keeps its value.
		if (itemType == 0)
			itemType = (int)Common.ItemType.weapon;
		switch (itemType) {
			case (int)Common.ItemType.helm:	// 兜
				// Every list has the same first caption, and entries 1 to 6 alternate high and low
				// orders, so an index picks the same kind of sort whatever the type; only the stat
				// named in entries 3 and 4 differs.
				comboBox.AddItems ("全部替换", "Lv高顺序", "Lv低顺序", "防御力高顺序", "防御力低顺序", "熟练度高顺序", "熟练度低顺序");
				break;
			case (int)Common.ItemType.ARMOR:	// 鎧
				comboBox.AddItems ("全部替换", "Lv高顺序", "Lv低顺序", "防御力高顺序", "防御力低顺序", "熟练度高顺序", "熟练度低顺序");
				break;
			case (int)Common.ItemType.SHIELD:	// 盾
				comboBox.AddItems ("全部替换", "Lv高顺序", "Lv低顺序", "防御力高顺序", "防御力低顺序", "熟练度高顺序", "熟练度低顺序");
				break;
			case (int)Common.ItemType.shoes:	// 靴
				comboBox.AddItems ("全部替换", "Lv高顺序", "Lv低顺序", "探索力高顺序", "探索力低顺序", "熟练度高顺序", "熟练度低顺序");
				break;
			case (int)Common.ItemType.globe:	// 手袋
				comboBox.AddItems ("全部替换", "Lv高顺序", "Lv低顺序", "探索力高顺序", "探索力低顺序", "熟练度高顺序", "熟练度低顺序");
				break;
			case (int)Common.ItemType.accesory:	// 飾
				comboBox.AddItems ("全部替换", "Lv高顺序", "Lv低顺序", "技能等级高顺序\r\r", "技能等级低顺序\r\r", "熟练度高顺序", "熟练度低顺序");
				break;
			case (int)Common.ItemType.weapon:	// 武器
				comboBox.AddItems ("全部替换", "Lv高顺序", "Lv低顺序", "攻击力高顺序", "攻击力低顺序", "熟练度高顺序", "熟练度低顺序");
				break;
		}
		
		// コンボボックスのデフォルト値（今開いてる並べ替え）を保存して、開いたときにそこを選択した状態表示する。
		if (General.SortIndex == 0)
			General.SortIndex = (int)Common.SortIndex.LevelHigh;
		// A saved index of 0 was raised to 1 just above, so a fresh start opens on entry 1 rather
		// than the leading caption.
		comboBox.SelectedIndex = General.SortIndex;
		// The handler is subscribed only after SelectedIndex is assigned, so that assignment
		// cannot reach SortChange through it; the handler reads comboBox.SelectedIndex rather than
		// its own argument.
		comboBox.OnSelectionChanged += (int index) => {
			SortChange (comboBox.SelectedIndex);
		};
	}

	void SortChange (int index)
	{
		// 並べ替えが変更された時に返ってくる値を保存して、それによって装備一覧SCENEを再読込。
		General.SortIndex = index;
		// LoadItemList builds its ORDER BY from General.SortIndex, so the index has to be saved
		// before the reload.
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel_nonAdd ("itemList", 0.0f);
	}
}
