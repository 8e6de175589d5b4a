// A stand-in for the Unity engine: a plain axis-aligned 2D physics, with gravity, forces, push-out
// from static colliders and the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>
		/// Has no effect here, since nothing rotates bodies; in Unity it stops physics from turning
		/// the body.
		/// </summary>
		public bool freezeRotation;
		internal Vector2 force;

		// Mass 1: the force is applied over the next physics step.
		public void AddForce(Vector2 f) => force += f;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal abstract Vector2 half { get; }
		internal Vector2 center => transform.position;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 half => size * 0.5f;
	}

	// Taken as its bounding square.
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 half => new Vector2(radius, radius);
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public static class Physics2D
	{
		static readonly Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> contacts = new();

		static List<Collider2D> Colliders() => Engine.Live().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

		// Overlapping or touching.
		static bool Overlap(Vector2 a, Vector2 ha, Vector2 b, Vector2 hb) => Math.Abs(a.x - b.x) <= ha.x + hb.x + 1e-4f && Math.Abs(a.y - b.y) <= ha.y + hb.y + 1e-4f;

		/// <summary>
		/// The circle is tested as its bounding square, so points near the square's corners count
		/// as overlapping, unlike Unity.
		/// </summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
			Colliders().Find(c => (layerMask & 1 << c.gameObject.layer) != 0 && Overlap(c.center, c.half, point, new Vector2(radius, radius)));

		internal static void Step(float dt)
		{
			List<Collider2D> colliders = Colliders();
			foreach (Rigidbody2D body in Engine.Live().SelectMany(o => o.components.OfType<Rigidbody2D>()))
			{
				body.velocity += (gravity + body.force) * dt;
				body.force = default;
				body.transform.position += (Vector3)(body.velocity * dt);
				foreach (Collider2D c in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
					foreach (Collider2D wall in colliders.Where(w => !w.isTrigger && !w.GetComponent<Rigidbody2D>()))
						PushOut(body, c, wall);
			}
			Vector2[] centers = colliders.Select(c => c.center).ToArray();
			bool[] bodies = colliders.Select(c => (bool)c.GetComponent<Rigidbody2D>()).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if ((bodies[i] || bodies[j]) && Overlap(centers[i], colliders[i].half, centers[j], colliders[j].half))
						now.Add((colliders[i], colliders[j]));
			foreach (var pair in now)
			{
				if (!contacts.Contains(pair))
					Message(pair, "Enter");
				Message(pair, "Stay");
			}
			foreach (var pair in contacts.Where(p => !now.Contains(p)))
				Message(pair, "Exit");
			contacts = now;
		}

		// Along the axis of least overlap; that component of the velocity is zeroed.
		static void PushOut(Rigidbody2D body, Collider2D c, Collider2D wall)
		{
			Vector2 d = c.center - wall.center;
			float ox = c.half.x + wall.half.x - Math.Abs(d.x);
			float oy = c.half.y + wall.half.y - Math.Abs(d.y);
			if (ox <= 0 || oy <= 0)
				return;
			if (ox < oy)
			{
				body.transform.position += new Vector3(Math.Sign(d.x) * ox, 0, 0);
				body.velocity.x = 0;
			}
			else
			{
				body.transform.position += new Vector3(0, Math.Sign(d.y) * oy, 0);
				body.velocity.y = 0;
			}
		}

		static void Message((Collider2D a, Collider2D b) pair, string kind)
		{
			if (pair.a.isTrigger || pair.b.isTrigger)
			{
				pair.a.gameObject.SendMessage("OnTrigger" + kind + "2D", pair.b);
				pair.b.gameObject.SendMessage("OnTrigger" + kind + "2D", pair.a);
			}
			else
			{
				pair.a.gameObject.SendMessage("OnCollision" + kind + "2D", new Collision2D { gameObject = pair.b.gameObject });
				pair.b.gameObject.SendMessage("OnCollision" + kind + "2D", new Collision2D { gameObject = pair.a.gameObject });
			}
		}
	}
}
