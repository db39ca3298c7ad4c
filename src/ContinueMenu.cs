/*
 * Two-step dialog that resets to its first panel whenever it is enabled; the video button swaps to
 * the second panel. Cancel and Continue hand off to GameMenu, and Continue doubles the score
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueMenu : MonoBehaviour
{
	public Button VideoAdButton;
	public Button CancelButton;
	public Button ContinueButton;

	public GameObject FirstPanel;
	public GameObject SecondPanel;

	private void OnEnable()
	{
		FirstPanel.SetActive(true);
		SecondPanel.SetActive(false);
	}

	private void Start()
	{
		VideoAdButton.onClick.AddListener(OnVideoAd);
		CancelButton.onClick.AddListener(GameMenu.Instance.ShowLostMenu);
		ContinueButton.onClick.AddListener(GameMenu.Instance.OnContinue);
	}

	private void OnVideoAd()
	{
		FirstPanel.SetActive(false);
		SecondPanel.SetActive(true);
	}
}
