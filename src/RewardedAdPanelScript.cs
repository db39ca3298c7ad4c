/*
 * Reusable reward panel. ShowPanel records the reward type, the requester and an optional point
 * amount, fills in the localized title and body for that type, and shows itself. Its ad button
 * asks AdsManager for a rewarded video. AdsManager then calls OnVideoFinished on the last panel
 * that asked, which credits PlayerProfiler.Score and notifies the requester through
 * OnRewardedPanelClosed.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedAdPanelScript : MonoBehaviour
{
	protected RewardPanelTypes _rewardType;
	protected IShowVideo _requester;
	/// <summary>
	/// Used only for FinishDoublePoints, where the caller passes the race score; it defaults to 0.
	/// </summary>
	protected int _rewardPoints;

	public Text PanelTitle;
	public Text PanelText;
	public GameObject NoInternetPanel;

	public virtual void ShowPanel(RewardPanelTypes type, IShowVideo requester, int rewardPoints = 0)
	{
	    _requester = requester;

		_rewardType = type;
		_rewardPoints = rewardPoints;

		switch (_rewardType)
		{
			case RewardPanelTypes.NotEnough:
				PanelTitle.text = LocalizationManager.GetText(LocalizationManager.TextItems.NotEnoughPoints);
				PanelText.text = LocalizationManager.GetText(LocalizationManager.TextItems.NotEnoughtPointsText);
				break;
			case RewardPanelTypes.AddPoints:
				PanelTitle.text = LocalizationManager.GetText(LocalizationManager.TextItems.AdditionalPoints);
				PanelText.text = LocalizationManager.GetText(LocalizationManager.TextItems.AdditionalPointsText);
				break;
			case RewardPanelTypes.FinishDoublePoints:
				PanelTitle.text = LocalizationManager.GetText(LocalizationManager.TextItems.DoublePoints);
				PanelText.text = LocalizationManager.GetText(LocalizationManager.TextItems.DoublePointsText);
				break;
		}

		gameObject.SetActive(true);

		AnalyticManager.Instance.RewardPanelShown(_rewardType);
	}

	public void OnAdClick()
	{
	    if (Application.internetReachability == NetworkReachability.NotReachable)
	    {
	        NoInternetPanel.SetActive(true);
	        // Invoke looks the method up by name, so renaming HideNoInternetPanel silently stops
	        // the panel from hiding after 2 seconds.
	        Invoke("HideNoInternetPanel", 2f);

            AnalyticManager.Instance.NoInternetShown();

            return;
	    }

		// Without an AdsManager no video is shown, but the request is still reported to analytics.
		if (AdsManager.Instance)
		{
			AdsManager.Instance.ShowRewardedVideo(this);
		}

	    AnalyticManager.Instance.RewardTypeRequested(_rewardType);
	}

	private void HideNoInternetPanel()
	{
	    NoInternetPanel.SetActive(false);
	}

	public void OnVideoFinished()
	{
	    switch (_rewardType)
	    {
			case RewardPanelTypes.NotEnough:
				// NotEnough and AddPoints both grant the fixed AdsManager.RewardPoints (500).
				// FinishDoublePoints grants the stored score, e.g. 150 more for a 150-point race.
				PlayerProfiler.Score += AdsManager.RewardPoints;
				break;
			case RewardPanelTypes.AddPoints:
				PlayerProfiler.Score += AdsManager.RewardPoints;
				break;
			case RewardPanelTypes.FinishDoublePoints:
				PlayerProfiler.Score += _rewardPoints;
				break;
        }

        _requester.OnRewardedPanelClosed();

		gameObject.SetActive(false);
    }
}
