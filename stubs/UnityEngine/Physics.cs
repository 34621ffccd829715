// Stand-in for Unity's physics (no engine is here): a Rigidbody moves by its velocity each step, box
// colliders that begin to overlap stop and get OnCollisionEnter on both sides, and a ray meets box
// colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	// size is the box around the object's position.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public static class Physics
	{
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		internal static void Step()
		{
			foreach (Rigidbody body in Engine.FindAll<Rigidbody>())
				body.transform.position += body.velocity * Time.fixedDeltaTime;
			// Pairs that go on touching get no second OnCollisionEnter.
			var boxes = new List<BoxCollider>(Engine.FindAll<BoxCollider>());
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
					if (Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z && now.Add((a, b)) && !touching.Contains((a, b)))
					{
						// A plain crash: bodies that meet stop, and scripts may set them going again.
						Stop(a);
						Stop(b);
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching = now;
		}

		static void Stop(Collider box)
		{
			Rigidbody body = box.GetComponent<Rigidbody>();
			if (body != null)
				body.velocity = Vector3.zero;
		}

		public static bool Raycast(Ray ray, float maxDistance, int layerMask)
		{
			foreach (BoxCollider box in Engine.FindAll<BoxCollider>())
			{
				if ((layerMask & 1 << box.gameObject.layer) == 0)
					continue;
				Vector3 o = ray.origin - box.transform.position, h = box.size * 0.5f;
				float near = 0, far = maxDistance;
				if (Slab(o.x, ray.direction.x, h.x, ref near, ref far) && Slab(o.y, ray.direction.y, h.y, ref near, ref far) && Slab(o.z, ray.direction.z, h.z, ref near, ref far))
					return true;
			}
			return false;
		}

		// Narrows [near, far] to where the ray lies within -half..half on one axis.
		static bool Slab(float origin, float direction, float half, ref float near, ref float far)
		{
			if (direction == 0)
				return Math.Abs(origin) <= half;
			float a = (-half - origin) / direction, b = (half - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}
}
