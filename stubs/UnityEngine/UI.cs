// Stand-in for Unity's UI and events, written from the game's calls: not Unity. The example prints what would be drawn.
namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private UnityAction _calls;

		public void AddListener(UnityAction call)
		{
			_calls += call;
		}

		public void Invoke()
		{
			_calls?.Invoke();
		}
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

		public void SetNativeSize()
		{
		}
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
