/*
 * Controls the shop scene: it switches between the shop and tuning panels and shows the equipped
 * car through CarContainer. Start opens tuning instead of the shop when PlayerProfiler.ShowTuning
 * is set, then clears the flag so it applies only once. Playing or tuning needs an equipped car;
 * otherwise the no-car panel replaces the middle panel. It also opens the rewarded-video panel for
 * points and, once a reward is granted, refreshes whichever panel is current.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopMenu : MonoBehaviour, IShowVideo
{
	public static ShopMenu Instance;

	private ShopMenuState _state;

	public GameObject ShopPanel;
	private ShopManagerScript _shopManager;

	public GameObject TuningPanel;
	private TuningManagerScript _tuningManager;

	public GameObject NoCarPanel;
	public GameObject ShopMidPanel;

	public CarContainerScript CarContainer;
	private GameObject _currentCar;

	public RewardedAdPanelScript VideoAdPanel;

	private void Awake()
	{
		Instance = this;
		// Time.timeScale is global across scenes, and GameMenu leaves it at 0 when a race is
		// paused or ends, so it is reset here.
		Time.timeScale = 1f;

		_shopManager = ShopPanel.GetComponent<ShopManagerScript>();
		_tuningManager = TuningPanel.GetComponent<TuningManagerScript>();
	}

	private void Start()
	{
		if (PlayerProfiler.ShowTuning)
		{
			SetState(ShopMenuState.Tuning);
			PlayerProfiler.ShowTuning = false;
		}
		else
		{
			SetState(ShopMenuState.Shop);
		}
		
		// Shows the car returned by PlayerProfiler.GetEquipedItem(0); SetCarColor works on the
		// resulting _currentCar.
		SetCar(PlayerProfiler.GetEquipedItem(0));
	}

	private void SetState(ShopMenuState state)
	{
		_state = state;

		switch (_state)
		{
			case ShopMenuState.Shop:
				ShopPanel.SetActive(true);
				TuningPanel.SetActive(false);
				break;
			case ShopMenuState.Tuning:
				ShopPanel.SetActive(false);
				TuningPanel.SetActive(true);
				break;
		}
	}

	public void SetCar(int index)
	{
		_currentCar = CarContainer.SetCar(index);
	}

	public void SetCarColor(int colorIndex)
	{
		_currentCar.GetComponent<CarPainterScript>().SetColor(colorIndex);
	}

	public void ShowNoCarPanel(bool show)
	{
		NoCarPanel.SetActive(show);
		ShopMidPanel.SetActive(!show);
	}

	public void OnBack()
	{
		SceneManager.LoadScene("Menu");
	}

	public void OnPlay()
	{
		if (!PlayerProfiler.IsCarEquiped)
		{
			ShowNoCarPanel(true);
			return;
		}

		// Same hand-off as GameMenu.OnNextLevel: set LoadLevels, then load the Menu scene.
		PlayerProfiler.LoadLevels = true;
		SceneManager.LoadScene("Menu");
	}

	public void ShowTuning()
	{
		if (!PlayerProfiler.IsCarEquiped)
		{
			ShowNoCarPanel(true);
			return;
		}

		SetState(ShopMenuState.Tuning);
	}

	public void OnVideoAdCancel()
	{
		VideoAdPanel.gameObject.SetActive(false);

		switch (_state)
		{
			case ShopMenuState.Shop:
				ShopPanel.SetActive(true);
				break;
			case ShopMenuState.Tuning:
				TuningPanel.SetActive(true);
				break;
		}
	}

	public void NotEnoughPoints()
	{
		VideoAdPanel.ShowPanel(RewardPanelTypes.NotEnough, this);
	}

	public void AddPoints()
	{
		VideoAdPanel.ShowPanel(RewardPanelTypes.AddPoints, this);
	}

	/// <summary>
	/// RewardedAdPanelScript calls this after adding the reward, so the shop or tuning manager
	/// re-initialises with the changed score.
	/// </summary>
	public void OnRewardedPanelClosed()
	{
		switch (_state)
		{
			case ShopMenuState.Shop:
				_shopManager.Init();
				break;

			case ShopMenuState.Tuning:
				_tuningManager.OnVideoAdShown();
				break;
		}
	}
}
