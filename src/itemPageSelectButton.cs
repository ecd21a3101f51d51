/*
 * Button handlers for the item screens. The select methods each store an item category in
 * General.SelectedItemType, play "se_yes" and load the itemList scene. The ListChange methods set
 * the same global value and then call ItemLevelupScrollContoroller.LoadItemList2 to refill the
 * current list without changing scene. Every method sets the category before it loads a scene or
 * refreshes the list.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Data;//追加
using Mono.Data.Sqlite;//追加
using System.Numerics;

public class itemPageSelectButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 武器をセットする時の呼び出し
	/// </summary>
	public void selectWeapon(){
		// The category is set before LoadLevel, so the global value is already in place when
		// itemList starts.
		General.SelectedItemType = (int)Common.ItemType.weapon;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        // Each select method runs the same three steps; only the Common.ItemType value differs.
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
	/// <summary>
	/// 盾をセットする時の呼び出し
	/// </summary>
	public void selectShield(){
		// The shield slot uses the upper-case member SHIELD, as armor does with ARMOR; the other
		// members are lower case.
		General.SelectedItemType = (int)Common.ItemType.SHIELD;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
	/// <summary>
	/// 防具をセットする時の呼び出し
	/// </summary>
	public void selectArmor(){
		// The armor category is stored as Common.ItemType.ARMOR.
		General.SelectedItemType = (int)Common.ItemType.ARMOR;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
	/// <summary>
	/// 兜をセットする時の呼び出し
	/// </summary>
	public void selectHelm(){
		// The helm category is stored as Common.ItemType.helm.
		General.SelectedItemType = (int)Common.ItemType.helm;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
	/// <summary>
	/// 腕輪をセットする時の呼び出し
	/// </summary>
	public void selectGlobe(){
		// The globe category is stored as Common.ItemType.globe.
		General.SelectedItemType = (int)Common.ItemType.globe;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
	/// <summary>
	/// 靴をセットする時の呼び出し
	/// </summary>
	public void selectShoes(){
		// The shoes category is stored as Common.ItemType.shoes.
		General.SelectedItemType = (int)Common.ItemType.shoes;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
    /// <summary>
    /// アクセサリーをセットする時の呼び出し
    /// </summary>
    public void selectAccesory(){
        // The accessory category is stored as Common.ItemType.accesory, with the spelling used by
        // the enum.
        General.SelectedItemType = (int)Common.ItemType.accesory;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
    }

	/// <summary>
	/// 武器一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
	public void ListChangeWeapon(){
		// In the ListChange methods the sound plays first and the type is set next, but still
		// before the refresh.
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        General.SelectedItemType = (int)Common.ItemType.weapon;
        // LoadItemList2 is static and takes no argument, so the new category exists only in
        // General.SelectedItemType, which is set just above.
        ItemLevelupScrollContoroller.LoadItemList2();
    }
	/// <summary>
	/// 盾一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
    public void ListChangeShield()
    {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        // If this were set after LoadItemList2, General.SelectedItemType would still hold the
        // earlier category when the list refresh runs.
        General.SelectedItemType = (int)Common.ItemType.SHIELD;
        ItemLevelupScrollContoroller.LoadItemList2();
    }
	/// <summary>
	/// 防具一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
    public void ListChangeArmor()
    {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        General.SelectedItemType = (int)Common.ItemType.ARMOR;
        ItemLevelupScrollContoroller.LoadItemList2();
    }
	/// <summary>
	/// 兜一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
    public void ListChangeHelm()
    {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        General.SelectedItemType = (int)Common.ItemType.helm;
        ItemLevelupScrollContoroller.LoadItemList2();
    }
	/// <summary>
	/// 腕輪一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
	public void ListChangeGlobe()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		General.SelectedItemType = (int)Common.ItemType.globe;
		// The globe list is refreshed the same way as every other category.
		ItemLevelupScrollContoroller.LoadItemList2();
	}
	/// <summary>
	/// 靴一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
	public void ListChangeShoes()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		General.SelectedItemType = (int)Common.ItemType.shoes;
        ItemLevelupScrollContoroller.LoadItemList2();
    }
    /// <summary>
    /// アクセサリー一覧表示用のスクロールリストを表示する時の呼び出し
    /// </summary>
    public void ListChangeAccesory(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        General.SelectedItemType = (int)Common.ItemType.accesory;
        // The accessory list refresh follows the same order: sound, then type, then reload.
        ItemLevelupScrollContoroller.LoadItemList2();
    }
}
