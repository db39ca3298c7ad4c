/*
 * Keeps one music holder across scene loads, and later copies destroy their own GameObject. Pause
 * and resume flip the global AudioListener.pause, which affects every source, not only
 * MusicSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public AudioClip Gameclip;
	public AudioSource MusicSource;

	private void Awake()
	{
		if (!Instance)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	public void SetMusicClip(AudioClip clip)
	{
		MusicSource.clip = clip;
	}

	public void PauseAllAudio()
	{
		AudioListener.pause = true;
	}

	public void ResumePausedAudio()
	{
		AudioListener.pause = false;
	}
}
