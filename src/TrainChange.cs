/*
 * Steps the training-hero id left or right, clamped to 1..63, copies it to Heros.TrainID and swaps
 * the TrainHero object's sprite and animation frames to that hero's sheet.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainChange : MonoBehaviour {
	/// <summary>
	/// Shared and static, starting at 0, so the first right press gives 1 and a left press is
	/// raised to 1.
	/// </summary>
	public static int TrainHero;
	int Wait = 0,
		Damage = 1,
		Dying = 2,
		Move = 3,
		Attack1 = 4,
		Attack2 = 5,
		Attack3 = 6,
		Magic = 7,
		Win = 8,
		Avoid = 9,
		Nothing = 10,
		Die = 11,
		Forward = 12,
		Left = 13,
		Right = 14,
		Back = 15;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ChangeTrainHeroL(){
		ChangeTrainHero(0);
	}

	public void ChangeTrainHeroR(){
		ChangeTrainHero(1);
	}
	
	void ChangeTrainHero(int flg){
		if(flg==0){
			TrainHero --;
			if(TrainHero < 1){
				TrainHero = 1;
			}
		}else{
			TrainHero ++;
			if(TrainHero > 63){
				TrainHero = 63;
			}
		}

		Heros.TrainID = TrainHero;

		GameObject ChangeHero = GameObject.Find("TrainHero");
		SpriteRenderer renderer = ChangeHero.GetComponent<SpriteRenderer>();
		Sprite sprite = Resources.Load<Sprite>("sprite/hero/"+Heros.TrainID);
		renderer.sprite = sprite;
		SpriteAnimation anime = ChangeHero.GetComponent<SpriteAnimation>();
		
		Sprite[] sprites2 = Resources.LoadAll<Sprite>("sprite/hero/"+Heros.TrainID);
		anime.clips = new List<Sprite>();
		// Each state owns three consecutive sprites, so Wait (0) takes indices 0 to 2 of the
		// sheet.
		anime.clips.Add (sprites2[Wait * 3]);
		anime.clips.Add (sprites2[Wait * 3 + 1]);
		anime.clips.Add (sprites2[Wait * 3 + 2]);
	}
}
