/*
 * Keeps the level's running score and lap label, and builds the lap and position texts from the
 * player car that Start finds, so text calls must come after Start. Position is 1 plus the number
 * of racers with higher Progress, so ties share a place. OnEnd hands score and position to
 * GameMenu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	[SerializeField] private Text _lapLabel;

	private PlayerCar _playerCar;
	private int _score;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		_playerCar = FindObjectOfType<PlayerCar>();
	}

	public void AddScore(int score)
	{
		_score += score;
	}

	public void ShowLapLabel()
	{
		_lapLabel.text = GetLapText();
		_lapLabel.gameObject.SetActive(true);
		Invoke("HideLapLabel", 2f);
	}

	private void HideLapLabel()
	{
		_lapLabel.gameObject.SetActive(false);
	}

	public string GetLapText()
	{
		return string.Format("Lap {0}/{1}", _playerCar.LapNumber, TrackManager.Instance.Laps);
	}

	public string GetPositionText()
	{
		return string.Format("{0}/{1}", GetPosition(), FindObjectsOfType<WaypointsTracker>().Length);
	}

	public void OnPause(bool paused)
	{
		_playerCar.SetCarSounds(!paused);
	}

	public void OnEnd()
	{
		GameMenu.Instance.OnEnd(_score, GetPosition());
	}

	private int GetPosition()
	{
		return 1 + FindObjectsOfType<WaypointsTracker>().Count(racer => racer.Progress > _playerCar.Progress);
	}
}
