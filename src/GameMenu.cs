/*
 * Drives the in-race HUD and menus as a small state machine: Escape pauses in Normal, resumes in
 * Pause and leaves to the menu in Complete. Pausing saves and zeroes Time.timeScale and pauses
 * SoundManager audio, and resuming restores both. OnEnd starts a delayed coroutine that freezes
 * time, shows the end panel, credits the race score to PlayerProfiler and offers a rewarded video
 * through RewardedAdPanelScript, which calls back OnRewardedPanelClosed. Awake sets the static
 * Instance and Start clears IsEnd for each scene.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour, IShowPromo, IShowVideo
{
	public enum State
	{
		Normal, Pause, Complete, Loading
	}

	public static GameMenu Instance;

	/// <summary>
	/// Static, so it survives scene reloads. Start clears it, and OnEnd checks it together with
	/// state so only the first end report of a race is accepted.
	/// </summary>
	public static bool IsEnd;

	public GameObject gamePanel;
	public GameObject pausePanel;
	public GameObject endPanel;
	public GameObject loadingPanel;

	public RewardedAdPanelScript VideoAdPanel;

	public Text PauseLapText;
	public Text PausePositionText;

	public GameObject WrongWayLabel;

	public Text finalLabel;
	public Text SpeedometrText;
	public Text scoresLabel;
	public Text positionLabel;

	private int scores;
	private int position;
	private int progress;

	public bool debug;
	public State state;
	public bool CanContinue = false;

	public string winMessage = "Complete";
	public string lostMessage = "Complete";

	public float endDelay = 3.0f;
	float tScale = 1.0f;

	private void Awake()
	{
		Instance = this;
	}

	void Start ()
	{
		if (SoundManager.Instance)
		{
			SoundManager.Instance.SetMusicClip(SoundManager.Instance.Gameclip);
			SoundManager.Instance.MusicSource.Play();
		}

		IsEnd = false;

		// Time.timeScale is global and survives scene loads, so a restart from the frozen end
		// screen would otherwise stay at 0.
		Time.timeScale = 1f;

		CanContinue = false;
	}
	
	void Update ()
	{			
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Loading has no case, so Escape is ignored once OnMenu has started leaving the scene.
			switch (state)
			{
			case State.Pause:
				OnBack ();
				break;
			case State.Normal:
				OnPause ();
				break;
			case State.Complete:
				OnMenu ();
				break;
			}
		}
	}

	bool isLastLevel
	{
		get
		{
			return false;
		}
	}

	public void ShowWrongWayLabel(bool show)
	{
		WrongWayLabel.SetActive(show);
	}

	public void SetSpeed(int speed)
	{
		SpeedometrText.text = string.Format("{0} km/h", speed);
	}

	public void OnPause()
	{
		if (AdsManager.Instance)
		{
			AdsManager.Instance.ShowInterstitial();
		}

		if (SoundManager.Instance)
		{
			SoundManager.Instance.PauseAllAudio();
		}

		// Saved before zeroing so OnBack can restore the previous scale rather than assuming 1.
		tScale = Time.timeScale;
		Time.timeScale = 0f;

		gamePanel.SetActive(false);
		pausePanel.SetActive (true);
		state = State.Pause;

		// The pause panel copies the lap and position text once, at the moment of pausing; it is
		// not refreshed while paused.
		PauseLapText.text = GameManager.Instance.GetLapText();
		PausePositionText.text = GameManager.Instance.GetPositionText();
		GameManager.Instance.OnPause(true);

		AnalyticManager.Instance.Pause();
	}

	public void OnBack()
	{
		if (SoundManager.Instance)
		{
			SoundManager.Instance.ResumePausedAudio();
		}

		Time.timeScale = tScale;

		gamePanel.SetActive(true);
		pausePanel.SetActive (false);
		state = State.Normal;
		GameManager.Instance.OnPause(false);
	}

	public void OnRestart()
	{
		if (SoundManager.Instance)
		{
			SoundManager.Instance.ResumePausedAudio();
		}

		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void OnNextLevel()
	{
		PlayerProfiler.LoadLevels = true;
		SceneManager.LoadScene("Menu");
	}

	public void OnShop()
	{
		Application.LoadLevel("Shop");
	}

	public void OnMenu()
	{
		if (SoundManager.Instance)
		{
			SoundManager.Instance.ResumePausedAudio();
		}

		// LevelsInfo.LoadLevel handles the scene change. Meanwhile the loading panel is shown and
		// the state becomes Loading, so Escape does nothing.
		LevelsInfo.LoadLevel(0);
		state = State.Loading;

		endPanel.SetActive(false);
		pausePanel.SetActive(false);

		loadingPanel.SetActive(true);
	}

	public void OnEnd(int scores, int position)
	{
		// Rejects repeat calls. IsEnd is set at once, but state only turns Complete after
		// endDelay, so both are checked.
		if (state == State.Complete || IsEnd) {
			return;
		}

		IsEnd = true;
		// StartCoroutine runs only up to the first yield, a WaitForSeconds, so the scores and
		// position assigned below are in place before the coroutine reads them.
		StartCoroutine(WaitForEndGame(true));
		this.scores = scores;
		this.position = position;
	}

	public void ShowLostMenu()
	{
		endPanel.SetActive(true);

		scoresLabel.text = scores.ToString();
		// Position is shown out of a fixed five racers; for example, 2 gives "2/5".
		positionLabel.text = position + "/5";

		// Adds the current scores to the saved total; after OnContinue this is the doubled value.
		PlayerProfiler.Score += scores;

		if (PromoManager.Instance && !PromoManager.PromoShown)
		{
			PromoManager.Instance.ShowPromo(this);
		}
	}

	public void OnContinue()
	{
		// Example: a race score of 150 becomes 300 before ShowLostMenu displays and credits it.
		scores *= 2;
		ShowLostMenu();
	}

	/* game state actions */
	private IEnumerator WaitForEndGame(bool won)
	{
		// WaitForSeconds uses scaled time, so pausing during this delay holds back the end screen.
		yield return new WaitForSeconds(endDelay);

		state = State.Complete;

		// Freezes gameplay. After a scene change, Start here, or ShopMenu's Awake in the shop,
		// sets the scale back to 1.
		Time.timeScale = 0;

		gamePanel.SetActive(false);
		pausePanel.SetActive (false);
		endPanel.SetActive(true);

		scoresLabel.text = "+ " + scores;
		positionLabel.text = position + "/5";
		PlayerProfiler.Score += scores;

		// Offers to double the reward. The panel receives the score, and on a finished video
		// RewardedAdPanelScript adds that same amount to PlayerProfiler.Score and then calls
		// OnRewardedPanelClosed.
		VideoAdPanel.ShowPanel(RewardPanelTypes.FinishDoublePoints, this, scores);
	}

	public void CloseVideoAdPanel()
	{
		VideoAdPanel.gameObject.SetActive(false);
	}

	public void OnRewardedPanelClosed()
	{
		// Only updates the label, because the panel has already added the extra points. Example: a
		// 150-point race shows "+ 150", then "+ 300" after the video.
		scoresLabel.text = "+ " + scores * 2;
	}

	public void OnPromoClosed()
	{

	}
}
