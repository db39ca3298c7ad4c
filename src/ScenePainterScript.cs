/*
 * On Awake, writes DifColor and EmissionColor into each listed material's _DiffuseColor and
 * _EmissionColor, which changes every renderer sharing those materials.
 */
using UnityEngine;

public class ScenePainterScript : MonoBehaviour
{
	public Material[] MatsToPaint;
	public Color DifColor;
	public Color EmissionColor;

	private void Awake()
	{
		foreach (var mat in MatsToPaint)
		{
			mat.SetColor("_DiffuseColor", DifColor);
			mat.SetColor("_EmissionColor", EmissionColor);
		}
	}
}
