// Stand-in for Unity's physics (UnityEngine), boxes only: colliders as axis-aligned boxes, a CharacterController
// that is pushed out of static colliders, rigidbodies moved each step, contact messages, Raycast, OverlapSphere,
// and Physics2D.OverlapPoint on BoxCollider2D in screen pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity physics with every collider, CharacterController included, treated as an
	/// axis-aligned box built from position and scale. Unlike Unity, rotation is ignored and there
	/// are no capsule or sphere shapes, so Raycast and OverlapSphere also test boxes only.
	/// </summary>
	public enum ForceMode { Force, Impulse, VelocityChange }

	[Flags]
	public enum CollisionFlags { None = 0, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public virtual Bounds bounds => new Bounds(transform.position, Abs(transform.lossyScale));
		internal static Vector3 Abs(Vector3 v) => new Vector3(MathF.Abs(v.x), MathF.Abs(v.y), MathF.Abs(v.z));
		internal bool Live => this && enabled && gameObject.activeInHierarchy && gameObject.inScene;
		/// <summary>Moves nothing and is moved by nothing: no Rigidbody, no CharacterController.</summary>
		internal bool IsStatic => !isTrigger && gameObject.GetComponent<Rigidbody>() == null && gameObject.GetComponent<CharacterController>() == null;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		public override Bounds bounds => new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), Abs(Vector3.Scale(size, transform.lossyScale)));
	}

	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f;
		public Vector3 center;
		public override Bounds bounds => new Bounds(transform.position + center, Abs(Vector3.Scale(new Vector3(2 * radius, height, 2 * radius), transform.lossyScale)));

		/// <summary>Moves and is pushed out of static colliders; CollidedBelow when it stands on one. Disabled: no move.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled) return CollisionFlags.None;
			transform.position += motion;
			return Physics.PushOut(this);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
		public float mass = 1f;

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				// Unity applies Force over the fixed physics step; this stub scales the force by
				// Time.deltaTime at the moment of the call and changes the velocity at once.
				case ForceMode.Force: velocity += force * Time.deltaTime / mass; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		/// <summary>Pushes away from the explosion, fading linearly to nothing at the radius; at the centre itself, upwards.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (explosionRadius > 0 && distance > explosionRadius) return;
			float falloff = explosionRadius > 0 ? 1f - distance / explosionRadius : 1f;
			AddForce((distance < 1e-4f ? Vector3.up : away / distance) * explosionForce * falloff);
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		const float Touch = 0.02f;
		internal static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();

		static List<Collider> LiveColliders(bool staticOnly = false)
		{
			var list = new List<Collider>();
			foreach (Component c in Host.components.ToArray())
				if (c is Collider col && col.Live && (!staticOnly || col.IsStatic)) list.Add(col);
			return list;
		}

		static float Overlap(Bounds a, Bounds b, int axis) => MathF.Min(Get(a.max, axis), Get(b.max, axis)) - MathF.Max(Get(a.min, axis), Get(b.min, axis));
		static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

		/// <summary>Pushes the collider's object out of every static collider along the shallowest axis.</summary>
		internal static CollisionFlags PushOut(Collider mover) => PushOut(mover, LiveColliders(true));

		static CollisionFlags PushOut(Collider mover, List<Collider> statics)
		{
			CollisionFlags flags = CollisionFlags.None;
			foreach (Collider s in statics)
			{
				if (s.gameObject == mover.gameObject) continue;
				Bounds a = mover.bounds, b = s.bounds;
				float ox = Overlap(a, b, 0), oy = Overlap(a, b, 1), oz = Overlap(a, b, 2);
				if (ox > -Touch && oz > -Touch && oy > -Touch && oy < Touch && a.center.y > b.center.y && ox > 0 && oz > 0)
					flags |= CollisionFlags.CollidedBelow;
				if (ox <= 0 || oy <= 0 || oz <= 0) continue;
				Vector3 push;
				if (oy <= ox && oy <= oz) push = new Vector3(0, a.center.y > b.center.y ? oy : -oy, 0);
				else if (ox <= oz) push = new Vector3(a.center.x > b.center.x ? ox : -ox, 0, 0);
				else push = new Vector3(0, 0, a.center.z > b.center.z ? oz : -oz);
				mover.transform.position += push;
				flags |= push.y > 0 ? CollisionFlags.CollidedBelow : push.y < 0 ? CollisionFlags.CollidedAbove : CollisionFlags.CollidedSides;
				Rigidbody body = mover.gameObject.GetComponent<Rigidbody>();
				if (body != null)
				{
					if (push.x != 0) body.velocity.x = 0;
					if (push.y != 0) body.velocity.y = 0;
					if (push.z != 0) body.velocity.z = 0;
				}
			}
			return flags;
		}

		/// <summary>Moves the rigidbodies, then reports each pair of objects that starts to touch, once; a pair in which neither object has a contact message is skipped.</summary>
		internal static void Step(float dt)
		{
			List<Collider> statics = LiveColliders(true);
			foreach (Component c in Host.components.ToArray())
				if (c is Rigidbody body && body && !body.isKinematic && body.gameObject.activeInHierarchy)
				{
					if (body.useGravity) body.velocity += gravity * dt;
					body.transform.position += body.velocity * dt;
					Collider own = body.gameObject.GetComponent<Collider>();
					if (own != null && own.Live && !own.isTrigger) PushOut(own, statics);
				}
			List<Collider> all = LiveColliders();
			bool[] hears = all.ConvertAll(c => HearsContacts(c.gameObject)).ToArray();
			Bounds[] box = all.ConvertAll(c => c.bounds).ToArray();
			var now = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					if (!hears[i] && !hears[j]) continue;
					Collider a = all[i], b = all[j];
					GameObject ga = a.gameObject, gb = b.gameObject;
					Bounds ba = box[i], bb = box[j];
					if (Overlap(ba, bb, 0) <= -Touch || Overlap(ba, bb, 1) <= -Touch || Overlap(ba, bb, 2) <= -Touch) continue;
					if (ga == gb || now.Contains((ga, gb)) || now.Contains((gb, ga)) || !(Moves(ga) || Moves(gb))) continue;
					now.Add((ga, gb));
					// Only OnTriggerEnter and OnCollisionEnter are sent. Unlike Unity there are no
					// Stay or Exit messages: a pair that separates is simply left out of contacts.
					if (contacts.Contains((ga, gb)) || contacts.Contains((gb, ga))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Host.Notify(ga, "OnTriggerEnter", b);
						Host.Notify(gb, "OnTriggerEnter", a);
					}
					else
					{
						Host.Notify(ga, "OnCollisionEnter", new Collision { gameObject = gb, collider = b });
						Host.Notify(gb, "OnCollisionEnter", new Collision { gameObject = ga, collider = a });
					}
				}
			contacts = now;
		}

		/// <summary>Only an object with a contact message can be told of a contact.</summary>
		static bool HearsContacts(GameObject g)
		{
			foreach (Component c in g.components)
				if (c is MonoBehaviour && (Host.FindMethod(c.GetType(), "OnTriggerEnter") != null || Host.FindMethod(c.GetType(), "OnCollisionEnter") != null)) return true;
			return false;
		}

		static bool Moves(GameObject g) => g.GetComponent<Rigidbody>() != null || g.GetComponent<CharacterController>() is CharacterController cc && cc.enabled;

		/// <summary>The nearest collider box the ray enters within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in LiveColliders())
			{
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = Get(origin, axis), dir = Get(d, axis), min = Get(b.min, axis), max = Get(b.max, axis);
					if (MathF.Abs(dir) < 1e-8f) { if (o < min || o > max) { near = float.PositiveInfinity; break; } continue; }
					float t1 = (min - o) / dir, t2 = (max - o) / dir;
					near = MathF.Max(near, MathF.Min(t1, t2));
					far = MathF.Min(far, MathF.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= best)
				{
					best = near;
					found = true;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return found;
		}

		/// <summary>Colliders whose box lies within radius of the position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var hits = new List<Collider>();
			foreach (Collider c in LiveColliders())
			{
				Bounds b = c.bounds;
				Vector3 closest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
				if ((closest - position).sqrMagnitude <= radius * radius) hits.Add(c);
			}
			return hits.ToArray();
		}
	}

	public class Collider2D : Behaviour { }

	/// <summary>A box in screen pixels centred on its object.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(100, 100);
	}

	public static class Physics2D
	{
		/// <summary>The topmost (last made) enabled box of an active object containing the point.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			for (int i = Host.components.Count - 1; i >= 0; i--)
				if (Host.components[i] is BoxCollider2D box && box && box.enabled && box.gameObject.activeInHierarchy)
				{
					Vector3 p = box.transform.position;
					if (MathF.Abs(point.x - p.x) <= box.size.x / 2 && MathF.Abs(point.y - p.y) <= box.size.y / 2) return box;
				}
			return null;
		}
	}
}
