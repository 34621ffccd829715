// Stand-in for Unity (no engine is here): Object, GameObject, Component, MonoBehaviour, Transform and
// RectTransform, with only the members that the game's scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool isDestroyed;

		// As in Unity, a destroyed object, or a component of one, compares equal to null.
		static bool Gone(Object o) => ReferenceEquals(o, null) || o.isDestroyed || o is Component c && c.gameObject.isDestroyed;
		public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static GameObject Instantiate(GameObject original) => new GameObject(original);
		public static void Destroy(Object obj) => Engine.dying.Add((GameObject)obj);
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept, prefab;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name = "New Game Object", params Type[] components)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = (Transform)AddComponent(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
			foreach (Type type in components)
				if (!typeof(Transform).IsAssignableFrom(type))
					AddComponent(type);
		}

		// Instantiate: an active copy with copies of the components, whose references to the original's
		// own parts point at the copy's.
		internal GameObject(GameObject original)
		{
			name = original.name;
			layer = original.layer;
			Engine.objects.Add(this);
			var map = new Dictionary<Object, Object> { [original] = this };
			foreach (Component c in original.components)
				components.Add((Component)(map[c] = c.Copy()));
			transform = (Transform)map[original.transform];
			foreach (Component c in components)
				foreach (var field in Engine.Fields(c.GetType()))
					if (field.GetValue(c) is Object o && map.TryGetValue(o, out Object copy))
						field.SetValue(c, copy);
			foreach (Component c in components)
				Engine.Awake(c);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform?.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building && !prefab && activeInHierarchy)
				Engine.Awake(c);
			return c;
		}

		// Calls the named method, private or public, on every component that has it.
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy()
		{
			var copy = (Component)MemberwiseClone();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		// Positions are world positions, and a rotation is the object's own: no parent in the
		// scenes is moved or turned.
		public Vector3 position;
		public Quaternion localRotation;
		public Quaternion rotation { get => localRotation; set => localRotation = value; }
		public Vector3 forward => rotation * Vector3.forward;
		public Transform parent { get; set; }
		public Transform root => parent == null ? this : parent.root;
	}

	public class RectTransform : Transform
	{
		public Rect rect;
	}
}
