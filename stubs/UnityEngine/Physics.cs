// Stand-in for Unity's physics types (Collider, BoxCollider, MeshCollider, Bounds, Rigidbody, Joint,
// CharacterJoint, PhysicMaterial, Collision, ContactPoint, RaycastHit, LayerMask, Physics): the engine
// is not available here. Bodies hold what is set; a joint keeps its connected body where it was,
// relative to the joint's body, when they were connected; the vehicle stand-in places its train with
// Physics.Hitch. Physics.Simulate, which the engine loop calls once per fixed frame, sends the trigger
// and collision messages from overlapping collider bounds (axis-aligned boxes), collision messages
// to the rigidbody's object; ray and line casts hit those same boxes.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 size { get { return extents * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Intersects(Bounds b)
		{
			Vector3 amin = min, amax = max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}

		public Vector3 ClosestPoint(Vector3 point) { return Vector3.Max(min, Vector3.Min(max, point)); }

		// The world box around a box of the given local centre and size under a transform.
		internal static Bounds OfBox(Transform t, Vector3 localCenter, Vector3 localSize)
		{
			Vector3 s = Vector3.Scale(localSize, t.lossyScale) * 0.5f;
			Quaternion r = t.rotation;
			Vector3 x = r * new Vector3(s.x, 0f, 0f), y = r * new Vector3(0f, s.y, 0f), z = r * new Vector3(0f, 0f, s.z);
			Bounds b = new Bounds();
			b.center = t.TransformPoint(localCenter);
			b.extents = new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
			return b;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// A collider of no known shape is a point at its object.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// The rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds { get { return Bounds.OfBox(transform, center, size); } }
	}

	// The mesh is a unit cube, as a renderer's is.
	public class MeshCollider : Collider
	{
		public override Bounds bounds { get { return Bounds.OfBox(transform, Vector3.zero, Vector3.one); } }
	}

	public enum CollisionDetectionMode { Discrete, ContinuousDynamic }

	public enum RigidbodyInterpolation { None, Interpolate }

	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public int solverIterationCount { get; set; } = 6;
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
	}

	public struct SoftJointLimit
	{
		public float limit;
	}

	public class Joint : Component
	{
		Rigidbody connected;
		Vector3 hitchPosition;
		Quaternion hitchRotation;

		// The connected body's pose relative to this one is kept from the moment it is connected.
		public Rigidbody connectedBody
		{
			get { return connected; }
			set
			{
				connected = value;
				if (value == null) return;
				Quaternion inverse = Quaternion.Inverse(transform.rotation);
				hitchPosition = inverse * (value.transform.position - transform.position);
				hitchRotation = inverse * value.transform.rotation;
			}
		}

		// Places the connected body from this one, or (back) this one from the connected body.
		internal void Pull(bool back)
		{
			Rigidbody body = GetComponent<Rigidbody>();
			if (back)
			{
				transform.rotation = connected.transform.rotation * Quaternion.Inverse(hitchRotation);
				transform.position = connected.transform.position - transform.rotation * hitchPosition;
				body.velocity = connected.velocity;
				return;
			}
			connected.transform.position = transform.position + transform.rotation * hitchPosition;
			connected.transform.rotation = transform.rotation * hitchRotation;
			connected.velocity = body.velocity;
		}

		public Vector3 axis { get; set; } = Vector3.right;
		public Vector3 anchor { get; set; }
	}

	public class CharacterJoint : Joint
	{
		public Vector3 swingAxis { get; set; } = Vector3.up;
		public SoftJointLimit lowTwistLimit { get; set; }
		public SoftJointLimit highTwistLimit { get; set; }
		public SoftJointLimit swing1Limit { get; set; }
	}

	public enum PhysicMaterialCombine { Average, Maximum }

	public class PhysicMaterial : Object
	{
		public float dynamicFriction { get; set; }
		public float staticFriction { get; set; }
		public float bounciness { get; set; }
		public PhysicMaterialCombine frictionCombine { get; set; }
		public PhysicMaterialCombine bounceCombine { get; set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	// What one of the two objects hears: the other collider, its object and body.
	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public struct LayerMask
	{
		public int value { get; set; }

		// The one layer the game looks up by name is the project's own preview layer.
		public static int NameToLayer(string layerName) { return layerName == "PREVIEW" ? 8 : -1; }

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
	}

	public static class Physics
	{
		class Contact
		{
			public Collider a, b;
			public bool trigger;
		}

		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Linecast(start, end, out hitInfo, ~0); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			List<RaycastHit> hits = Cast(start, end - start, (end - start).magnitude, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return Cast(origin, direction, float.PositiveInfinity, ~0).ToArray(); }

		// The enabled colliders on the mask's layers whose boxes the ray meets within length, nearest first.
		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float length, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0) continue;
				Bounds b = c.bounds;
				float near = 0f, far = length;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float lo = (b.min[axis] - origin[axis]) / dir[axis], hi = (b.max[axis] - origin[axis]) / dir[axis];
					if (dir[axis] == 0f && origin[axis] >= b.min[axis] && origin[axis] <= b.max[axis]) continue;
					near = Mathf.Max(near, Mathf.Min(lo, hi));
					far = Mathf.Min(far, Mathf.Max(lo, hi));
				}
				if (near <= far) hits.Add(new RaycastHit { collider = c, point = origin + dir * near, distance = near });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		// Unity's rules: a pair counts when at least one collider has a rigidbody (its own or a
		// parent's), the two are not on the same body or on bodies joined by a joint, and their bounds
		// overlap. If either is a trigger both hear OnTriggerEnter/Stay/Exit with the other collider;
		// otherwise, if one body is not kinematic, both hear OnCollisionEnter/Stay/Exit on the rigidbody's
		// object. Exit is sent when a pair stops overlapping, not when one of them is disabled or destroyed.
		public static void Simulate(float step)
		{
			List<Collider> all = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.enabled) all.Add(c);
			Bounds[] box = new Bounds[all.Count];
			Rigidbody[] body = new Rigidbody[all.Count];
			for (int i = 0; i < all.Count; i++)
			{
				box[i] = all[i].bounds;
				body[i] = all[i].attachedRigidbody;
			}

			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			List<string> messages = new List<string>();
			List<Contact> pairs = new List<Contact>();
			for (int i = 0; i < all.Count; i++)
			{
				if (body[i] == null) continue;
				for (int j = 0; j < all.Count; j++)
				{
					if (j == i || body[j] != null && j < i) continue;
					if (body[i] == body[j] || Joined(body[i], body[j]) || !box[i].Intersects(box[j])) continue;
					bool trigger = all[i].isTrigger || all[j].isTrigger;
					if (!trigger && body[i].isKinematic && (body[j] == null || body[j].isKinematic)) continue;
					Collider a = all[i], b = all[j];
					if (a.GetInstanceID() > b.GetInstanceID()) { a = all[j]; b = all[i]; }
					long key = (long)a.GetInstanceID() << 32 | (uint)b.GetInstanceID();
					Contact before;
					bool stay = contacts.TryGetValue(key, out before) && before.trigger == trigger;
					Contact c = new Contact { a = a, b = b, trigger = trigger };
					now[key] = c;
					pairs.Add(c);
					messages.Add((trigger ? "OnTrigger" : "OnCollision") + (stay ? "Stay" : "Enter"));
				}
			}
			foreach (var kv in contacts)
			{
				if (now.ContainsKey(kv.Key) || !all.Contains(kv.Value.a) || !all.Contains(kv.Value.b)) continue;
				pairs.Add(kv.Value);
				messages.Add(kv.Value.trigger ? "OnTriggerExit" : "OnCollisionExit");
			}
			contacts = now;

			for (int i = 0; i < pairs.Count; i++)
			{
				Contact c = pairs[i];
				if (c.trigger)
				{
					c.a.gameObject.SendMessage(messages[i], c.b, SendMessageOptions.DontRequireReceiver);
					c.b.gameObject.SendMessage(messages[i], c.a, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					Body(c.a).SendMessage(messages[i], Hit(c.a, c.b), SendMessageOptions.DontRequireReceiver);
					Body(c.b).SendMessage(messages[i], Hit(c.b, c.a), SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		// A joint binds its two bodies whichever holds it: the bodies hitched to from are placed from it
		// outward, each at its pose relative to the one before it. Returns from and the placed bodies.
		internal static List<Rigidbody> Hitch(Rigidbody from)
		{
			Joint[] joints = Object.FindObjectsOfType<Joint>();
			List<Rigidbody> train = new List<Rigidbody> { from };
			for (int i = 0; i < train.Count; i++)
				foreach (Joint j in joints)
				{
					Rigidbody holder = j.GetComponent<Rigidbody>(), other = j.connectedBody;
					bool back = other == train[i];
					if (other == null || holder != train[i] && !back || train.Contains(back ? holder : other)) continue;
					j.Pull(back);
					train.Add(back ? holder : other);
				}
			return train;
		}

		// A collider on a rigidbody's child is part of that body: the body's object hears its collisions.
		static GameObject Body(Collider c) { return c.attachedRigidbody != null ? c.attachedRigidbody.gameObject : c.gameObject; }

		static bool Joined(Rigidbody x, Rigidbody y)
		{
			if (y == null) return false;
			foreach (Joint j in x.GetComponents<Joint>()) if (j.connectedBody == y) return true;
			foreach (Joint j in y.GetComponents<Joint>()) if (j.connectedBody == x) return true;
			return false;
		}

		// The collision as self hears it: the contact is the middle of the two boxes' overlap.
		static Collision Hit(Collider self, Collider other)
		{
			Bounds a = self.bounds, b = other.bounds;
			Vector3 lo = Vector3.Max(a.min, b.min), hi = Vector3.Min(a.max, b.max);
			Rigidbody sb = self.attachedRigidbody, ob = other.attachedRigidbody;
			Vector3 v = (ob != null ? ob.velocity : Vector3.zero) - (sb != null ? sb.velocity : Vector3.zero);
			return new Collision
			{
				collider = other,
				relativeVelocity = v,
				contacts = new ContactPoint[] { new ContactPoint { point = (lo + hi) * 0.5f } }
			};
		}
	}
}
