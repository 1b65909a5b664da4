/*
 * Click requests a rewarded ad; the callback returns early unless the ad finished.
 */
using UnityEngine;

public class RewardedAds : MonoBehaviour {

	public void Click()
	{
		AdsManager.ShowRewardAd(Callback);
	}

	void Callback(RewardResult showResult)
	{				
		if (showResult != RewardResult.Finished) {
			return;
		}				
	}
}
