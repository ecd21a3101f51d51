using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class Score : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    gameObject.transform.FindChild ("txtGold").GetComponent<Text>().text="" +General.StringFormat(General.Money);
		gameObject.transform.FindChild ("txtExp").GetComponent<Text>().text  ="" +General.StringFormat(General.Exp);
	}

}
