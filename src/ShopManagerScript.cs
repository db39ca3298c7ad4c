/*
 * Refreshes the points label from the stored Score on each enable and on each Init call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManagerScript : MonoBehaviour
{
	[SerializeField] private Text _pointsText;

	private void OnEnable()
	{
		Init();
	}

	public void Init()
	{
		_pointsText.text = PlayerProfiler.Score.ToString();
	}
}
