// Stand-in for Unity: plain 2D physics (velocity, gravity, forces), point raycasts, and the collision and
// trigger messages that the host sends in place of the physics engine's contact detection.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class PhysicsMaterial2D : Object { }

	public class Rigidbody2D : Component
	{
		public float mass = 1;
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1;
		internal Vector2 force;
		internal float torque;

		public void AddForce(Vector2 f) { force += f; }
		public void AddTorque(float t) { torque += t; }
		public void AddForceAtPosition(Vector2 f, Vector2 position)
		{
			force += f;
			Vector2 arm = position - (Vector2)transform.position;
			torque += arm.x * f.y - arm.y * f.x;
		}
		// A body sleeps while it neither moves nor turns.
		public bool IsSleeping() { return velocity == Vector2.zero && angularVelocity == 0; }

		internal void Step(float dt)
		{
			// A kinematic body keeps its velocity: neither gravity nor forces change it.
			if (!isKinematic && mass > 0)
			{
				Vector3 scale = transform.lossyScale;
				// Inertia is taken as that of a box the size of lossyScale, mass·(w²+h²)/12, so
				// mass 1 at scale 1 gives 1/6. Unity derives it from the attached colliders.
				float inertia = Mathf.Abs(mass * (scale.x * scale.x + scale.y * scale.y) / 12f);
				velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
				if (inertia > 0) angularVelocity += torque / inertia * Mathf.Rad2Deg * dt;
			}
			transform.position += (Vector3)(velocity * dt);
			transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + angularVelocity * dt);
			force = Vector2.zero;
			torque = 0;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public PhysicsMaterial2D sharedMaterial;
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody2D != null) return t.rigidbody2D;
				return null;
			}
		}
		internal abstract bool Holds(Vector2 local_point);
		internal bool Overlap_Point(Vector2 world_point) { return Holds((Vector2)transform.Inverse_Transform_Point(world_point)); }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool Holds(Vector2 p) { return p.magnitude <= radius; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override bool Holds(Vector2 p) { return Mathf.Abs(p.x) <= size.x / 2 && Mathf.Abs(p.y) <= size.y / 2; }
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		internal override bool Holds(Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			{
				if ((points[i].y > p.y) != (points[j].y > p.y) &&
					p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
					inside = !inside;
			}
			return inside;
		}
	}

	public struct ContactPoint2D { public Vector2 point; }

	public class Collision2D
	{
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		public Vector2 relativeVelocity;
		public ContactPoint2D[] contacts;
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		/// <summary>
		/// Direction and distance are not used: only colliders holding the origin count, unlike
		/// Unity, which sweeps along the direction up to the distance.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return Raycast(origin, direction, distance, layerMask, -Mathf.Infinity, Mathf.Infinity);
		}

		// A ray at a point: the nearest (lowest z) enabled collider of an active object in the mask that holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth)
		{
			Collider2D best = null;
			foreach (Collider2D c in Host.Active<Collider2D>())
			{
				float z = c.transform.position.z;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || z < minDepth || z > maxDepth) continue;
				if (c.Overlap_Point(origin) && (best == null || z < best.transform.position.z)) best = c;
			}
			return new RaycastHit2D { collider = best, point = origin };
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody2D body in Host.Active<Rigidbody2D>().ToArray()) body.Step(dt);
		}

		static Collider2D Collider_Of(GameObject go)
		{
			return go.collider2D ?? go.transform.Cast<Transform>().Select(t => Collider_Of(t.gameObject)).FirstOrDefault(c => c != null);
		}

		static IEnumerable<MonoBehaviour> Receivers(Collider2D c)
		{
			var objects = new List<GameObject> { c.gameObject };
			Rigidbody2D body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject) objects.Add(body.gameObject);
			return objects.SelectMany(go => go.All_Components().OfType<MonoBehaviour>()).Where(s => s.enabled && s.gameObject.activeInHierarchy).ToList();
		}

		// Host side: objects a and b touch with the given relative velocity (OnCollisionEnter2D on both).
		public static void Send_Collision(GameObject a, GameObject b, Vector2 relative_velocity)
		{
			Collider2D ca = Collider_Of(a), cb = Collider_Of(b);
			ContactPoint2D[] contact = { new ContactPoint2D { point = (ca.transform.position + cb.transform.position) / 2 } };
			var to_a = new Collision2D { collider = cb, rigidbody = cb.attachedRigidbody, relativeVelocity = relative_velocity, contacts = contact };
			var to_b = new Collision2D { collider = ca, rigidbody = ca.attachedRigidbody, relativeVelocity = relative_velocity, contacts = contact };
			foreach (MonoBehaviour s in Receivers(ca)) s.Send("OnCollisionEnter2D", to_a);
			foreach (MonoBehaviour s in Receivers(cb)) s.Send("OnCollisionEnter2D", to_b);
		}

		// Host side: a and b start (or stop) overlapping (OnTriggerEnter2D / OnTriggerExit2D on both).
		public static void Send_Trigger(GameObject a, GameObject b, bool enter)
		{
			Collider2D ca = Collider_Of(a), cb = Collider_Of(b);
			string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
			foreach (MonoBehaviour s in Receivers(ca)) s.Send(message, cb);
			foreach (MonoBehaviour s in Receivers(cb)) s.Send(message, ca);
		}
	}
}
