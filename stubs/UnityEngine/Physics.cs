// Engine stand-in: plain 2D physics. Colliders are axis-aligned boxes in world space (a polygon uses
// the box around its path); raycasts; OnTriggerEnter2D when a trigger starts to overlap a collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Layer names, colliders and ray and trigger checks in 2D, where every collider is the
	/// axis-aligned box of its local shape, scaled and moved by its transform.
	/// </summary>
	public struct LayerMask
	{
		private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		public int value;

		/// <summary>Host: names a layer, as the project settings do.</summary>
		public static void Define(int layer, string name)
		{
			names[layer] = name;
		}

		public static int NameToLayer(string layerName)
		{
			foreach (var pair in names)
			{
				if (pair.Value == layerName)
				{
					return pair.Key;
				}
			}
			return -1;
		}

		public static string LayerToName(int layer)
		{
			return names.ContainsKey(layer) ? names[layer] : "";
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer >= 0)
				{
					mask |= 1 << layer;
				}
			}
			return mask;
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int value)
		{
			return new LayerMask { value = value };
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }

		/// <summary>The collider's box in local units, before the transform.</summary>
		internal virtual Rect LocalBox
		{
			get { return new Rect(offset.x, offset.y, 0, 0); }
		}

		public Bounds bounds
		{
			get
			{
				Rect box = LocalBox;
				Vector3 scale = transform.lossyScale;
				Vector3 center = transform.position + Vector3.Scale(scale, new Vector3(box.center.x, box.center.y, 0));
				return new Bounds(new Vector3(center.x, center.y, 0), new Vector3(Math.Abs(box.width * scale.x), Math.Abs(box.height * scale.y), 0));
			}
		}

		public Rigidbody2D attachedRigidbody
		{
			get { return GetComponent<Rigidbody2D>(); }
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		internal override Rect LocalBox
		{
			get { return new Rect(offset.x - size.x / 2, offset.y - size.y / 2, size.x, size.y); }
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		private Vector2[] path = new Vector2[0];

		public void SetPath(int index, Vector2[] points)
		{
			// The index is ignored and the caller's array itself is kept, unlike Unity, which
			// copies the points into the path at that index.
			path = points;
		}

		public Vector2[] points
		{
			get { return path; }
			set { path = value; }
		}

		internal override Rect LocalBox
		{
			get
			{
				if (path.Length == 0)
				{
					return new Rect(offset.x, offset.y, 0, 0);
				}
				float minX = path.Min(p => p.x), maxX = path.Max(p => p.x);
				float minY = path.Min(p => p.y), maxY = path.Max(p => p.y);
				return new Rect(minX + offset.x, minY + offset.y, maxX - minX, maxY - minY);
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic { get; set; }
		public Vector2 velocity { get; set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Vector2 normal;
		public float distance;

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		private static List<Collider2D> gathered;
		private static int gatheredVersion = -1;

		public static Vector2 gravity = new Vector2(0, -9.81f);

		/// <summary>
		/// The enabled colliders of active scene objects. The list of all colliders is gathered again
		/// only when objects or components were added or removed since, not for every raycast.
		/// </summary>
		internal static List<Collider2D> Colliders()
		{
			if (gatheredVersion != Engine.Version)
			{
				gathered = new List<Collider2D>();
				foreach (GameObject go in Engine.SceneObjects())
				{
					gathered.AddRange(go.components.OfType<Collider2D>());
				}
				gatheredVersion = Engine.Version;
			}
			return gathered.Where(col => col.enabled && !col.destroyed && col.gameObject.activeInHierarchy).ToList();
		}

		/// <summary>The nearest enabled, non-trigger collider on the masked layers along the ray.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
		{
			RaycastHit2D best = new RaycastHit2D();
			best.distance = float.PositiveInfinity;
			Vector2 dir = direction.normalized;
			foreach (Collider2D col in Colliders())
			{
				// Triggers are always skipped, unlike Unity, whose raycasts hit triggers while
				// Physics2D.queriesHitTriggers is on, as it is by default.
				if (col.isTrigger || (layerMask & (1 << col.gameObject.layer)) == 0)
				{
					continue;
				}
				Bounds b = col.bounds;
				float enter;
				Vector2 normal;
				if (RayBox(origin, dir, b, out enter, out normal) && enter <= distance && enter < best.distance)
				{
					best = new RaycastHit2D { collider = col, point = origin + dir * enter, normal = normal, distance = enter };
				}
			}
			if (best.collider == null)
			{
				best.distance = 0;
			}
			return best;
		}

		private static bool RayBox(Vector2 origin, Vector2 dir, Bounds b, out float enter, out Vector2 normal)
		{
			enter = 0;
			normal = Vector2.zero;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			Vector2 nMin = Vector2.zero;
			float[] o = { origin.x, origin.y }, d = { dir.x, dir.y }, min = { b.min.x, b.min.y }, max = { b.max.x, b.max.y };
			for (int axis = 0; axis < 2; axis++)
			{
				if (Math.Abs(d[axis]) < 1e-9f)
				{
					if (o[axis] < min[axis] || o[axis] > max[axis])
					{
						return false;
					}
					continue;
				}
				float t1 = (min[axis] - o[axis]) / d[axis];
				float t2 = (max[axis] - o[axis]) / d[axis];
				float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
				if (near > tMin)
				{
					tMin = near;
					nMin = axis == 0 ? new Vector2(-Math.Sign(d[0]), 0) : new Vector2(0, -Math.Sign(d[1]));
				}
				tMax = Math.Min(tMax, far);
			}
			if (tMax <= 0 || tMax < tMin)
			{
				return false;
			}
			enter = Math.Max(tMin, 0);
			normal = nMin;
			return true;
		}

		private static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y;
		}

		/// <summary>After each fixed step: a trigger that starts to overlap a collider tells both objects.</summary>
		internal static void Step()
		{
			// Only entering overlaps are reported; unlike Unity, no OnTriggerStay2D,
			// OnTriggerExit2D or collision messages are sent.
			List<Collider2D> all = Colliders();
			Bounds[] bounds = all.Select(c => c.bounds).ToArray();
			bool[] bodies = all.Select(c => c.attachedRigidbody != null).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
			for (int t = 0; t < all.Count; t++)
			{
				Collider2D trigger = all[t];
				if (!trigger.isTrigger)
				{
					continue;
				}
				for (int o = 0; o < all.Count; o++)
				{
					Collider2D other = all[o];
					if (o == t || other.gameObject == trigger.gameObject || (other.isTrigger && other.GetHashCode() < trigger.GetHashCode()))
					{
						continue;
					}
					if ((!bodies[t] && !bodies[o]) || !Overlap(bounds[t], bounds[o]))
					{
						continue;
					}
					now.Add((trigger, other));
					if (!touching.Contains((trigger, other)))
					{
						entered.Add((trigger, other));
					}
				}
			}
			touching = now;
			foreach (var pair in entered)
			{
				if (pair.Item1 && pair.Item2)
				{
					pair.Item1.gameObject.SendMessage("OnTriggerEnter2D", pair.Item2, SendMessageOptions.DontRequireReceiver);
					pair.Item2.gameObject.SendMessage("OnTriggerEnter2D", pair.Item1, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
