// A stand-in for the Unity engine: scene objects, components and the frame loop that the host runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Alive => !destroyed;

		// False for null or destroyed, as in the engine.
		public static implicit operator bool(Object o) => o != null && o.Alive;

		public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.time + t));

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool activeSelf = true;
		// 0 new, 1 awoken, 2 started
		internal int state;
		internal List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

		public void SendMessage(string methodName, object value = null)
		{
			// A name that no script defines is silently ignored here, unlike Unity, whose default
			// SendMessage logs an error when no receiver is found.
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				mb.Send(methodName, value);
		}

		internal GameObject Clone(Transform parent)
		{
			// The copy keeps the original's name, unlike Unity, which appends "(Clone)" to an
			// instantiated object's name.
			GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			copy.components = components.Select(c => c.Copy(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.children = new();
			copy.transform.parentTransform = null;
			copy.transform.parent = parent;
			foreach (Transform child in transform.children)
				child.gameObject.Clone(copy.transform).transform.localPosition = child.localPosition;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal override bool Alive => gameObject.Alive;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

		internal Component Copy(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}

		// What the component does when its object first becomes active.
		internal virtual void Wake() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<(Type, string), MethodInfo> methods = new();

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

		internal override void Wake() => Send("Awake");

		// Calls the script's method of that name, private or not; nothing happens when it has none.
		internal void Send(string methodName, object value = null)
		{
			if (!Alive)
				return;
			if (!methods.TryGetValue((GetType(), methodName), out MethodInfo m))
				methods[(GetType(), methodName)] = m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal Transform parentTransform;
		internal List<Transform> children = new();

		// A child's position follows its parent's; parent rotation and scale are left out.
		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		// Keeps the world position, as in the engine.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
			}
		}

		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);

		/// <summary>
		/// Only this transform's own rotation is applied, unlike Unity, which uses the world
		/// rotation including the parents'.
		/// </summary>
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	/// <summary>
	/// The host's side: loads the scene from its builder and runs it a frame at a time.
	/// </summary>
	public static class Engine
	{
		public const float Step = 0.02f;
		public static List<GameObject> objects = new();
		// Game time, scaled by Time.timeScale.
		public static double time;
		public static bool quit;
		internal static bool reload;
		internal static List<(MonoBehaviour mb, string name, double due)> invokes = new();
		internal static List<(Object obj, double due)> destroys = new();
		static Action build;
		static double fixedTime;

		public static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy).ToList();

		public static void Load(Action builder)
		{
			build = builder;
			time = fixedTime = 0;
			quit = reload = false;
			Time.timeScale = 1;
			Input.Reset();
			Reload();
		}

		static void Reload()
		{
			foreach (GameObject o in objects)
				o.destroyed = true;
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			Physics2D.contacts.Clear();
			build();
			Wake();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Step) && !quit; i++)
				Frame();
		}

		public static void Frame()
		{
			fixedTime += Step * Time.timeScale;
			while (fixedTime > Step - 1e-6)
			{
				fixedTime -= Step;
				Wake();
				Time.deltaTime = Step;
				Call("FixedUpdate");
				Physics2D.Step(Step);
			}
			Wake();
			Time.deltaTime = Step * Time.timeScale;
			Call("Update");
			time += (double)Step * Time.timeScale;
			foreach (var i in invokes.Where(i => i.due <= time + 1e-9).ToList())
			{
				invokes.Remove(i);
				i.mb.Send(i.name);
			}
			foreach (var d in destroys.Where(d => d.due <= time + 1e-9).ToList())
			{
				destroys.Remove(d);
				// A destroyed component is only dropped from the queue and stays on its object,
				// unlike Unity, which removes the component.
				if (d.obj is GameObject g)
					Remove(g);
			}
			Input.Reset(false);
			if (reload)
			{
				reload = false;
				Reload();
			}
		}

		// Takes an object and its children out of the scene: destroyed, or kept aside as a prefab.
		internal static void Remove(GameObject g, bool destroy = true)
		{
			g.destroyed |= destroy;
			objects.Remove(g);
			foreach (Transform child in g.transform.children)
				Remove(child.gameObject, destroy);
		}

		static void Wake()
		{
			foreach (GameObject o in Live().Where(o => o.state == 0))
			{
				o.state = 1;
				foreach (Component c in o.components.ToList())
					c.Wake();
			}
			foreach (GameObject o in Live().Where(o => o.state == 1))
			{
				if (!o.activeInHierarchy)
					continue;
				o.state = 2;
				// Start goes to every script, enabled or not, unlike Unity, which waits until a
				// script is enabled before calling its Start.
				foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
					mb.Send("Start");
			}
		}

		static void Call(string methodName)
		{
			foreach (GameObject o in Live().Where(o => o.state == 2))
				foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
					if (mb.enabled && o.activeInHierarchy)
						mb.Send(methodName);
		}
	}
}
