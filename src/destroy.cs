/*
 * Saves the game and records a finish flag with the current time whenever play ends: on Escape
 * after the player confirms a dialog, on application quit, and when the app goes to the
 * background. Each path calls General.SavePrefs, sets finishSW to 1, stores DateTime.Now as its
 * ToBinary value in text form under finishDate, and then flushes PlayerPrefs.
 */
using UnityEngine;
using System;

public class destroy : MonoBehaviour {
    /// <summary>
	/// ダイアログ表示の有無を切り替えるフラグ
	/// </summary>
	private bool isDialogOpen ;

    void Start () {
        this.isDialogOpen = false ;
    }

    void Update() {
        // GetKey reports a held Escape on every frame, so the flag stops a second dialog from
        // opening; it is cleared only when the player declines.
        if( Input.GetKey( KeyCode.Escape ) && isDialogOpen == false ) {
			DialogManager.Instance.SetLabel( "结束了\r", "没有结束\r", "关闭\r" );
			this.isDialogOpen = true ;
			DialogManager.Instance.ShowSelectDialog(
				"需要完结放置勇者正吗？\n点击大本营键会进入睡眠模式、但是想要再开时得到加成的话完结是必须的。\r\r\r\r\r\r\r\r\r\r\r\r\r\r\r\r",
				result => {
					if( result == true ) {
						General.SavePrefs();
						PlayerPrefs.SetInt("finishSW", 1);
						DateTime dt = DateTime.Now;
						PlayerPrefs.SetString("finishDate", dt.ToBinary().ToString());
						PlayerPrefs.Save();
						Application.Quit();
					} else if( result == false ) {
						isDialogOpen = false ;
					}
				} ) ;
        }
        
    }

    void OnApplicationQuit() {
        General.SavePrefs();
        PlayerPrefs.SetInt("finishSW", 1);
        DateTime dt = DateTime.Now;
        PlayerPrefs.SetString("finishDate", dt.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    void OnApplicationPause( bool pauseStatus ) {
        // Only going to the background leaves the game; the call on resuming, and the one each
        // script gets as it starts, leave it running.
        if( !pauseStatus ) return;
        General.SavePrefs();
        PlayerPrefs.SetInt("finishSW", 1);
        DateTime dt = DateTime.Now;
        PlayerPrefs.SetString("finishDate", dt.ToBinary().ToString());
        PlayerPrefs.Save();
        Application.Quit();
        Debug.Log("finish/" + dt.ToBinary().ToString());
    }

    
}
