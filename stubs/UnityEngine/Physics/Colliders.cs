// Stand-in of the Unity engine: colliders and physic materials. Plain implementation, no rendering.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	// Only named by an inspector field here; colliders all act with Unity's default material (friction 0.6, no bounce).
	public class PhysicMaterial : Object { }

	public abstract class Collider : Component
	{
		internal Shp s;
		internal Vector3 mn, mx;
		internal Rigidbody body;

		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; }
				return null;
			}
		}
		public Bounds bounds { get { Refresh(); return new Bounds((mn + mx) * 0.5f, mx - mn); } }

		internal abstract void Refresh();
		internal virtual double Param => 0;
		double key = double.NaN;
		int bv = -1;
		// Refreshes the world shape only when the transform chain or the collider's own values changed.
		internal void Sync()
		{
			double k = Param;
			for (var t = transform; t is not null; t = t.p) k = k * 1.7 + H(t.lp) + 11 * (t.lr.x + 3.1 * t.lr.y + 7.3 * t.lr.z + 13.7 * t.lr.w) + 17 * H(t.ls);
			if (k != key) { key = k; bv = -1; Refresh(); }
			if (bv != Physics.bodyVersion) { bv = Physics.bodyVersion; body = attachedRigidbody; }
		}
		internal static double H(Vector3 v) => v.x + 3.1 * v.y + 7.3 * v.z;
		internal virtual bool Tris => false;
		internal virtual void GetTris(Vector3 lo, Vector3 hi, List<Tri> res) { }
		internal virtual bool Ray(Vector3 o, Vector3 d, float max, out float t, out Vector3 n) => Geo.RayShape(s, o, d, max, out t, out n);
		internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;

		internal void Box(Vector3 c, Vector3 half, Quaternion q)
		{
			s = new Shp { box = true, c = c, x = q * Vector3.right, y = q * Vector3.up, z = q * Vector3.forward, e = half };
			Geo.Aabb(s, out mn, out mx);
		}
		internal void Seg(Vector3 a, Vector3 b, float r)
		{
			s = new Shp { a = a, b = b, c = (a + b) * 0.5f, r = r };
			Geo.Aabb(s, out mn, out mx);
		}
		internal override void InternalOnAdded() => Physics.cols.Add(this);
		internal override void InternalOnRemoved() => Physics.cols.Remove(this);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override double Param => H(center) + 5.3 * H(size);
		internal override void Refresh() => Box(transform.TransformPoint(center), Vector3.Scale(size * 0.5f, Geo.Abs(transform.lossyScale)), transform.rotation);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override double Param => H(center) + 5.3 * radius;
		internal override void Refresh()
		{
			var k = Geo.Abs(transform.lossyScale); var c = transform.TransformPoint(center);
			Seg(c, c, radius * Math.Max(k.x, Math.Max(k.y, k.z)));
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		internal override double Param => H(center) + 5.3 * radius + 9.1 * height;
		// Along the local Y axis (Unity's default direction).
		internal override void Refresh()
		{
			var k = Geo.Abs(transform.lossyScale);
			float r = radius * Math.Max(k.x, k.z), half = Math.Max(0, height * 0.5f * k.y - r);
			var ax = transform.rotation * Vector3.up * half;
			var c = transform.TransformPoint(center);
			Seg(c + ax, c - ax, r);
		}
	}

	public class MeshCollider : Collider
	{
		Mesh m;
		Bvh bvh;
		Vector3 kp, ks;
		Quaternion kr;
		public Mesh sharedMesh { get => m; set { m = value; bvh = null; } }
		Mesh Msh => m != null ? m : (m = GetComponent<MeshFilter>()?.sharedMesh);

		internal override void InternalOnAdded() { base.InternalOnAdded(); _ = Msh; }
		internal override double Param => Msh == null ? 0 : RuntimeHelpers.GetHashCode(m) + H(m.bounds.size);
		internal override void Refresh()
		{
			var t = transform;
			if (Msh == null) { Box(t.position, Vector3.zero, t.rotation); return; }
			var b = m.bounds;
			Box(t.TransformPoint(b.center), Vector3.Scale(b.extents, Geo.Abs(t.lossyScale)), t.rotation);
		}
		// Static and kinematic mesh colliders collide by their triangles; on a moving body or as a trigger, by their box.
		internal override bool Tris => !isTrigger && (body == null || body.isKinematic) && Msh != null;
		Bvh Tree()
		{
			var t = transform;
			if (bvh == null || t.position != kp || t.rotation != kr || t.lossyScale != ks)
			{
				kp = t.position; kr = t.rotation; ks = t.lossyScale;
				bvh = new Bvh(m, t.localToWorldMatrix);
			}
			return bvh;
		}
		internal override void GetTris(Vector3 lo, Vector3 hi, List<Tri> res) => Tree().Query(lo, hi, res);
		internal override bool Ray(Vector3 o, Vector3 d, float max, out float t, out Vector3 n)
		{
			if (!Tris) return base.Ray(o, d, max, out t, out n);
			return Tree().Ray(o, d, max, out t, out n);
		}
	}

	public class TerrainCollider : Collider
	{
		public TerrainData terrainData { get; set; }
		TerrainData D => terrainData != null ? terrainData : GetComponent<Terrain>()?.terrainData;

		internal override double Param => D == null ? 0 : RuntimeHelpers.GetHashCode(D) + H(D.size);
		internal override void Refresh()
		{
			var z = D != null ? D.size * 0.5f : Vector3.zero;
			Box(transform.position + z, z, Quaternion.identity);
		}
		internal override bool Tris => D != null;

		// Two triangles per heightmap cell, split along the cell diagonal as TerrainData.Height interpolates.
		internal override void GetTris(Vector3 lo, Vector3 hi, List<Tri> res)
		{
			var d = D; var P = transform.position; int R = d.heightmapResolution;
			float sx = d.size.x / (R - 1), sz = d.size.z / (R - 1);
			int i0 = Math.Max(0, (int)Math.Floor((lo.x - P.x) / sx)), i1 = Math.Min(R - 2, (int)Math.Floor((hi.x - P.x) / sx));
			int j0 = Math.Max(0, (int)Math.Floor((lo.z - P.z) / sz)), j1 = Math.Min(R - 2, (int)Math.Floor((hi.z - P.z) / sz));
			for (int j = j0; j <= j1; j++)
				for (int i = i0; i <= i1; i++)
				{
					Vector3 v00 = V(d, P, i, j, sx, sz), v10 = V(d, P, i + 1, j, sx, sz), v01 = V(d, P, i, j + 1, sx, sz), v11 = V(d, P, i + 1, j + 1, sx, sz);
					res.Add(new Tri { a = v00, b = v01, c = v11 });
					res.Add(new Tri { a = v00, b = v11, c = v10 });
				}
		}
		static Vector3 V(TerrainData d, Vector3 P, int i, int j, float sx, float sz) => new Vector3(P.x + i * sx, P.y + d.h[j * d.heightmapResolution + i] * d.size.y, P.z + j * sz);

		// A shape whose center is under the surface is pushed up onto it (the heightmap is solid below).
		internal bool Below(in Shp sh, out Vector3 n, out float dp, out Vector3 p)
		{
			var d = D; var P = transform.position; n = Vector3.up; dp = 0; p = sh.c;
			float u = (sh.c.x - P.x) / d.size.x, v = (sh.c.z - P.z) / d.size.z;
			if (u < 0 || u > 1 || v < 0 || v > 1) return false;
			float h = P.y + d.GetInterpolatedHeight(u, v);
			if (sh.c.y >= h) return false;
			dp = h - (sh.box ? sh.c.y - Geo.Ext(sh).y : Math.Min(sh.a.y, sh.b.y) - sh.r);
			p = new Vector3(sh.c.x, h, sh.c.z);
			return true;
		}

		// Marches along the ray one cell at a time (horizontally), testing the cells' triangles.
		internal override bool Ray(Vector3 o, Vector3 d, float max, out float t, out Vector3 n)
		{
			t = 0; n = Vector3.up;
			if (!Geo.RayAabb(o, d, mn, mx, max, out float t0, out float t1)) return false;
			var td = D; int R = td.heightmapResolution;
			float cell = Math.Min(td.size.x, td.size.z) / (R - 1), step = cell / Math.Max(new Vector2(d.x, d.z).magnitude, 1e-4f);
			var l = new List<Tri>();
			for (float a = t0; a <= t1; a += step)
			{
				float b = Math.Min(a + step, t1), best = b + 1e-4f;
				Vector3 pa = o + d * a, pb = o + d * b;
				l.Clear(); GetTris(Vector3.Min(pa, pb) - Vector3.one * 1e-3f, Vector3.Max(pa, pb) + Vector3.one * 1e-3f, l);
				bool hit = false;
				foreach (var q in l) hit |= Geo.RayTri(o, d, q, ref best, ref n);
				if (hit) { t = best; return true; }
			}
			return false;
		}
	}
}
