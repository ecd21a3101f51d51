/*
 * At Start, finds four Toggles under Canvas and turns each on when its General setting (BGM, SE,
 * Push or Spattack_Skip) equals 1.
 */
using System.Numerics;

using UnityEngine;
using UnityEngine.UI;

using System.Data;//追加
using Mono.Data.Sqlite;//追加

public class option : MonoBehaviour {

    Toggle BGM;
    Toggle SE;
    Toggle PUSH;
	Toggle SPAttack_Skip;
    
    // Use this for initialization
	void Start () {
        BGM = GameObject.Find("Canvas/BGM").GetComponent<Toggle>();
        SE = GameObject.Find("Canvas/SE").GetComponent<Toggle>();
        PUSH = GameObject.Find("Canvas/PUSH").GetComponent<Toggle>();
		SPAttack_Skip = GameObject.Find ("Canvas/SPATTTACK").GetComponent<Toggle>();
	
        // Any value other than 1, not only 0, shows the toggle off.
        if (General.BGM == 1) {
            BGM.isOn = true;
        } else {
            BGM.isOn = false;
        }

        if (General.SE == 1) {
            SE.isOn = true;
        } else {
            SE.isOn = false;
        }

        if (General.Push == 1)
        {
            PUSH.isOn = true;
        }
        else
        {
            PUSH.isOn = false;
        }

		// The Spattack_Skip toggle is found at Canvas/SPATTTACK, with that spelling.
		if (General.Spattack_Skip == 1)
		{
			SPAttack_Skip.isOn = true;
		}
		else
		{
			SPAttack_Skip.isOn = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
