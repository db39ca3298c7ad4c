/*
 * Persistent singleton that holds achievement sprites and titles as parallel arrays indexed by
 * achievement number. Unlocking shows the banner, saves the unlock through PlayerProfiler and
 * brightens the matching panel item. Opening the panel rebuilds its items from these arrays.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour
{
	public static AchievementsManager Instance;

	[SerializeField] private GameObject _achievePrefab;
	[SerializeField] private AchieveBanner _banner;
	[SerializeField] private Sprite[] _achieveImages;
	[SerializeField] private string[] _achieveTexts;
	[SerializeField] private AchievePanel _achievePanel;

	public int AchievesCount { get; private set; }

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
		// The count comes from the sprite array, so _achieveTexts must hold at least as many
		// entries.
		AchievesCount = _achieveImages.Length;
	}

	public void ShowAchievementBanner(int achieveIndex)
	{
		_banner.Show(_achieveImages[achieveIndex], _achieveTexts[achieveIndex]);
		SetAchieveState(achieveIndex, true);
	}

	public void ShowAchievePanel()
	{
		_achievePanel.Initialize(AchievesCount, _achievePrefab, _achieveImages, _achieveTexts);
	}

	private void SetAchieveState(int achieveIndex, bool state)
	{
		PlayerProfiler.SetAchieve(achieveIndex);
		_achievePanel.SetAchieveState(achieveIndex, state);
	}
}
