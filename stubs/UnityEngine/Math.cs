// Stand-in for Unity's math types (no engine is here): only the members that the game's scripts and the
// example call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		// The unsigned angle between two vectors, in degrees.
		public static float Angle(Vector3 from, Vector3 to)
		{
			float lengths = from.magnitude * to.magnitude;
			if (lengths == 0)
				return 0;
			float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
			return (float)(Math.Acos(Math.Clamp(cos, -1, 1)) * 180 / Math.PI);
		}

		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	// Kept as Euler angles in degrees: Unity's order, z first, then x, then y.
	public struct Quaternion
	{
		/// <summary>
		/// Angles come back exactly as given and are not normalised: Euler(0, 0,
		/// -120).eulerAngles.z is -120 here, where Unity gives 240.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
		public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			v = Turn(v.x, v.y, q.eulerAngles.z, (a, b) => new Vector3(a, b, v.z));
			v = Turn(v.y, v.z, q.eulerAngles.x, (a, b) => new Vector3(v.x, a, b));
			return Turn(v.z, v.x, q.eulerAngles.y, (a, b) => new Vector3(b, v.y, a));
		}

		static Vector3 Turn(float a, float b, float degrees, Func<float, float, Vector3> make)
		{
			double r = degrees * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
			return make((float)(a * cos - b * sin), (float)(a * sin + b * cos));
		}
	}

	public struct Rect
	{
		public float width, height;

		/// <summary>
		/// Unity's Rect has no two-number constructor. This one sets only a size and no position.
		/// </summary>
		public Rect(float width, float height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		// As in Unity, 0 counts as positive.
		public static float Sign(float f) => f >= 0 ? 1 : -1;

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) =>
			SmoothDamp(current, target, ref currentVelocity, smoothTime, float.PositiveInfinity, Time.deltaTime);

		// A critically damped spring towards target, solved exactly over deltaTime.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			float omega = 2 / Math.Max(0.0001f, smoothTime);
			float offset = Math.Clamp(current - target, -maxSpeed * smoothTime, maxSpeed * smoothTime);
			float decay = (float)Math.Exp(-omega * deltaTime);
			float push = (currentVelocity + omega * offset) * deltaTime;
			currentVelocity = (currentVelocity - omega * push) * decay;
			return target + (offset + push) * decay;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
	}

	public static class Time
	{
		/// <summary>
		/// A plain field that the stub Engine sets each frame, unlike Unity, where deltaTime is
		/// read-only.
		/// </summary>
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}
}
