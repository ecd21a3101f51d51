/*
 * Toggle handlers that store the BGM, SE, push and special-attack-skip flags in General as 1 or 0,
 * read from the Toggle on this same GameObject. Each handler then calls General.SavePrefs. Update
 * shows the play time.
 */
using System;
using System.Numerics;

using UnityEngine;
using UnityEngine.UI;

using System.Data;//追加
using Mono.Data.Sqlite;//追加

public class options : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Time since General.GameStart, for example 1 day 2 hours 3 minutes 4 seconds. Days is
        // unbounded, while the other parts wrap at their unit.
        TimeSpan playTime = DateTime.Now - General.GameStart;
        GameObject.Find("startdate").GetComponent<Text>().text = "" + playTime.Days + "日 " + playTime.Hours + "时间\r" + playTime.Minutes + "分 " + playTime.Seconds + "秒";
	}

    public void BGMon() {
        if (this.gameObject.GetComponent<Toggle>().isOn) {
            General.BGM = 1;
        } else {
            General.BGM = 0;
            // Turning BGM off also stops the playing track; turning it on only sets the flag.
            SingletonMonoBehaviour<AudioManager>.Instance.StopBGM();
        }
        General.SavePrefs();
    }

    public void SEon() {
        if (this.gameObject.GetComponent<Toggle>().isOn) {
            General.SE = 1;
         } else {
             General.SE = 0;
             // Turning SE off likewise calls StopSE.
             SingletonMonoBehaviour<AudioManager>.Instance.StopSE();
        }
        General.SavePrefs();
    }

    public void PushOn(){
        if (this.gameObject.GetComponent<Toggle>().isOn)
        {
            General.Push = 1;
        }
        else
        {
            General.Push = 0;
        }
        General.SavePrefs();
    }

	public void spOn()
	{
		if (this.gameObject.GetComponent<Toggle>().isOn)
		{
			General.Spattack_Skip = 1;
		}
		else
		{
            General.Spattack_Skip = 0;
		}
		General.SavePrefs();
	}
}
