/*
 * Reports game events as Unity Analytics custom events from one object kept across scene loads.
 * Awake keeps the first instance as Instance; a later copy, such as one from a reloaded menu,
 * destroys its own GameObject. The reward-panel events carry the panel type as their one
 * parameter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticManager : MonoBehaviour
{
	public static AnalyticManager Instance;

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

	public void RewardRequested()
	{
		Analytics.CustomEvent("RewardRequested");
	}

	public void RewardShown()
	{
		Analytics.CustomEvent("RewardShown");
	}

	public void RewardedVideoFinishedCallback()
	{
		Analytics.CustomEvent("RewardedVideoFinished");
	}

	public void Pause()
	{
		Analytics.CustomEvent("Pause");
	}

	public void PromoClick()
	{
		Analytics.CustomEvent("PromoClick");
	}

	public void PromoClose()
	{
		Analytics.CustomEvent("PromoClose");
	}

	public void NoInternetShown()
	{
		Analytics.CustomEvent("NoInternetShown");
	}

	public void RewardPanelShown(RewardPanelTypes type)
	{
		Analytics.CustomEvent("RewardPanelShown", new Dictionary<string, object> { { "type", type } });
	}

	public void RewardTypeRequested(RewardPanelTypes type)
	{
		Analytics.CustomEvent("RewardTypeRequested", new Dictionary<string, object> { { "type", type } });
	}
}
