/*
 * Drains General.TapPower by 1 at an interval that gets shorter as the power rises. Every frame it
 * writes the value to a slider and to a percent label.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Data;//追加
using Mono.Data.Sqlite;//追加

public class powerguage : MonoBehaviour {

    Text powers;
	float counter;
	float timer = 1;
	// Use this for initialization
	void Start () {
        powers = GameObject.Find("BattleCanvas/BattleScroll/content/0/TapPower").GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// The interval bands are 0.7s up to 10, then 0.6, 0.5, 0.4 and 0.3 for each further band
		// of 10, and 0.2s above 50. For example, power 35 loses 1 every 0.4s.
		if(General.TapPower <= 10)
		{
			timer = 0.7f;
		}
		else if(General.TapPower <= 20 && General.TapPower > 10)
		{
			timer = 0.6f;
		}
		else if(General.TapPower <= 30 && General.TapPower > 20)
		{
			timer = 0.5f;
		}
		else if(General.TapPower <= 40 && General.TapPower > 30)
		{
			timer = 0.4f;
		}
		else if(General.TapPower <= 50 && General.TapPower > 40)
		{
			timer = 0.3f;
		}
		else
		{
			timer = 0.2f;
		}

		// After each step the counter goes back to 0, dropping any leftover time, and the power is
		// held at 0 or above.
		counter += Time.deltaTime;

		if(counter >= timer)
		{
			General.TapPower -= 1;
			if(General.TapPower < 0)
			{
				General.TapPower = 0;
			}
			counter = 0;
		}
		GameObject.Find("BattleCanvas/BattleScroll/content/0/Slider").GetComponent<Slider>().value = General.TapPower;

		float show = General.TapPower;
		powers.text = "攻击 +\r" + show + "%";
	}
}
