// Stand-in for Unity's physics, plain: rigid bodies, axis-aligned box colliders, triggers and
// collisions, raycasts, wheel colliders, and the particles that collide.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public Vector3 inertiaTensor = Vector3.one;
		public float mass = 1, drag = 0, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		/// <summary>
		/// Changes velocity at once, by force / mass * Time.deltaTime. Unity queues the force until
		/// the next physics step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }
		public void AddRelativeTorque(float x, float y, float z)
		{
			Vector3 a = new Vector3(x / inertiaTensor.x, y / inertiaTensor.y, z / inertiaTensor.z);
			angularVelocity += transform.rotation * a * Time.deltaTime;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal Vector3 Center { get { return transform.TransformPoint(center); } }
		internal Vector3 Half
		{
			get
			{
				// Ignores the object's rotation, so every box stays aligned with the world axes.
				// Unity's boxes turn with their object.
				Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}
		/// <summary>Whether a screen point falls on the box as the camera shows it (flat along z).</summary>
		public bool HitOnScreen(Camera view, Vector2 screen)
		{
			if (view == null) return false;
			Vector3 p = view.ScreenToWorldPoint(screen), c = Center, h = Half;
			return Math.Abs(p.x - c.x) < h.x && Math.Abs(p.y - c.y) < h.y;
		}
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f;
		public float motorTorque, brakeTorque, steerAngle;
		public bool isGrounded { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>Speed lost a second for each unit of brake torque, and gained for each unit of
		/// motor torque, on a grounded wheel.</summary>
		public static float brakeScale = 0.05f, motorScale = 1f;
		internal static HashSet<Tuple<BoxCollider, BoxCollider>> contacts = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		static IEnumerable<T> All<T>() where T : Component
		{
			return Engine.live.SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// Ignores layers, so an object on Unity's Ignore Raycast layer is still hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			float d;
			return Cast(origin, direction, distance, false, null, out d) != null;
		}

		/// <summary>The nearest box the ray enters within max; a box that holds the origin is not hit.</summary>
		internal static BoxCollider Cast(Vector3 origin, Vector3 dir, float max, bool solidOnly, Rigidbody ignore, out float distance)
		{
			BoxCollider best = null;
			distance = max;
			Vector3 n = dir.normalized;
			foreach (BoxCollider b in All<BoxCollider>())
			{
				if ((solidOnly && b.isTrigger) || (ignore != null && b.attachedRigidbody == ignore)) continue;
				Vector3 c = b.Center, h = b.Half;
				float near = 0, far = max;
				bool inside = true, miss = false;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = Get(origin, axis), d = Get(n, axis), lo = Get(c, axis) - Get(h, axis), hi = Get(c, axis) + Get(h, axis);
					if (o <= lo || o >= hi) inside = false;
					if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) miss = true; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (inside || miss || near > far || near > distance) continue;
				best = b;
				distance = near;
			}
			return best;
		}
		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in All<Rigidbody>())
			{
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= 1 - body.drag * dt;
				body.transform.position += body.velocity * dt;
				Vector3 w = body.angularVelocity * (1 - body.angularDrag * dt);
				if ((body.constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
				if ((body.constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
				if ((body.constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
				body.angularVelocity = w;
				if (w.magnitude > 0) body.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * body.transform.rotation;
				Wheels(body, dt);
			}
			foreach (ParticleSystem p in All<ParticleSystem>())
			{
				if (!p.isPlaying || !p.collision) continue;
				float d;
				// Casts one ray straight down from the system's position each step while it plays,
				// whatever its particles do, and tells only the hit object. Unity tests each
				// particle and also messages the particle system's object.
				BoxCollider hit = Cast(p.transform.position, -Vector3.up, 100000, true, null, out d);
				if (hit != null) hit.gameObject.SendMessage("OnParticleCollision", p.gameObject);
			}
			Contacts();
		}

		/// <summary>A short ray down from each wheel: a wheel on the ground holds its body up and
		/// brakes or drives it.</summary>
		static void Wheels(Rigidbody body, float dt)
		{
			float lift = 0;
			foreach (WheelCollider wheel in body.gameObject.GetComponentsInChildren<WheelCollider>())
			{
				float d;
				wheel.isGrounded = Cast(wheel.transform.position, -Vector3.up, wheel.radius + wheel.suspensionDistance, true, body, out d) != null;
				if (!wheel.isGrounded) continue;
				lift = Math.Max(lift, wheel.radius - d);
				Vector3 flat = new Vector3(body.velocity.x, 0, body.velocity.z);
				Vector3 ahead = body.transform.forward;
				// Drives along the body's forward direction. steerAngle has no effect and there is
				// no sideways grip, unlike Unity's wheel model.
				flat += new Vector3(ahead.x, 0, ahead.z).normalized * wheel.motorTorque * motorScale / body.mass * dt;
				float brake = wheel.brakeTorque * brakeScale / body.mass * dt;
				flat = flat.magnitude <= brake ? Vector3.zero : flat - flat.normalized * brake;
				body.velocity = new Vector3(flat.x, body.velocity.y, flat.z);
			}
			if (lift > 0)
			{
				body.transform.position += Vector3.up * lift;
				if (body.velocity.y < 0) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
			}
		}

		static bool Overlap(BoxCollider a, BoxCollider b, out Vector3 depth)
		{
			Vector3 d = a.Center - b.Center, h = a.Half + b.Half;
			depth = new Vector3(h.x - Math.Abs(d.x), h.y - Math.Abs(d.y), h.z - Math.Abs(d.z));
			return depth.x > 0 && depth.y > 0 && depth.z > 0;
		}

		static void Tell(Collider self, string message, object other)
		{
			self.gameObject.SendMessage(message, other);
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) r.gameObject.SendMessage(message, other);
		}

		/// <summary>Trigger enter and exit, and collision enter, between overlapping boxes when one
		/// side has a body, never between two boxes of one body; solid boxes push a body out.</summary>
		static void Contacts()
		{
			BoxCollider[] boxes = All<BoxCollider>().ToArray();
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Length; i++)
			{
				for (int j = i + 1; j < boxes.Length; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					Vector3 depth;
					if ((ra == null && rb == null) || ra == rb || a.destroyed || b.destroyed || !Overlap(a, b, out depth)) continue;
					Tuple<BoxCollider, BoxCollider> key = Tuple.Create(a, b);
					now.Add(key);
					bool fresh = !contacts.Contains(key);
					if (a.isTrigger || b.isTrigger)
					{
						if (fresh) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
						continue;
					}
					// Collision messages go out even when neither side can move. Unity sends none
					// between a kinematic body and a static or kinematic collider.
					if (fresh)
					{
						Tell(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
						Tell(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
					}
					Rigidbody moved = ra != null && !ra.isKinematic ? ra : rb != null && !rb.isKinematic ? rb : null;
					if (moved != null) PushOut(moved, moved == ra ? a.Center - b.Center : b.Center - a.Center, depth);
				}
			}
			foreach (Tuple<BoxCollider, BoxCollider> old in contacts)
			{
				if (now.Contains(old) || old.Item1.destroyed || old.Item2.destroyed) continue;
				if (old.Item1.isTrigger || old.Item2.isTrigger)
				{
					Tell(old.Item1, "OnTriggerExit", old.Item2);
					Tell(old.Item2, "OnTriggerExit", old.Item1);
				}
			}
			contacts = now;
		}

		static void PushOut(Rigidbody body, Vector3 away, Vector3 depth)
		{
			Vector3 v = body.velocity, push;
			if (depth.y <= depth.x && depth.y <= depth.z) { push = new Vector3(0, Math.Sign(away.y) * depth.y, 0); if (v.y * away.y < 0) v.y = 0; }
			else if (depth.x <= depth.z) { push = new Vector3(Math.Sign(away.x) * depth.x, 0, 0); if (v.x * away.x < 0) v.x = 0; }
			else { push = new Vector3(0, 0, Math.Sign(away.z) * depth.z); if (v.z * away.z < 0) v.z = 0; }
			body.transform.position += push;
			body.velocity = v;
		}
	}
}
