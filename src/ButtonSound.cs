/*
 * A MonoBehaviour whose Start and Update bodies are empty, so it has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}
}
