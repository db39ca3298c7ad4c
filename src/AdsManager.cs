/*
 * Persistent singleton that wraps the Appodeal SDK for interstitial and rewarded video ads. Start
 * initialises both ad types and registers this object for rewarded-video callbacks.
 * ShowRewardedVideo remembers which RewardedAdPanelScript asked, so the finished callback can hand
 * the reward to that panel. Both rewarded videos and interstitials are shown only if one is
 * already loaded.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

using UnityEngine;

public class AdsManager : MonoBehaviour, IRewardedVideoAdListener
{
	/// <summary>
	/// Points granted for the NotEnough and AddPoints reward types in RewardedAdPanelScript.
	/// </summary>
	public const int RewardPoints = 500;
	public static AdsManager Instance;

	public string AppKey;

	private RewardedAdPanelScript _lastRequester;

	private void Awake()
	{
		if (!Instance)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	private void Start()
	{
		Appodeal.initialize(AppKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
		Appodeal.setRewardedVideoCallbacks(this);
	}

	public void ShowRewardedVideo(RewardedAdPanelScript requester)
	{
		_lastRequester = requester;
	    AnalyticManager.Instance.RewardRequested();

		if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
		{
			Appodeal.show(Appodeal.REWARDED_VIDEO);

			AnalyticManager.Instance.RewardShown();
		}
	}

	public void ShowInterstitial()
	{
		if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
		{
			Appodeal.show(Appodeal.INTERSTITIAL);
		}
	}

	public void onRewardedVideoLoaded(){}
	public void onRewardedVideoFailedToLoad()	{}
	public void onRewardedVideoShown(){}

	public void onRewardedVideoFinished(int amount, string name)
	{
		// The amount and name supplied by the SDK are ignored; the requesting panel decides the
		// reward.
		_lastRequester.OnVideoFinished();
        AnalyticManager.Instance.RewardedVideoFinishedCallback();
    }

	public void onRewardedVideoClosed(){}
}
