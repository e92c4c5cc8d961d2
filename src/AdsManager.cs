using UnityEngine;
using StartApp;

/// <summary>
/// Shows the ads through StartApp. Made once at start and kept across scene loads.
/// </summary>
public class AdsManager : MonoBehaviour {

	public static AdsManager instance;

	void Awake(){
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	//ShowInterstitial
	public void ShowAd(){
		StartAppWrapper.showAd ();
	}

	// Rewards the player on the house screen once the video was watched.
	public void RewardedVideo(){
		if (!StartAppWrapper.showRewardedVideo (House.instance.GiveRewardLevel)) {
			House.instance.noAdsPanel.gameObject.SetActive (true);
		}
	}
}
