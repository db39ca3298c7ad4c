// The host's side of the engine stand-in, not Unity's: what the example and the tests call to play the engine's part,
// scenes registered by name and build index, the player loop run a frame at a time, the network switch, the world's reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal static readonly List<GameObject> Roots = new List<GameObject>();
		internal static readonly List<Routine> Routines = new List<Routine>();
		internal static readonly List<(string Name, Action Build)> Scenes = new List<(string, Action)>();
		internal static string Scene, Pending;
		internal static int Frames, PendingAt;
		internal static KeyCode Key;
		private static bool _building;
		private static float _fixedClock;

		public static bool Online = true;

		public static void Register(string name, Action build)
		{
			Scenes.Add((name, build));
		}

		public static void Load(string name)
		{
			Pending = name;
			PendingAt = Frames - 1;
		}

		public static void Reset()
		{
			Roots.ToList().ForEach(Object.Destroy);
			Routines.Clear();
			Scenes.Clear();
			PlayerPrefs.Values.Clear();
			Time.timeScale = 1f;
			AudioListener.pause = false;
			Online = true;
			Pending = null;
		}

		public static void Frame(float seconds, KeyCode key = KeyCode.None)
		{
			if (Pending != null && PendingAt < Frames)
			{
				Roots.Where(r => !r.Kept).ToList().ForEach(Object.Destroy);
				Scene = Pending;
				Pending = null;
				_building = true;
				Scenes.First(s => s.Name == Scene).Build();
				_building = false;
			}
			Key = key;
			Time.deltaTime = seconds * Time.timeScale;
			Roots.ToList().ForEach(Wake);
			foreach (var behaviour in Behaviours().Where(b => !b.Started))
			{
				behaviour.Started = true;
				Call(behaviour, "Start");
			}
			for (_fixedClock += Time.deltaTime; _fixedClock > Time.fixedDeltaTime * 0.999f; _fixedClock -= Time.fixedDeltaTime)
			{
				Behaviours().ToList().ForEach(b => Call(b, "FixedUpdate"));
				foreach (var body in Object.FindObjectsOfType<Rigidbody>())
				{
					body.transform.position += body.velocity * Time.fixedDeltaTime;
				}
			}
			Behaviours().ToList().ForEach(b => Call(b, "Update"));
			Routines.ToList().ForEach(r => r.Step());
			Key = KeyCode.None;
			Frames++;
		}

		public static IEnumerable<GameObject> All(GameObject root = null)
		{
			return root == null ? Roots.ToList().SelectMany(r => All(r)) : new[] { root }.Concat(root.transform.Children.ToList().SelectMany(c => All(c)));
		}

		public static GameObject Find(string name)
		{
			return All().FirstOrDefault(g => g.name == name);
		}

		public static IEnumerable<FieldInfo> Fields(Type type)
		{
			return type == null ? Enumerable.Empty<FieldInfo>() : type.GetFields(Declared).Concat(Fields(type.BaseType));
		}

		public static void Set(object target, string field, object value)
		{
			Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
		}

		public static void Try(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				var inner = (e as TargetInvocationException)?.InnerException ?? e;
				Console.WriteLine("Exception: " + inner.GetType().Name + ": " + inner.Message);
			}
		}

		internal static void Call(MonoBehaviour behaviour, string name)
		{
			for (var type = behaviour.GetType(); behaviour && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				var method = type.GetMethod(name, Declared, null, Type.EmptyTypes, null);
				if (method != null)
				{
					Try(() => method.Invoke(behaviour, null));
					return;
				}
			}
		}

		internal static void Wake(GameObject target)
		{
			var active = target.activeInHierarchy;
			foreach (var behaviour in target.Components.OfType<MonoBehaviour>().ToList())
			{
				if (_building || !active)
				{
					behaviour.Enabled = false;
					continue;
				}
				if (!behaviour.Awoken)
				{
					behaviour.Awoken = true;
					Call(behaviour, "Awake");
				}
				if (!behaviour.Enabled && behaviour.enabled)
				{
					behaviour.Enabled = true;
					Call(behaviour, "OnEnable");
				}
			}
			target.transform.Children.ToList().ForEach(Wake);
		}

		private static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled);
		}

		internal class Routine
		{
			internal MonoBehaviour Owner;
			internal IEnumerator Body;
			internal float Wait;
			internal bool Invoked;

			internal void Step()
			{
				Routines.Remove(this);
				if (!Owner || !Invoked && !Owner.gameObject.activeInHierarchy)
				{
					return;
				}
				if ((Wait -= Time.deltaTime) > 0f)
				{
					Routines.Add(this);
					return;
				}
				Try(() =>
				{
					if (Body.MoveNext())
					{
						Wait = (Body.Current as WaitForSeconds)?.Seconds ?? 0f;
						Routines.Add(this);
					}
				});
			}
		}
	}
}
