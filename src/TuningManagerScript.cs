/*
 * Refreshes the points label from the stored Score on enable and on each OnVideoAdShown call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TuningManagerScript : MonoBehaviour
{
	[SerializeField] private Text _pointsText;

	private void OnEnable()
	{
		OnVideoAdShown();
	}

	public void OnVideoAdShown()
	{
		_pointsText.text = PlayerProfiler.Score.ToString();
	}
}
