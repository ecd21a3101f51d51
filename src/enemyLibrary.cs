/*
 * Shows a floor-by-floor enemy catalogue driven by one slider that holds the 1-based floor number.
 * The left and right buttons step the slider by one within 1 to 561. Like Start, which opens on
 * floor 1, they call SliderValueChange, which loads that floor's sprite and fills the text fields
 * from the General tables.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics ;

public class enemyLibrary : MonoBehaviour {

    // Use this for initialization
    void Start () {
        GameObject.Find ( "Canvas/GameObject/Slider" ).GetComponent<Slider>().value = 1;
        SliderValueChange ();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void monChangeL () {
        float sliderValue = GameObject.Find ( "Canvas/GameObject/Slider" ).GetComponent<Slider>().value;
        sliderValue--;
        // Clamped at 1 because SliderValueChange subtracts one to index the 0-based tables.
        if ( sliderValue <= 0 ) {
            sliderValue = 1 ;
        }
        GameObject.Find ( "Canvas/GameObject/Slider" ).GetComponent<Slider>().value = sliderValue ;
        SliderValueChange ();
    }

    public void monChangeR () {
        float sliderValue = GameObject.Find ( "Canvas/GameObject/Slider" ).GetComponent<Slider>().value;
        sliderValue++;
        if ( sliderValue > 561 ) {
            sliderValue = 561 ;
        }
        GameObject.Find ( "Canvas/GameObject/Slider" ).GetComponent<Slider>().value = sliderValue ;
        SliderValueChange ();
    }

    public void SliderValueChange () {
        // The float value is parsed from its text form, which relies on the slider holding whole
        // numbers, as the buttons keep it.
        int floor = int.Parse ( "" + GameObject.Find ( "Canvas/GameObject/Slider" ).GetComponent<Slider>().value );
        floor -- ;

        Image img = GameObject.Find ( "Canvas/GameObject/Image" ).GetComponent<Image>() ;
        img.sprite = General.EnemySprite[floor];
        img.SetNativeSize();

        // Floors whose EnemyOpen entry is 1 show full data; the others show a black silhouette and
        // ??? placeholders.
        if ( General.EnemyOpen[floor] == 1 ) {
            img.color = Color.white;
            GameObject.Find("Canvas/GameObject/monID").GetComponent<Text>().text = "楼层:\r\r\r" + (floor + 1) ;
            GameObject.Find("Canvas/GameObject/monHP").GetComponent<Text>().text = "基本HP:" + General.EnemyHP[floor];
            GameObject.Find("Canvas/GameObject/monDOWN").GetComponent<Text>().text = "击倒数:\r" + General.StringFormat ( General.EnemyDown[floor] );
            GameObject.Find("Canvas/GameObject/monGold").GetComponent<Text>().text = "基本Gold:" + General.StringFormat(General.EnemyPay[floor]);
            // The Exp shown is Pay/10 times (Down times Rank), plus Pay/10: pay 500 with 3 downs
            // at rank 2 gives 50*6 + 50 = 350.
            GameObject.Find("Canvas/GameObject/monExp").GetComponent<Text>().text = "基本Exp:" + General.StringFormat(((General.EnemyPay[floor] / 10) * (General.EnemyDown[floor] * General.EnemyRank[floor])) + (General.EnemyPay[floor] / 10));
            GameObject.Find("Canvas/GameObject/monRank").GetComponent<Text>().text = "等级:\r" + General.EnemyRank[floor];
        } else {
            img.color = Color.black;
            GameObject.Find("Canvas/GameObject/monID").GetComponent<Text>().text = "楼层:\r\r\r" + (floor + 1);
            GameObject.Find("Canvas/GameObject/monHP").GetComponent<Text>().text = "基本HP:???";
            GameObject.Find("Canvas/GameObject/monDOWN").GetComponent<Text>().text = "击倒数:???\r";
            GameObject.Find("Canvas/GameObject/monGold").GetComponent<Text>().text = "基本Gold:???";
            GameObject.Find("Canvas/GameObject/monExp").GetComponent<Text>().text = "基本Exp:???";
            GameObject.Find("Canvas/GameObject/monRank").GetComponent<Text>().text = "等级:???\r";
        }
    }

}
