/*
 * Player state shared across scenes: two in-memory flags plus values kept in PlayerPrefs. Score
 * saves on each set, and an achievement counts when Achieve<index> holds 1. With no Equiped0 key,
 * GetEquipedItem gives 0, so IsCarEquiped is true.
 */
using UnityEngine;

public static class PlayerProfiler
{
	public static bool LoadLevels;
	public static bool ShowTuning;

	public static int Score
	{
		get { return PlayerPrefs.GetInt("Score", 0); }
		set
		{
			PlayerPrefs.SetInt("Score", value);
			PlayerPrefs.Save();
		}
	}

	public static bool IsCarEquiped
	{
		get { return GetEquipedItem(0) >= 0; }
	}

	public static bool GetAchieve(int index)
	{
		return PlayerPrefs.GetInt("Achieve" + index, 0) == 1;
	}

	public static void SetAchieve(int index)
	{
		PlayerPrefs.SetInt("Achieve" + index, 1);
		PlayerPrefs.Save();
	}

	public static int GetEquipedItem(int category)
	{
		return PlayerPrefs.GetInt("Equiped" + category, 0);
	}
}
