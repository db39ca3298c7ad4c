/*
 * Shows one achievement's sprite and title, fully opaque when reached and at half opacity
 * otherwise; only the alpha channel changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveItem : MonoBehaviour
{
	[SerializeField] private Image _image;
	[SerializeField] private Text _text;

	public void Initialize(Sprite image, string title, bool isReached)
	{
		_image.sprite = image;
		_text.text = title;

		SetState(isReached);
	}

	public void SetState(bool isReached)
	{
		var color = _image.color;
		color.a = isReached ? 1f : 0.5f;
		_image.color = color;
	}
}
