/*
 * Level-select button. On Start it reads its lock state and shows the lock and buy objects when
 * locked; a click loads the level through MainMenu only when unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
	public int levelID;
	public bool unlocked;
	public GameObject LockObject;
	public bool useStars;

	private Button _levelButton;

	public GameObject BuyButton;

	void Start()
	{
		_levelButton = GetComponent<Button>();
		_levelButton.onClick.AddListener(OnClick);
		GetLevelInfo();
	}

	public void GetLevelInfo()
	{
		// IDs of 1 or lower are always unlocked without consulting LevelsInfo.
		if (levelID > 1)
		{
			unlocked = LevelsInfo.GetStatus(levelID);
		}
		else
		{
			unlocked = true;
		}

		LockObject.SetActive(!unlocked);
		BuyButton.SetActive(!unlocked);
	}

	private void OnClick()
	{
		if (unlocked)
		{
			MainMenu.Instance.LoadLevel(levelID);
		}
	}
}
