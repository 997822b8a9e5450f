// Stand-in for the Unity engine: plain physics. A collider is the box of its object's position
// and scale; rays find the nearest box they enter; triggers get OnTriggerEnter when a solid
// collider first overlaps them; a rigidbody moves by its velocity. Wheels move nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Boxes come only from position and scale, so a rotated object, or a collider whose size or
	/// center would differ in Unity, is hit and overlapped as its unrotated scale box.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;

		internal Vector3 Min { get { return transform.position - Half; } }
		internal Vector3 Max { get { return transform.position + Half; } }
		Vector3 Half { get { Vector3 s = transform.localScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) * 0.5f; } }
	}

	public class BoxCollider : Collider { }

	public struct WheelFrictionCurve
	{
		public float stiffness;
		public float extremumValue;
	}

	public class WheelCollider : Collider
	{
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1, extremumValue = 20000 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1, extremumValue = 20000 };
		public float rpm;
		public float steerAngle;
		public float motorTorque;
		public float brakeTorque;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// No gravity, drag or collision changes velocity here, unlike a Unity rigidbody with
		/// gravity on; only scripts set it.
		/// </summary>
		public Vector3 velocity;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>The nearest active collider the ray enters within the distance; one that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int a = 0; a < 3 && near <= far; a++)
				{
					if (Mathf.Abs(d[a]) < 1e-9f)
					{
						if (origin[a] < c.Min[a] || origin[a] > c.Max[a])
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (c.Min[a] - origin[a]) / d[a], t2 = (c.Max[a] - origin[a]) / d[a];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near <= far && near >= 0 && near <= best)
				{
					best = near;
					hitInfo = new RaycastHit { collider = c, point = origin + d * near };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>One fixed step: rigidbodies move, then triggers learn of new overlaps.</summary>
		internal static void Step(float deltaTime)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
				body.transform.position += body.velocity * deltaTime;
			Collider[] all = Object.FindObjectsOfType<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in all)
				foreach (Collider other in all)
					if (trigger.isTrigger && !other.isTrigger && trigger.gameObject != other.gameObject && Overlap(trigger, other))
					{
						now.Add((trigger, other));
						// Only the trigger's object hears of the overlap, with no rigidbody needed
						// and no OnTriggerExit later, whereas Unity also tells the other collider.
						if (!touching.Contains((trigger, other)))
							foreach (MonoBehaviour b in trigger.gameObject.GetComponents<MonoBehaviour>())
								if (trigger.gameObject.activeInHierarchy)
									EngineHost.Send(b, "OnTriggerEnter", other);
					}
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			for (int i = 0; i < 3; i++)
				if (a.Max[i] < b.Min[i] || b.Max[i] < a.Min[i])
					return false;
			return true;
		}
	}
}
