// Stand-in for the Unity engine's services and UI, from the game's calls: not Unity. The example prints what is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f, deltaTime, fixedDeltaTime = 0.02f;
	}

	public enum KeyCode
	{
		None, Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Host.Key == key;
	}

	public enum NetworkReachability
	{
		NotReachable, ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		/// <summary>
		/// Always false in this stub; in Unity it is true when running in the editor.
		/// </summary>
		public static bool isEditor => false;
		public static NetworkReachability internetReachability => Host.Online && NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> Values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;

		public static void SetInt(string key, int value) => Values[key] = value;

		/// <summary>
		/// Values live only in memory here and Save does nothing, unlike Unity, which writes them
		/// to disk.
		/// </summary>
		public static void Save()
		{
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => (Host.Pending, Host.PendingAt) = (sceneName, Host.Frames);

		public static void LoadScene(int sceneBuildIndex) => LoadScene(Host.Scenes[sceneBuildIndex].Name);

		public static Scene GetActiveScene() => new Scene { name = Host.Scene };
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null) => Console.WriteLine("Analytics: " + customEventName + string.Concat(eventData?.Select(p => " " + p.Key + "=" + p.Value) ?? []));
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private UnityAction _calls;

		public void AddListener(UnityAction call) => _calls += call;

		public void Invoke() => _calls?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f);

		/// <summary>
		/// Does nothing in this stub; Unity resizes the image to its sprite's size.
		/// </summary>
		public void SetNativeSize()
		{
		}
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
