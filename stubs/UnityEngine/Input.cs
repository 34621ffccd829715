// Stand-in for Unity's input and screen (no engine or device is here): the host sets what a player does.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 acceleration;

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		// The host: a key goes down for the next frame only.
		public static void PressKey(KeyCode key) => keysDown.Add(key);

		internal static void EndFrame() => keysDown.Clear();

		internal static void Clear()
		{
			keysDown.Clear();
			touches.Clear();
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int height = 1920;
	}
}
