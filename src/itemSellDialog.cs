/*
 * Handles the sell dialog. Confirming deletes every item row whose id is in
 * ItemControllerLimited.sellIds, credits the amount shown in the dialog and reloads itemList.
 * Cancelling only destroys the dialog.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using System.Numerics;
using System.Data;
using Mono.Data.Sqlite;

public class itemSellDialog : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// アイテムを売却対象にした時の呼び出し
	/// </summary>
	public void sellOK(){

		GameObject dlg = GameObject.Find("Canvas/sellDialog");
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");

		// An empty sellIds list deletes nothing, but the displayed amount is still credited.
		for (int i = 0; i < ItemControllerLimited.sellIds.Count; i++)
		{
			string query;
			query = "delete from item where id="+ItemControllerLimited.sellIds[i];
			DataTable dataTable = sqlDB.ExecuteQuery(query);
		}

        // The payout is read from the dialog's sellMoney text, not worked out from the deleted
        // rows.
        BigInteger money = new BigInteger("" + dlg.transform.Find("sellMoney").GetComponent<Text>().text);
        General.AddMoney(money);

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("itemList",0f);
	}


	/// <summary>
	/// アイテムの売却対象をクリアにした時の呼び出し
	/// </summary>
    public void sellCancel()
    {
		Destroy(GameObject.Find("Canvas/sellDialog").gameObject);
	}
}
