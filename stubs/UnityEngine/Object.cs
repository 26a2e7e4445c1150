// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): only the members the game's scripts and the player call, written from those
// callers. The life cycle, messages, invokes and coroutines are run by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Gone(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);

		/// <summary>
		/// The original is cast to GameObject, so passing a Component throws InvalidCastException
		/// here, unlike Unity, which clones the component's object and returns the copied
		/// component.
		/// </summary>
		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone((GameObject)original, position, rotation);
		public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
		public static void DestroyObject(Object obj, float t = 0) => Engine.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, prefab, keep;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			Engine.Sync(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null)
					AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Engine.Sync(this);
			return c;
		}
		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
				Engine.behaviours.Add(b);
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

		public void SendMessage(string methodName, object value = null) => Engine.SendMessage(this, methodName, value);

		/// <summary>
		/// Only an exact match on an object's own name is found, unlike Unity, where a name
		/// containing '/' is followed as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => Engine.Tree(gameObject).Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray();
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get => on;
			set { on = value; Engine.Sync(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		internal readonly List<(string method, double due, float repeat)> invokes = new List<(string, double, float)>();
		internal readonly List<IEnumerator> routines = new List<IEnumerator>();

		public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time, -1));
		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.time + time, repeatRate));
		public void CancelInvoke() => invokes.Clear();
		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

		// As in the engine, the routine runs to its first yield at once, then once a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			// The caller gets nothing back, unlike Unity, whose StartCoroutine returns a Coroutine
			// that can be passed to StopCoroutine.
			if (Engine.Resume(routine))
				routines.Add(routine);
		}

		public static void print(object message) => Debug.Log(message);
	}
}
