/*
 * Menu controller: Start reopens the level list once when PlayerProfiler.LoadLevels was set,
 * clearing the flag, and LoadLevel takes a build index.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public static MainMenu Instance;

	[SerializeField] private GameObject _levelsPanel;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		if (PlayerProfiler.LoadLevels)
		{
			PlayerProfiler.LoadLevels = false;
			_levelsPanel.SetActive(true);
		}
	}

	public void LoadLevel(int levelID)
	{
		LevelsInfo.LoadLevel(levelID);
	}
}
