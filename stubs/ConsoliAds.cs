// Stand-in for the ConsoliAds ad network SDK, which can't be had here: an interstitial is only logged; a
// rewarded video is logged and counts as watched to the end, so the completed event is raised; a video is
// always available.
using System;
using UnityEngine;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();
	public static event Action onRewardedVideoAdCompletedEvent;

	public void ShowInterstitial(int sceneIndex)
	{
		Debug.Log("Ad: interstitial " + sceneIndex);
	}

	public void ShowRewardedVideo(int sceneIndex)
	{
		Debug.Log("Ad: rewarded video " + sceneIndex);
		if (onRewardedVideoAdCompletedEvent != null)
			onRewardedVideoAdCompletedEvent();
	}

	public bool IsRewardedVideoAvailable(int sceneIndex)
	{
		return true;
	}
}
