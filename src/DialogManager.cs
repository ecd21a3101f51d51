using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// A question with three buttons. The first answers true, the other two false; any answer closes
/// the dialog. Its child Dialog holds Message and Button1 to Button3, each with a Text.
/// </summary>
public class DialogManager : SingletonMonoBehaviour<DialogManager>
{
	private Action<bool> callback;

	public void SetLabel (string first, string second, string third)
	{
		Transform dialog = transform.FindChild ("Dialog");
		dialog.FindChild ("Button1/Text").GetComponent<Text> ().text = first;
		dialog.FindChild ("Button2/Text").GetComponent<Text> ().text = second;
		dialog.FindChild ("Button3/Text").GetComponent<Text> ().text = third;
	}

	public void ShowSelectDialog (string message, Action<bool> result)
	{
		callback = result;
		Transform dialog = transform.FindChild ("Dialog");
		dialog.FindChild ("Message").GetComponent<Text> ().text = message;
		dialog.gameObject.SetActive (true);
	}

	//-- ボタンから呼ばれる（1 が最初のボタン）
	public void OnButton (int number)
	{
		transform.FindChild ("Dialog").gameObject.SetActive (false);
		Action<bool> result = callback;
		callback = null;
		if (result != null) {
			result (number == 1);
		}
	}
}
