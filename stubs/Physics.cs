// Stands in for the engine's physics queries: rays, raycast hits and colliders (box, sphere, mesh as unit box).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Physics.Raycast here tests the ray against each collider on every active object in the ray's
	/// layers, one by one, and keeps the nearest hit, where Unity queries its physics scene.
	/// </summary>
	public struct Ray
	{
		Vector3 m_Origin, m_Direction;

		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in Engine.AllObjects) {
				if (go == null || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.GetComponents(typeof(Collider))) {
					RaycastHit h;
					if (((Collider)c).Raycast(ray, out h, maxDistance) && (!found || h.distance < hitInfo.distance)) {
						hitInfo = h;
						found = true;
					}
				}
			}
			return found;
		}
	}

	public partial class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// Hit test against this collider alone (enabled flag included); rays that start inside miss.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float t;
			Vector3 n;
			if (!enabled || !Intersect(ray, out t, out n) || t > maxDistance) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(t), normal = n, distance = t, collider = this };
			return true;
		}

		internal virtual bool Intersect(Ray ray, out float t, out Vector3 normal) { t = 0f; normal = Vector3.zero; return false; }

		// Oriented box in the transform's local space (scale included).
		static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		internal bool IntersectBox(Ray ray, Vector3 center, Vector3 size, out float t, out Vector3 normal)
		{
			t = 0f;
			normal = Vector3.zero;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float tMin = float.MinValue, tMax = float.MaxValue;
			int axis = -1;
			float sign = 0f;
			for (int i = 0; i < 3; i++) {
				float c = At(center, i), e = Mathf.Abs(At(size, i)) * 0.5f, oi = At(o, i), di = At(d, i);
				if (Mathf.Abs(di) < 1e-9f) {
					if (oi < c - e || oi > c + e) return false;
					continue;
				}
				float t1 = (c - e - oi) / di, t2 = (c + e - oi) / di;
				float s = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
				if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return false;
			}
			if (axis < 0 || tMin < 0f) return false;
			t = tMin;
			normal = transform.rotation * new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
			return true;
		}
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool Intersect(Ray ray, out float t, out Vector3 normal) { return IntersectBox(ray, center, size, out t, out normal); }
	}

	public partial class MeshCollider : Collider
	{
		/// <summary>
		/// A mesh collider is hit-tested as its transform's unit cube, whatever the mesh holds,
		/// where Unity tests the mesh's own triangles.
		/// </summary>
		internal override bool Intersect(Ray ray, out float t, out Vector3 normal) { return IntersectBox(ray, Vector3.zero, Vector3.one, out t, out normal); }
	}

	public partial class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override bool Intersect(Ray ray, out float t, out Vector3 normal)
		{
			t = 0f;
			normal = Vector3.zero;
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float q = Vector3.Dot(oc, oc) - r * r;
			if (q <= 0f) return false;
			float disc = b * b - q;
			if (disc < 0f || b > 0f) return false;
			t = -b - Mathf.Sqrt(disc);
			normal = (ray.GetPoint(t) - c).normalized;
			return true;
		}
	}
}
