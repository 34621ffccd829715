// Stand-in for Unity's player loop (no engine is here). The host (the example or a test) registers the
// scenes, loads the first one and runs frames; each frame is one 0.02 s physics step and one Update.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> dying = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool building;
		internal static string pendingScene;

		public static void AddScene(string name, Action build) => scenes[name] = build;

		// A prefab: a template for Instantiate that takes no part in the frame loop.
		public static GameObject Prefab(string name, int layer = 0)
		{
			var prefab = new GameObject(name) { prefab = true, layer = layer };
			objects.Remove(prefab);
			return prefab;
		}

		// A fresh world: every object is gone, DontDestroyOnLoad ones too.
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray())
				Remove(o);
			dying.Clear();
			pendingScene = null;
			Time.timeScale = 1;
			Input.Clear();
			AudioSource.Played.Clear();
		}

		// Unloads all but the DontDestroyOnLoad objects, builds the scene, then wakes it.
		public static void LoadScene(string name)
		{
			foreach (GameObject o in objects.ToArray())
				if (!o.kept)
					Remove(o);
			SceneManager.active = name;
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
					if (o.activeInHierarchy)
						Awake(c);
		}

		// Returns whether the frame ended by loading a scene.
		public static bool Frame()
		{
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				Physics.Step();
			}
			Send("Update");
			foreach (GameObject o in dying)
				Remove(o);
			dying.Clear();
			Input.EndFrame();
			string name = pendingScene;
			pendingScene = null;
			if (name != null)
				LoadScene(name);
			return name != null;
		}

		// Every component of type T on an active object.
		public static IEnumerable<T> FindAll<T>()
		{
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
					if (c is T found && o.activeInHierarchy)
						yield return found;
		}

		static void Remove(GameObject o)
		{
			o.isDestroyed = true;
			objects.Remove(o);
		}

		internal static void Awake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null);
			}
		}

		// As in Unity, every component woken and not yet started gets Start before the first
		// FixedUpdate or Update of the step; objects made during the step join the next one.
		static void Send(string message)
		{
			var live = new List<Component>();
			foreach (GameObject o in objects.ToArray())
				live.AddRange(o.components);
			foreach (Component c in live)
				if (!c.gameObject.isDestroyed && c.gameObject.activeInHierarchy)
				{
					Awake(c);
					if (!c.started)
					{
						c.started = true;
						Call(c, "Start", null);
					}
				}
			foreach (Component c in live)
				if (c.started && !c.gameObject.isDestroyed && c.gameObject.activeInHierarchy)
					Call(c, message, null);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Messages are found by name, private or public, in the class or its base classes. As in
		// Unity, an exception is printed and the frame goes on.
		internal static void Call(Component c, string name, object value)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = Array.Find(t.GetMethods(Declared), m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(type, name)] = method;
			}
			try
			{
				method?.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(Declared))
					yield return field;
		}
	}
}
