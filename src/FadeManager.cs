using UnityEngine;
using System.Collections;

/// <summary>
/// Scene changes with a fade, kept across scene loads. LoadLevel remembers the current scene in
/// SceneChangeList so that a screen can tell where the player came from, and ReturnLevel goes
/// back to the last one remembered.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	private float fadeAlpha = 0;
	private bool isFading = false;

	void Awake ()
	{
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	public void LoadLevel (string scene, float interval)
	{
		SceneChangeList.SceneChangeArray.Add (Application.loadedLevelName);
		LoadLevel_nonAdd (scene, interval);
	}

	public void LoadLevel_nonAdd (string scene, float interval)
	{
		if (isFading) {
			return;
		}
		StartCoroutine (TransScene (scene, interval));
	}

	public void ReturnLevel (float interval)
	{
		if (isFading) {
			return;
		}
		int last = SceneChangeList.SceneChangeArray.Count - 1;
		string scene = SceneChangeList.SceneChangeArray [last];
		SceneChangeList.SceneChangeArray.RemoveAt (last);
		LoadLevel_nonAdd (scene, interval);
	}

	private IEnumerator TransScene (string scene, float interval)
	{
		isFading = true;
		float time = 0;
		while (time <= interval) {
			fadeAlpha = time / interval;
			time += Time.deltaTime;
			yield return null;
		}
		Application.LoadLevel (scene);
		isFading = false;
		time = 0;
		while (time <= interval) {
			fadeAlpha = 1 - time / interval;
			time += Time.deltaTime;
			yield return null;
		}
		fadeAlpha = 0;
	}
}
