/*
 * Title screen. Start plays the title BGM and writes a fixed label into Canvas/textVersion. Each
 * tap is tested against 2D colliders, and a tap on the object named "bg" loads main and plays
 * "se_yes". The Android helpers read the app's versionName through JNI calls.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Data;//追加
using Mono.Data.Sqlite;//追加

public class title:MonoBehaviour {

	void Start() {
		string baseVersion = "示例工作室\r\r";
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM ("bgm_title");

		GameObject.Find("Canvas/textVersion").GetComponent<Text>().text = baseVersion;
	}

	// Update is called once per frame
    void Update()
    {
		//画面をタップした時
		if(Input.GetMouseButtonDown(0))
		{
			//タップしたところにある2Dコライダーを取り出す
			UnityEngine.Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// OverlapPoint returns a collider at that world point, or null when there is none.
			Collider2D collider = Physics2D.OverlapPoint(position);
		
			//タップしたところにあるコライダー情報が入っている時
			if (collider != null)
			{
				//コライダーからオブジェクトのトランスフォームを、トランスフォームからゲームオブジェクトを取り出して
				GameObject obj = collider.transform.gameObject;
				// Only a tap on the background object starts the game; other colliders are
				// ignored.
				if (obj.name == "bg")
				{
                    SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("main",0.2f);
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_yes");
				}
			}
		}
	}

	/// <summary>
	/// バージョン情報を取得する
	/// </summary>
	private string GetAppVersionName_Android()
	{
	    AndroidJavaObject packageInfo = GetPackageInfo();
	    string versionName = packageInfo.Get<string>("versionName");
	    return versionName;
	}
	
	private AndroidJavaObject GetPackageInfo(){
		AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The call chain goes UnityPlayer.currentActivity, then the application context, then
		// PackageManager, then getPackageInfo for this package with GET_ACTIVITIES. It works only
		// in an Android runtime.
		AndroidJavaObject context = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getApplicationContext");
		AndroidJavaObject packageManager = context.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>(
		    "getPackageInfo", context.Call<string>("getPackageName"), packageManager.GetStatic<int>("GET_ACTIVITIES"));
		return packageInfo;
	}
}
