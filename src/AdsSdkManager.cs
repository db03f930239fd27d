// Stands in for the video-ads service (cannot be had): an ad never plays to its end, so no reward
// is given.
using UnityEngine;

/// <summary>
/// The rewarded video ads of the currency shop.
/// </summary>
public class AdsSdkManager : MonoBehaviour {

	public void PlayVideoAds () {
		Debug.Log ("Ads: no ad completed");
	}
}
