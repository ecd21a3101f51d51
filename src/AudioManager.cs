/*
 * Plays music and effects through two AudioSources that the surviving instance adds to its own
 * object, looping the BGM one, and keeps across scene loads; any other instance destroys its
 * object in Awake. Clips load by name from Audio/BGM/ or Audio/SE/, and PlayBGM leaves a matching
 * track that is already playing.
 */
using UnityEngine;

/// <summary>
/// Background music and sound effects, kept across scene loads. Each is silent while its option
/// (General.BGM, General.SE) is 0.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
	private AudioSource bgmSource;
	private AudioSource seSource;

	void Awake ()
	{
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
		bgmSource = gameObject.AddComponent<AudioSource> ();
		bgmSource.loop = true;
		seSource = gameObject.AddComponent<AudioSource> ();
	}

	public void PlayBGM (string name)
	{
		if (General.BGM == 0) {
			return;
		}
		if (bgmSource.clip != null && bgmSource.clip.name == "Audio/BGM/" + name && bgmSource.isPlaying) {
			return;
		}
		bgmSource.clip = Resources.Load<AudioClip> ("Audio/BGM/" + name);
		bgmSource.Play ();
	}

	public void PlaySE (string name)
	{
		if (General.SE == 0) {
			return;
		}
		seSource.clip = Resources.Load<AudioClip> ("Audio/SE/" + name);
		seSource.Play ();
	}

	public void StopBGM ()
	{
		bgmSource.Stop ();
	}

	public void StopSE ()
	{
		seSource.Stop ();
	}
}
