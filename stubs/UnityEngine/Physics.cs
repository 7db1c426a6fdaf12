// Stand-in for the game engine's physics: box colliders, sphere overlap and falling bodies.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>Axis-aligned box: world box is position + center ± size / 2.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public static class Physics
	{
		/// <summary>Colliders of active objects whose box meets the sphere, in creation order.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> hits = new List<Collider>();
			foreach (BoxCollider box in Boxes())
			{
				Vector3 min = box.min, max = box.max;
				float dx = position.x - Mathf.Clamp(position.x, min.x, max.x);
				float dy = position.y - Mathf.Clamp(position.y, min.y, max.y);
				float dz = position.z - Mathf.Clamp(position.z, min.z, max.z);
				if (dx * dx + dy * dy + dz * dz <= radius * radius) hits.Add(box);
			}
			return hits.ToArray();
		}

		private static IEnumerable<BoxCollider> Boxes()
		{
			foreach (GameObject g in EngineHost.objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components)
				{
					if (c is BoxCollider box && box.enabled) yield return box;
				}
			}
		}

		/// <summary>
		/// After Update each body moves by its velocity; one moving down through the top of another
		/// object's box is set on that top and stops falling.
		/// </summary>
		internal static void MoveBodies()
		{
			foreach (GameObject g in EngineHost.objects.ToArray())
			{
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body == null || !g.activeInHierarchy) continue;
				Vector3 from = g.transform.position;
				Vector3 to = from + body.velocity * Time.deltaTime;
				if (body.velocity.y < 0f)
				{
					foreach (BoxCollider box in Boxes())
					{
						if (box.gameObject == g) continue;
						Vector3 min = box.min, max = box.max;
						if (to.x < min.x || to.x > max.x || to.z < min.z || to.z > max.z) continue;
						if (from.y >= max.y - 1e-4f && to.y < max.y)
						{
							to.y = max.y;
							body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
						}
					}
				}
				g.transform.position = to;
			}
		}
	}
}
