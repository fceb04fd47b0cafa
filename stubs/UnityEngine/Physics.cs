// Stand-in for the Unity engine's physics queries and cameras: world-aligned box colliders on
// layers, nearest-hit Raycast/Linecast, trigger enters, and an orthographic camera along +z.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		Vector3 min => transform.position + center - size * 0.5f;
		Vector3 max => transform.position + center + size * 0.5f;

		internal bool Overlaps(Collider o)
		{
			Vector3 low = min, high = max, otherLow = o.min, otherHigh = o.max;
			return low.x <= otherHigh.x && otherLow.x <= high.x && low.y <= otherHigh.y && otherLow.y <= high.y
				&& low.z <= otherHigh.z && otherLow.z <= high.z;
		}

		/// <summary>The fraction of the way from a to b where the segment enters the box, or infinity.</summary>
		internal float Enter(Vector3 a, Vector3 b)
		{
			float enter = 0, leave = 1;
			float[] from = { a.x, a.y, a.z }, way = { b.x - a.x, b.y - a.y, b.z - a.z };
			float[] low = { min.x, min.y, min.z }, high = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(way[i]) < 1e-9f)
				{
					if (from[i] < low[i] || from[i] > high[i]) return float.PositiveInfinity;
					continue;
				}
				float t1 = (low[i] - from[i]) / way[i], t2 = (high[i] - from[i]) / way[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				leave = Math.Min(leave, Math.Max(t1, t2));
			}
			return enter <= leave ? enter : float.PositiveInfinity;
		}
	}

	public class BoxCollider : Collider { }

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) => layerName == "UI" ? 5 : layerName == "Default" ? 0 : -1;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
			Linecast(ray.origin, ray.origin + ray.direction * Math.Min(maxDistance, 1e6f), out hitInfo, layerMask);

		/// <summary>The nearest collider in the mask that the segment from start to end meets.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = default;
			float nearest = float.PositiveInfinity;
			foreach (var c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				float t = c.Enter(start, end);
				if (t < nearest) { nearest = t; hitInfo.collider = c; }
			}
			return hitInfo.collider != null;
		}

		/// <summary>Calls OnTriggerEnter(other) on a trigger's scripts when it starts to overlap another collider.</summary>
		internal static void Step()
		{
			var all = Colliders();
			foreach (var trigger in all.Where(c => c.isTrigger))
				foreach (var other in all.Where(c => c.gameObject != trigger.gameObject))
				{
					if (!trigger.Overlaps(other)) touching.Remove((trigger, other));
					else if (touching.Add((trigger, other)))
						foreach (var b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
							Engine.Send(b, "OnTriggerEnter", other);
				}
		}
	}

	/// <summary>Orthographic, looking along +z, 100 screen pixels a world unit on an 800 x 480 screen.</summary>
	public class Camera : Behaviour
	{
		const float pixels = 100, width = 800, height = 480;

		public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position
			+ new Vector3((pos.x - width / 2) / pixels, (pos.y - height / 2) / pixels, 0), new Vector3(0, 0, 1));

		public Vector3 WorldToScreenPoint(Vector3 pos)
		{
			var d = pos - transform.position;
			return new Vector3(d.x * pixels + width / 2, d.y * pixels + height / 2, d.z);
		}
	}
}
