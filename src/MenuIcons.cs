/*
 * Button handlers for the menu screens. Each one saves preferences through General.SavePrefs,
 * plays the confirm sound, switches music as needed and fades to its scene over 0.2 seconds. There
 * is a handler for the home, quest, hero, party, skill and other screens.
 */
using UnityEngine;

public class MenuIcons : MonoBehaviour {

	public enum Menu_State {
	  HOME = 0,QUEST = 1,HERO = 2,PARTY = 3,SKILL = 4,ETC = 5
	};

	public static Menu_State menustate;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Menu_Home() {
		General.SavePrefs();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		// The field music restarts only when coming from another scene, so pressing Home on the
		// main scene leaves the current track playing.
		if(Application.loadedLevelName=="main") {
		} else {
			SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM ("bgm_field1");
		}

		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("main", 0.2f);
	}

	public void Menu_Quest() {
		General.SavePrefs();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM ("bgm_quest");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("quest", 0.2f);
	}

	public void Menu_Hero() {
		// StatusReturn is reset to 0 before the hero screen opens.
		General.StatusReturn=0;
		General.SavePrefs();
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM ("bgm_town");

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("hero", 0.2f);
	}

	public void Menu_Party() {
		General.SavePrefs();
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM ("bgm_town");

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("party", 0.2f);
	}

	public void Menu_Skill() {
		General.SavePrefs();
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM ("bgm_town");

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("upgrade", 0.2f);
	}

	public void Menu_Etc() {
		General.SavePrefs();
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM ("bgm_town");

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("etc", 0.2f);
	}

}
