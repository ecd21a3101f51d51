/*
 * Initializes Unity Ads with test mode off on Start, and ShowAds shows an ad with the game paused
 * only when one is ready, calling FinishAds whatever the result.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsScript : MonoBehaviour{
	void Start () {
		Advertisement.Initialize("YOUR_GAME_ID", false);
	}
	
	void Update () {
	
	}
	
	public void ShowAds(){
		if(Advertisement.IsReady()){
			ShowOptions options = new ShowOptions();
			options.pause = true;
			options.resultCallback = result => 
			{
				FinishAds();
			};
			
			Advertisement.Show (options: options);
		}
	}
	
	void FinishAds(){
	}
}
