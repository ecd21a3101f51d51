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
		General.SelectedItemType = 7;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
	/// <summary>
	/// 盾をセットする時の呼び出し
	/// </summary>
	public void selectShield(){
		General.SelectedItemType = 3;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
	/// <summary>
	/// 防具をセットする時の呼び出し
	/// </summary>
	public void selectArmor(){
		General.SelectedItemType = 2;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
	/// <summary>
	/// 兜をセットする時の呼び出し
	/// </summary>
	public void selectHelm(){
		General.SelectedItemType = 1;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
	/// <summary>
	/// 腕輪をセットする時の呼び出し
	/// </summary>
	public void selectGlobe(){
		General.SelectedItemType = 5;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
	/// <summary>
	/// 靴をセットする時の呼び出し
	/// </summary>
	public void selectShoes(){
		General.SelectedItemType = 4;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}
    /// <summary>
    /// アクセサリーをセットする時の呼び出し
    /// </summary>
    public void selectAccesory(){
        General.SelectedItemType = 6;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
    }

	/// <summary>
	/// 武器一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
	public void ListChangeWeapon(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        General.SelectedItemType = 7;
        ItemLevelupScrollContoroller.LoadItemList2();
    }
	/// <summary>
	/// 盾一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
    public void ListChangeShield()
    {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        General.SelectedItemType = 3;
        ItemLevelupScrollContoroller.LoadItemList2();
    }
	/// <summary>
	/// 防具一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
    public void ListChangeArmor()
    {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        General.SelectedItemType = 2;
        ItemLevelupScrollContoroller.LoadItemList2();
    }
	/// <summary>
	/// 兜一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
    public void ListChangeHelm()
    {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        General.SelectedItemType = 1;
        ItemLevelupScrollContoroller.LoadItemList2();
    }
	/// <summary>
	/// 腕輪一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
	public void ListChangeGlobe()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		General.SelectedItemType = 5;
		ItemLevelupScrollContoroller.LoadItemList2();
	}
	/// <summary>
	/// 靴一覧表示用のスクロールリストを表示する時の呼び出し
	/// </summary>
	public void ListChangeShoes()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		General.SelectedItemType = 4;
        ItemLevelupScrollContoroller.LoadItemList2();
    }
    /// <summary>
    /// アクセサリー一覧表示用のスクロールリストを表示する時の呼び出し
    /// </summary>
    public void ListChangeAccesory(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        General.SelectedItemType = 6;
        ItemLevelupScrollContoroller.LoadItemList2();
    }
}
