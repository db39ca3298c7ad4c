/*
 * Sets the body material's _Color to the palette entry at index; an index outside _colors throws.
 */
using UnityEngine;

public class CarPainterScript : MonoBehaviour
{
	[SerializeField] private Material _bodyMaterial;
	[SerializeField] private Color[] _colors;

	public void SetColor(int index)
	{
		_bodyMaterial.SetColor("_Color", _colors[index]);
	}
}
