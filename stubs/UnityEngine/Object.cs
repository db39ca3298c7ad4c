// Stand-in for the Unity engine's objects and components, from the game's calls: not Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
	internal bool Destroyed;
	public string name;

	public static implicit operator bool(Object target) => (object)target != null && !target.Destroyed;

	public static GameObject Instantiate(GameObject original)
	{
		var copies = new Dictionary<Object, Object>();
		var clone = original.Clone(copies);
		foreach (var component in copies.Values.OfType<Component>())
		{
			foreach (var field in Host.Fields(component.GetType()))
			{
				if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var copy))
				{
					field.SetValue(component, copy);
				}
			}
		}
		return clone;
	}

	/// <summary>
	/// Destruction takes effect at once here, with no OnDisable or OnDestroy calls; Unity delays it
	/// until after the current Update loop.
	/// </summary>
	public static void Destroy(GameObject target)
	{
		target.transform.SetParent(null);
		Host.Roots.Remove(target);
		target.Kill();
	}

	public static void DontDestroyOnLoad(GameObject target) => target.Kept = true;

	public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

	public static T[] FindObjectsOfType<T>() => Host.Active<T>(null);

	internal Object Copy() => (Object)MemberwiseClone();
}

public class GameObject : Object
{
	internal readonly List<Component> Components = new List<Component>();
	internal bool Kept;

	public string tag;
	public bool activeSelf { get; private set; } = true;
	public Transform transform { get; }
	public bool activeInHierarchy => activeSelf && !Destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Host.Roots.Add(this);
	}

	/// <summary>
	/// Awake and OnEnable wait for the next Host frame or a SetActive call here; Unity calls them
	/// during AddComponent on an active object.
	/// </summary>
	public T AddComponent<T>() where T : Component, new()
	{
		var component = new T { gameObject = this, name = name };
		Components.Add(component);
		return component;
	}

	public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

	public void SetActive(bool value)
	{
		activeSelf = value;
		Host.Wake(this);
	}

	internal GameObject Clone(Dictionary<Object, Object> copies)
	{
		var clone = new GameObject(name) { activeSelf = activeSelf, tag = tag };
		copies[this] = clone;
		copies[transform] = clone.transform;
		foreach (var component in Components.Skip(1))
		{
			var copy = (Component)component.Copy();
			clone.Components.Add(copy);
			copies[component] = copy;
		}
		transform.Children.ForEach(c => c.Clone(copies).transform.SetParent(clone.transform));
		return clone;
	}

	internal void Kill()
	{
		Destroyed = true;
		Components.ForEach(c => c.Destroyed = true);
		transform.Children.ForEach(c => c.Kill());
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;

	public T GetComponent<T>() => gameObject.GetComponent<T>();

	public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

	public T[] GetComponentsInChildren<T>() => Host.Active<T>(gameObject);
}

public class Transform : Component
{
	internal readonly List<GameObject> Children = new List<GameObject>();

	public Vector3 position;
	public Quaternion rotation = new Quaternion(0, 0, 0, 1);
	public Transform parent { get; private set; }

	public Transform GetChild(int index) => Children[index].transform;

	/// <summary>
	/// worldPositionStays is ignored here and position is a single world value, unlike Unity, which
	/// keeps local and world positions apart.
	/// </summary>
	public void SetParent(Transform value, bool worldPositionStays = true)
	{
		(parent ? parent.Children : Host.Roots).Remove(gameObject);
		parent = value;
		(parent ? parent.Children : Host.Roots).Add(gameObject);
	}
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	internal bool Awoken, Started, Enabled;

	public void StartCoroutine(IEnumerator routine) => new Host.Routine { Owner = this, Body = routine }.Step();

	public void StopAllCoroutines() => Host.Routines.RemoveAll(r => r.Owner == this && !r.Invoked);

	public void Invoke(string methodName, float time) => Host.Routines.Add(new Host.Routine { Owner = this, Body = Invoked(methodName), Wait = time, Invoked = true });

	private IEnumerator Invoked(string methodName)
	{
		Host.Call(this, methodName);
		yield break;
	}
}

public class WaitForSeconds
{
	internal readonly float Seconds;

	public WaitForSeconds(float seconds) => Seconds = seconds;
}

public class SerializeField : System.Attribute
{
}
