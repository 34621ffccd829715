// Stand-in for Unity's UI, events, scenes and attributes (no engine is here): only what the game calls.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	// A blank placeholder: there is no art, only a name.
	public class Sprite : Object
	{
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}

namespace UnityEngine.Networking
{
	// The scripts only import this namespace.
	public class UnityWebRequest
	{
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
		internal static string active;

		// As in Unity, the scene is loaded at the end of the frame.
		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
		public static Scene GetActiveScene() => new Scene { name = active };
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray())
				call();
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray())
				call(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}

	public enum EventTriggerType
	{
		PointerDown,
		PointerUp,
		PointerClick
	}

	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in triggers.ToArray())
				if (entry.eventID == id)
					entry.callback.Invoke(eventData);
		}

		public void OnPointerDown(BaseEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);
		public void OnPointerUp(BaseEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
		public void OnPointerClick(BaseEventData eventData) => Execute(EventTriggerType.PointerClick, eventData);
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	// A click on a button that is not interactable does nothing.
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;

		public void OnPointerClick(BaseEventData eventData)
		{
			if (interactable)
				onClick.Invoke();
		}
	}
}
