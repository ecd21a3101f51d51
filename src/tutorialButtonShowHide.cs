using UnityEngine;
using UnityEngine.UI;

using System.Data;//追加
using Mono.Data.Sqlite;//追加

public class tutorialButtonShowHide : MonoBehaviour {
    public int showStatus = 0;

	// Use this for initialization
	void Start () {
        showStatus = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
