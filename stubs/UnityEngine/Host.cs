// The host's side of the engine stand-in, not Unity's: scene loads, the player loop, the network switch, the reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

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

	public static void Register(string name, Action build) => Scenes.Add((name, build));

	public static void Load(string name) => (Pending, PendingAt) = (name, Frames - 1);

	public static void Reset()
	{
		Roots.ToList().ForEach(Object.Destroy);
		Routines.Clear();
		Scenes.Clear();
		PlayerPrefs.Values.Clear();
		Time.timeScale = 1f;
		AudioListener.pause = false;
		Online = true;
	}

	// A scene asked for in an earlier frame loads, then Awake, OnEnable, Start, FixedUpdate, Update, coroutines and Invoke.
	public static void Frame(float seconds, KeyCode key = KeyCode.None)
	{
		if (Pending != null && PendingAt < Frames)
		{
			Roots.Where(r => !r.Kept).ToList().ForEach(Object.Destroy);
			(Scene, Pending, _building) = (Pending, null, true);
			Scenes.First(s => s.Name == Scene).Build();
			_building = false;
		}
		Key = key;
		Time.deltaTime = seconds * Time.timeScale;
		Roots.ToList().ForEach(Wake);
		for (List<MonoBehaviour> starting; (starting = Behaviours().Where(b => !b.Started).ToList()).Count > 0;)
		{
			starting.ForEach(b => b.Started = true);
			starting.ForEach(b => Call(b, "Start"));
		}
		for (_fixedClock += Time.deltaTime; _fixedClock > Time.fixedDeltaTime * 0.999f; _fixedClock -= Time.fixedDeltaTime)
		{
			Behaviours().ForEach(b => Call(b, "FixedUpdate"));
			// Bodies move only by their velocity in this stub, with none of the gravity, drag or
			// collisions that Unity's physics applies.
			Active<Rigidbody>(null).ToList().ForEach(body => body.transform.position += body.velocity * Time.fixedDeltaTime);
		}
		Behaviours().ForEach(b => Call(b, "Update"));
		Routines.ToList().ForEach(r => r.Step());
		Key = KeyCode.None;
		Frames++;
	}

	public static IEnumerable<GameObject> All(GameObject root = null) => root == null ? Roots.ToList().SelectMany(All) : root.transform.Children.ToList().SelectMany(All).Prepend(root);

	public static GameObject Find(string name) => All().FirstOrDefault(g => g.name == name);

	public static IEnumerable<FieldInfo> Fields(Type type) => type == null ? new FieldInfo[0] : type.GetFields(Declared).Concat(Fields(type.BaseType));

	public static void Set(object target, string field, object value) => Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value);

	public static void Try(Action action)
	{
		try
		{
			action();
		}
		catch (Exception e)
		{
			var inner = (e as TargetInvocationException)?.InnerException ?? e;
			Console.WriteLine("Exception: " + inner.Message);
		}
	}

	internal static T[] Active<T>(GameObject root) => All(root).Where(g => g.activeInHierarchy).SelectMany(g => g.Components.OfType<T>()).ToArray();

	internal static void Call(MonoBehaviour behaviour, string name)
	{
		for (var type = behaviour.GetType(); behaviour && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			var method = type.GetMethod(name, Declared, Type.EmptyTypes);
			if (method != null)
			{
				// An IEnumerator Start or other message returns an iterator that is dropped
				// unstarted here, so its body never runs; Unity runs such a message as a
				// coroutine.
				Try(() => method.Invoke(behaviour, null));
				return;
			}
		}
	}

	internal static void Wake(GameObject target)
	{
		var awake = !_building && target.activeInHierarchy;
		foreach (var behaviour in target.Components.OfType<MonoBehaviour>().ToList())
		{
			if (awake && !behaviour.Awoken)
			{
				behaviour.Awoken = true;
				Call(behaviour, "Awake");
			}
			if (awake && !behaviour.Enabled && behaviour.enabled)
			{
				behaviour.Enabled = true;
				Call(behaviour, "OnEnable");
			}
			behaviour.Enabled &= awake;
		}
		target.transform.Children.ToList().ForEach(Wake);
	}

	private static List<MonoBehaviour> Behaviours() => Active<MonoBehaviour>(null).Where(b => b.enabled).ToList();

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
