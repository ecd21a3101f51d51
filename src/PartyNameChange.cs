/*
 * Renames the party whose id is the parent object's name: BeginPartyNameChange shows the sibling
 * InputField, and EndPartyNameChange hides it, copies its text to the PartyName label, stores it
 * in the Party table and shows the label and button again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyNameChange : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    public void BeginPartyNameChange(){
		gameObject.transform.parent.Find ("InputField").GetComponent<InputField>().gameObject.SetActive(true);
	}
	
    public void EndPartyNameChange() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip") ;
		gameObject.transform.parent.Find ("InputField").GetComponent<InputField>().gameObject.SetActive(false);
	    string tmpName = string.Empty + gameObject.transform.parent.Find ("InputField").GetComponent<InputField>().text;
	    // The parent's name must parse as an int party id, or int.Parse throws.
	    int partyId = int.Parse(gameObject.transform.parent.name);
		gameObject.transform.parent.FindChild ("PartyName").GetComponent<Text>().text = string.Empty+tmpName;
	    // Doubling single quotes keeps a name such as "Bob's" inside the SQL string literal.
	    string query = "update Party set name='" + tmpName.Replace("'", "''") + "' where id=" + partyId;
	    SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
	    sqlDB.ExecuteQuery( query );
		gameObject.transform.parent.Find ("PartyName").GetComponent<Text>().gameObject.SetActive(true);
		gameObject.transform.parent.Find ("Button").GetComponent<Button>().gameObject.SetActive(true);
    }
}
