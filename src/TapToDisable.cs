/*
 * Hides the no-car panel and restores the shop's middle panel through ShopMenu.Instance.
 */
using UnityEngine;

public class TapToDisable : MonoBehaviour
{
	public void OnClick()
	{
		ShopMenu.Instance.ShowNoCarPanel(false);
	}
}
