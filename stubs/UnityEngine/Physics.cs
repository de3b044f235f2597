// Stand-in for UnityEngine's Physics and colliders (Unity engine): axis-aligned boxes and spheres from the transforms, for running Black Ice without Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Enabled colliders of active scene objects.
		internal static List<Collider> All() { return Scene.Live<Collider>(typeof(Collider)).FindAll(c => c.enabled); }

		internal static bool Ignored(Collider a, Collider b) { return ignored.Contains((a, b)) || ignored.Contains((b, a)); }

		public static void IgnoreCollision(Collider collider1, Collider collider2) { ignored.Add((collider1, collider2)); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return SphereCast(ray, 0, out hitInfo, distance, layerMask); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance) { return SphereCast(ray, radius, out hitInfo, distance, DefaultRaycastLayers); }

		// The nearest collider along the ray (a sphere cast grows every collider by the radius); colliders around the origin are not hit.
		static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in All())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Contains(ray.origin, radius))
					continue;
				if (c.Cast(ray, radius, out float d, out Vector3 normal) && d <= distance && (!found || d < hitInfo.distance))
				{
					found = true;
					hitInfo = new RaycastHit { point = ray.GetPoint(d) - normal * radius, normal = normal, distance = d, collider = c };
				}
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return All().Where(c => c.Contains(position, radius)).ToArray(); }

		// After the fixed step: OnTriggerEnter to both sides when a collider outside the trigger's own branch first overlaps it.
		internal static void Step()
		{
			List<Collider> all = All();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider t in all.Where(c => c.isTrigger))
				foreach (Collider o in all)
					if (!o.transform.IsChildOf(t.transform) && !t.transform.IsChildOf(o.transform) && !(o.isTrigger && now.Contains((o, t))) && !Ignored(t, o) && t.Overlaps(o))
					{
						now.Add((t, o));
						if (!touching.Contains((t, o)))
						{
							// Only OnTriggerEnter is sent, on the first step a pair overlaps.
							// Unlike Unity, no OnTriggerStay or OnTriggerExit is ever sent, so
							// scripts that wait for an exit never get one.
							Messages.Send(t.gameObject, "OnTriggerEnter", o);
							Messages.Send(o.gameObject, "OnTriggerEnter", t);
						}
					}
			touching = now;
		}

		internal static void Clear()
		{
			ignored.Clear();
			touching.Clear();
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
	}

	// Every collider is a world box, or a sphere where Sphere says so.
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public abstract Bounds bounds { get; }

		internal virtual bool Sphere(out Vector3 center, out float radius)
		{
			center = Vector3.zero;
			radius = 0;
			return false;
		}

		// Whether the sphere (a point if radius 0) touches this collider.
		internal bool Contains(Vector3 p, float radius)
		{
			if (Sphere(out Vector3 c, out float r))
				return (p - c).magnitude <= r + radius;
			return (Closest(bounds, p) - p).magnitude <= radius;
		}

		internal bool Overlaps(Collider other)
		{
			if (other.Sphere(out Vector3 c, out float r))
				return Contains(c, r);
			if (Sphere(out c, out r))
				return other.Contains(c, r);
			Bounds a = bounds, b = other.bounds;
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
		}

		static Vector3 Closest(Bounds b, Vector3 p) { return Vector3.Max(b.min, Vector3.Min(b.max, p)); }

		// Distance along the ray to this collider grown by radius, and the surface normal there.
		internal bool Cast(Ray ray, float radius, out float distance, out Vector3 normal)
		{
			distance = 0;
			normal = Vector3.zero;
			if (Sphere(out Vector3 c, out float r))
			{
				r += radius;
				Vector3 oc = ray.origin - c;
				float b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
				if (disc < 0 || -b - Mathf.Sqrt(disc) < 0)
					return false;
				distance = -b - Mathf.Sqrt(disc);
				normal = (ray.GetPoint(distance) - c).normalized;
				return true;
			}
			Bounds box = bounds;
			// Growing the box by the radius gives it square edges and corners, where the true
			// sweep of a sphere past a box has rounded ones. Near a corner, a sphere cast here can
			// hit sooner than in Unity, or hit where Unity's would miss.
			box.extents += Vector3.one * radius;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(box.min, axis), hi = Axis(box.max, axis);
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi)
						return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (Math.Min(t1, t2) > near)
				{
					near = Math.Min(t1, t2);
					normal = Vector3.zero;
					if (axis == 0) normal.x = -Math.Sign(d);
					if (axis == 1) normal.y = -Math.Sign(d);
					if (axis == 2) normal.z = -Math.Sign(d);
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}

		static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				// Only the position and the absolute scale come from the transform, so the box
				// ignores rotation and stays axis-aligned. Unity's BoxCollider turns with its
				// transform.
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool Sphere(out Vector3 c, out float r)
		{
			Vector3 s = transform.lossyScale;
			c = transform.TransformPoint(center);
			r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return true;
		}

		public override Bounds bounds
		{
			get
			{
				Sphere(out Vector3 c, out float r);
				return new Bounds(c, Vector3.one * 2 * r);
			}
		}
	}

	// A standing capsule, taken as its box; it walks on the ground at y = 0 and is stopped by solid colliders.
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2;
		public Vector3 center;
		[NonSerialized] public bool isGrounded;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float w = 2 * radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
				return new Bounds(transform.TransformPoint(center), new Vector3(w, Math.Max(height * Math.Abs(s.y), w), w));
			}
		}

		/// <summary>
		/// This Move returns nothing. Unity's CharacterController.Move returns CollisionFlags,
		/// which say whether the sides, top or bottom were hit.
		/// </summary>
		public void Move(Vector3 motion)
		{
			if (!enabled)
				return;
			Bounds reach = bounds;
			reach.extents += new Vector3(Math.Abs(motion.x), Math.Abs(motion.y), Math.Abs(motion.z));
			Collider[] solid = Physics.All().Where(c => !c.isTrigger && c != this && reach.Intersects(c.bounds) && !Physics.Ignored(this, c) && !c.transform.IsChildOf(transform)).ToArray();
			HashSet<Collider> inside = new HashSet<Collider>(solid.Where(Overlaps));
			isGrounded = false;
			// Each axis is moved separately, and an axis whose move runs into a solid collider is
			// undone whole. The controller can stop short of a surface and never climbs steps or
			// slopes. Unity's Move slides along surfaces and steps up to stepOffset.
			Step(new Vector3(motion.x, 0, 0), solid, inside);
			Step(new Vector3(0, 0, motion.z), solid, inside);
			if (!Step(new Vector3(0, motion.y, 0), solid, inside) && motion.y < 0)
				isGrounded = true;
			float bottom = bounds.min.y;
			if (bottom <= 0.001f)
			{
				transform.position += new Vector3(0, -bottom, 0);
				isGrounded = true;
			}
		}

		// Moves by one axis of the motion unless that runs into a solid collider it was not already in.
		bool Step(Vector3 delta, Collider[] solid, HashSet<Collider> inside)
		{
			transform.position += delta;
			if (!solid.Any(c => !inside.Contains(c) && Overlaps(c)))
				return true;
			transform.position -= delta;
			return false;
		}
	}
}
