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
        int facilityValue = int.Parse ( "" + GameObject.Find ( "Canvas/GameObject/Slider" ).GetComponent<Slider>().value );
        facilityValue -- ;

        Image img = GameObject.Find ( "Canvas/GameObject/Image" ).GetComponent<Image>() ;
        img.sprite = General.EnemySprite[facilityValue];
        img.SetNativeSize();

        if ( General.EnemyOpen[facilityValue] == 1 ) {
            img.color = Color.white;
            GameObject.Find("Canvas/GameObject/monID").GetComponent<Text>().text = "楼层:\r\r\r" + (facilityValue + 1) ;
            GameObject.Find("Canvas/GameObject/monHP").GetComponent<Text>().text = "基本HP:" + General.EnemyHP[facilityValue];
            GameObject.Find("Canvas/GameObject/monDOWN").GetComponent<Text>().text = "击倒数:\r" + General.StringFormat ( (BigInteger)General.EnemyDown[facilityValue] );
            GameObject.Find("Canvas/GameObject/monGold").GetComponent<Text>().text = "基本Gold:" + General.StringFormat(General.EnemyPay[facilityValue]);
            GameObject.Find("Canvas/GameObject/monExp").GetComponent<Text>().text = "基本Exp:" + General.StringFormat(((General.EnemyPay[facilityValue] / 10) * (General.EnemyDown[facilityValue] * General.EnemyRank[facilityValue])) + (General.EnemyPay[facilityValue] / 10));
            GameObject.Find("Canvas/GameObject/monRank").GetComponent<Text>().text = "等级:\r" + General.EnemyRank[facilityValue];
        } else {
            img.color = Color.black;
            GameObject.Find("Canvas/GameObject/monID").GetComponent<Text>().text = "楼层:\r\r\r" + (facilityValue + 1);
            GameObject.Find("Canvas/GameObject/monHP").GetComponent<Text>().text = "基本HP:???";
            GameObject.Find("Canvas/GameObject/monDOWN").GetComponent<Text>().text = "击倒数:???\r";
            GameObject.Find("Canvas/GameObject/monGold").GetComponent<Text>().text = "基本Gold:???";
            GameObject.Find("Canvas/GameObject/monExp").GetComponent<Text>().text = "基本Exp:???";
            GameObject.Find("Canvas/GameObject/monRank").GetComponent<Text>().text = "等级:???\r";
        }
    }

}
