/*
 * Lets the player rename the selected hero: one button shows the sibling InputField; the finish
 * handler hides it, copies its text to the sibling HeroName label and writes the name to that
 * hero's row in GameMaster.db.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroNameChange : MonoBehaviour
{
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
	
	public void btnHeroNameChange_Click ()
	{
		// InputFildを表示して、クリックしたテキストに書かれている名前を入力する。
		gameObject.transform.parent.Find ("InputField").GetComponent<InputField> ().gameObject.SetActive (true);
	}
	
	public void btnHeroNameChange_Finish ()
	{
		// 名前を変更してもらう。
		gameObject.transform.parent.Find ("InputField").GetComponent<InputField> ().gameObject.SetActive (false);
		string HeroName = "" + gameObject.transform.parent.Find ("InputField").GetComponent<InputField> ().text;
		gameObject.transform.parent.FindChild ("HeroName").GetComponent<Text> ().text = "" + HeroName;
		// Single quotes are doubled, so a name such as Al's is written as 'Al''s' and stays one
		// SQL string literal.
		string query = "update Hero set heroName='" + HeroName.Replace ("'", "''") + "' where id=" + General.SelectedHero;
		var GameMasterDb = new SqliteDatabase ("GameMaster.db");
		GameMasterDb.ExecuteQuery (query);
	}
}
