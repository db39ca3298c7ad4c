/*
 * Loads a level by build index; GetStatus is true only when the Level<id> key holds 1, and a
 * missing key reads as 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class LevelsInfo
{
	public static void LoadLevel(int level)
	{
		SceneManager.LoadScene(level);
	}

	public static bool GetStatus(int levelID)
	{
		return PlayerPrefs.GetInt("Level" + levelID, 0) == 1;
	}
}
