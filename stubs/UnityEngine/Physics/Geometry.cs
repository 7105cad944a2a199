// Stand-in of the Unity engine: physics geometry (shapes, closest points, separating axes, ray tests, triangle BVH). Plain implementation, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// A world-space convex shape: a segment with radius (sphere, capsule) or an oriented box.
	internal struct Shp { public bool box; public Vector3 a, b, c, x, y, z, e; public float r; }
	internal struct Tri { public Vector3 a, b, c; }

	internal static class Geo
	{
		internal const float M = 0.01f;
		static readonly Vector3[] VA = new Vector3[8], VB = new Vector3[8], FA = new Vector3[3], FB = new Vector3[3], EB = new Vector3[3];

		internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		internal static Vector3 Ext(in Shp s) => s.box ? Abs(s.x) * s.e.x + Abs(s.y) * s.e.y + Abs(s.z) * s.e.z : Vector3.zero;
		internal static void Aabb(in Shp s, out Vector3 lo, out Vector3 hi)
		{
			if (s.box) { var x = Ext(s); lo = s.c - x; hi = s.c + x; }
			else { var r = Vector3.one * s.r; lo = Vector3.Min(s.a, s.b) - r; hi = Vector3.Max(s.a, s.b) + r; }
		}
		internal static bool Overlap(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1, float m = M) =>
			a0.x <= b1.x + m && b0.x <= a1.x + m && a0.y <= b1.y + m && b0.y <= a1.y + m && a0.z <= b1.z + m && b0.z <= a1.z + m;

		internal static Vector3 OnSeg(Vector3 p, Vector3 a, Vector3 b)
		{
			var ab = b - a; float l = ab.sqrMagnitude;
			return l < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
		}
		internal static Vector3 OnBox(Vector3 p, in Shp s)
		{
			var d = p - s.c;
			return s.c + s.x * Mathf.Clamp(Vector3.Dot(d, s.x), -s.e.x, s.e.x) + s.y * Mathf.Clamp(Vector3.Dot(d, s.y), -s.e.y, s.e.y) + s.z * Mathf.Clamp(Vector3.Dot(d, s.z), -s.e.z, s.e.z);
		}
		internal static Vector3 OnTri(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
		{
			Vector3 ab = b - a, ac = c - a, ap = p - a;
			float d1 = Vector3.Dot(ab, ap), d2 = Vector3.Dot(ac, ap);
			if (d1 <= 0 && d2 <= 0) return a;
			var bp = p - b; float d3 = Vector3.Dot(ab, bp), d4 = Vector3.Dot(ac, bp);
			if (d3 >= 0 && d4 <= d3) return b;
			float vc = d1 * d4 - d3 * d2;
			if (vc <= 0 && d1 >= 0 && d3 <= 0) return a + ab * (d1 / (d1 - d3));
			var cp = p - c; float d5 = Vector3.Dot(ab, cp), d6 = Vector3.Dot(ac, cp);
			if (d6 >= 0 && d5 <= d6) return c;
			float vb = d5 * d2 - d1 * d6;
			if (vb <= 0 && d2 >= 0 && d6 <= 0) return a + ac * (d2 / (d2 - d6));
			float va = d3 * d6 - d5 * d4;
			if (va <= 0 && d4 - d3 >= 0 && d5 - d6 >= 0) return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));
			float den = 1f / (va + vb + vc);
			return a + ab * (vb * den) + ac * (vc * den);
		}

		// Closest points between segment a-b and a convex set given by its closest-point function (distance is convex along the segment).
		static float SegConvex(Vector3 a, Vector3 b, Func<Vector3, Vector3> cl, out Vector3 p, out Vector3 q)
		{
			float lo = 0, hi = 1;
			if ((b - a).sqrMagnitude > 1e-10f)
			{
				const float g = 0.618034f;
				float m1 = hi - g, m2 = g, f1 = D(a, b, m1, cl), f2 = D(a, b, m2, cl);
				for (int i = 0; i < 24; i++)
					if (f1 <= f2) { hi = m2; m2 = m1; f2 = f1; m1 = hi - g * (hi - lo); f1 = D(a, b, m1, cl); }
					else { lo = m1; m1 = m2; f1 = f2; m2 = lo + g * (hi - lo); f2 = D(a, b, m2, cl); }
			}
			p = Vector3.LerpUnclamped(a, b, (lo + hi) / 2); q = cl(p);
			return (p - q).magnitude;
		}
		static float D(Vector3 a, Vector3 b, float t, Func<Vector3, Vector3> cl) { var p = Vector3.LerpUnclamped(a, b, t); return (p - cl(p)).sqrMagnitude; }

		// Contact of shape s against convex shape o: normal n pushes s out of o by depth d; p is the contact point.
		internal static bool Pair(in Shp s, in Shp o, out Vector3 n, out float d, out Vector3 p)
		{
			if (s.box && o.box)
			{
				Corners(s, VA); Corners(o, VB);
				FA[0] = s.x; FA[1] = s.y; FA[2] = s.z; FB[0] = EB[0] = o.x; FB[1] = EB[1] = o.y; FB[2] = EB[2] = o.z;
				return Sat(8, 3, out n, out d, out p);
			}
			if (s.box) { bool h = Pair(o, s, out n, out d, out p); n = -n; return h; }
			var oo = o;
			float dist = o.box ? SegConvex(s.a, s.b, v => OnBox(v, oo), out var ps, out var qs) : SegConvex(s.a, s.b, v => OnSeg(v, oo.a, oo.b), out ps, out qs);
			float rr = s.r + (o.box ? 0 : o.r);
			if (dist > 1e-5f) { n = (ps - qs) / dist; d = rr - dist; p = qs + n * (o.box ? 0 : o.r); return d > -M; }
			n = Vector3.up; d = rr; p = qs;
			if (o.box)
			{
				d = float.MaxValue;
				for (int k = 0; k < 3; k++)
				{
					Vector3 ax = k == 0 ? o.x : k == 1 ? o.y : o.z; float e = k == 0 ? o.e.x : k == 1 ? o.e.y : o.e.z;
					float pa = Vector3.Dot(s.a - o.c, ax), pb = Vector3.Dot(s.b - o.c, ax);
					float up = e - Math.Min(pa, pb) + s.r, dn = Math.Max(pa, pb) + s.r + e;
					if (up < d) { d = up; n = ax; }
					if (dn < d) { d = dn; n = -ax; }
				}
			}
			return true;
		}

		internal static bool PairTri(in Shp s, in Tri t, out Vector3 n, out float d, out Vector3 p)
		{
			var tn = Vector3.Cross(t.b - t.a, t.c - t.a).normalized;
			if (s.box)
			{
				Corners(s, VA); VB[0] = t.a; VB[1] = t.b; VB[2] = t.c;
				FA[0] = s.x; FA[1] = s.y; FA[2] = s.z; FB[0] = tn; EB[0] = t.b - t.a; EB[1] = t.c - t.b; EB[2] = t.a - t.c;
				return Sat(3, 1, out n, out d, out p, 3);
			}
			var tt = t;
			float dist = SegConvex(s.a, s.b, v => OnTri(v, tt.a, tt.b, tt.c), out var ps, out p);
			if (dist > 1e-5f) { n = (ps - p) / dist; d = s.r - dist; return d > -M; }
			n = Vector3.Dot(tn, s.c - t.a) < 0 ? -tn : tn;
			d = s.r - Math.Min(Vector3.Dot(s.a - t.a, n), Vector3.Dot(s.b - t.a, n));
			return true;
		}

		// Where the contact impulse acts: the center of mass over the shape's support (its points deepest against n),
		// so a body resting on a face gets no torque and one on an edge or corner tips.
		internal static Vector3 Lever(in Shp s, Vector3 n, Vector3 com, Vector3 p, List<Vector3> sup)
		{
			int k = s.box ? 8 : 2;
			if (s.box) Corners(s, VB); else { VB[0] = s.a - n * s.r; VB[1] = s.b - n * s.r; }
			float mn = float.MaxValue; for (int i = 0; i < k; i++) mn = Math.Min(mn, Vector3.Dot(VB[i], n));
			Vector3 lo = Vector3.one * float.MaxValue, hi = -lo;
			sup?.Clear();
			for (int i = 0; i < k; i++) if (Vector3.Dot(VB[i], n) < mn + 0.02f) { lo = Vector3.Min(lo, VB[i]); hi = Vector3.Max(hi, VB[i]); sup?.Add(VB[i]); }
			var q = com - n * Vector3.Dot(com - p, n);
			return Vector3.Max(lo, Vector3.Min(hi, q));
		}

		static void Corners(in Shp s, Vector3[] v)
		{
			int k = 0;
			for (int i = -1; i <= 1; i += 2) for (int j = -1; j <= 1; j += 2) for (int l = -1; l <= 1; l += 2)
				v[k++] = s.c + s.x * (i * s.e.x) + s.y * (j * s.e.y) + s.z * (l * s.e.z);
		}

		// Separating axes between box VA (faces FA) and the point set VB (faces FB, edges EB); A is pushed along n.
		static bool Sat(int nb, int nfb, out Vector3 n, out float d, out Vector3 p, int neb = 3)
		{
			n = Vector3.up; d = 0; p = default; float best = float.MaxValue;
			for (int i = 0; i < 3 + nfb + 3 * neb; i++)
			{
				var L = i < 3 ? FA[i] : i < 3 + nfb ? FB[i - 3] : Vector3.Cross(FA[(i - 3 - nfb) / neb], EB[(i - 3 - nfb) % neb]);
				float lm = L.magnitude;
				if (lm < 1e-5f) continue;
				L /= lm;
				Proj(VA, 8, L, out float a0, out float a1); Proj(VB, nb, L, out float b0, out float b1);
				float up = b1 - a0, dn = a1 - b0;
				if (up < -M || dn < -M) return false;
				float o = Math.Min(up, dn), ob = i >= 3 + nfb ? o * 1.05f + 1e-3f : o;
				if (ob < best) { best = ob; d = o; n = up < dn ? L : -L; }
			}
			float mn = float.MaxValue; foreach (var v in VA) mn = Math.Min(mn, Vector3.Dot(v, n));
			int c = 0; foreach (var v in VA) if (Vector3.Dot(v, n) < mn + 0.02f) { p += v; c++; }
			p = p / c + n * d;
			return true;
		}
		static void Proj(Vector3[] v, int k, Vector3 L, out float lo, out float hi)
		{
			lo = float.MaxValue; hi = float.MinValue;
			for (int i = 0; i < k; i++) { float t = Vector3.Dot(v[i], L); if (t < lo) lo = t; if (t > hi) hi = t; }
		}

		// Ray tests. Convex shapes are not hit from inside (as Unity); triangles are two-sided, normal toward the ray.
		static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-12f) return o >= lo && o <= hi;
			float a = (lo - o) / d, b = (hi - o) / d;
			if (a > b) (a, b) = (b, a);
			if (a > t0) t0 = a;
			if (b < t1) t1 = b;
			return t0 <= t1;
		}
		internal static bool RayAabb(Vector3 o, Vector3 d, Vector3 lo, Vector3 hi, float max, out float t0, out float t1)
		{
			t0 = 0; t1 = max;
			return Slab(o.x, d.x, lo.x, hi.x, ref t0, ref t1) && Slab(o.y, d.y, lo.y, hi.y, ref t0, ref t1) && Slab(o.z, d.z, lo.z, hi.z, ref t0, ref t1);
		}
		internal static bool RayShape(in Shp s, Vector3 o, Vector3 d, float max, out float t, out Vector3 n)
		{
			t = float.MaxValue; n = Vector3.up;
			if (s.box)
			{
				float t0 = float.MinValue, t1 = float.MaxValue; var q = o - s.c;
				for (int k = 0; k < 3; k++)
				{
					var ax = k == 0 ? s.x : k == 1 ? s.y : s.z; float e = k == 0 ? s.e.x : k == 1 ? s.e.y : s.e.z, dd = Vector3.Dot(d, ax), before = t0;
					if (!Slab(Vector3.Dot(q, ax), dd, -e, e, ref t0, ref t1)) return false;
					if (t0 != before) n = dd > 0 ? -ax : ax;
				}
				t = t0;
				return t0 >= 0 && t0 <= max;
			}
			if ((o - OnSeg(o, s.a, s.b)).sqrMagnitude < s.r * s.r) return false;
			Sphere(o, d, s.a, s.r, ref t); Sphere(o, d, s.b, s.r, ref t);
			var ab = s.b - s.a; float len = ab.magnitude;
			if (len > 1e-6f)
			{
				var u = ab / len; Vector3 dp = d - u * Vector3.Dot(d, u), op = (o - s.a) - u * Vector3.Dot(o - s.a, u);
				float A = dp.sqrMagnitude, B = Vector3.Dot(op, dp), C = op.sqrMagnitude - s.r * s.r, disc = B * B - A * C;
				if (A > 1e-12f && disc >= 0)
				{
					float tc = (-B - MathF.Sqrt(disc)) / A, k = Vector3.Dot(o + d * tc - s.a, u);
					if (tc >= 0 && k >= 0 && k <= len && tc < t) t = tc;
				}
			}
			if (t > max) return false;
			var h = o + d * t; n = (h - OnSeg(h, s.a, s.b)).normalized;
			return true;
		}
		static void Sphere(Vector3 o, Vector3 d, Vector3 c, float r, ref float t)
		{
			var oc = o - c; float b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - r * r);
			if (disc < 0) return;
			float x = -b - MathF.Sqrt(disc);
			if (x >= 0 && x < t) t = x;
		}
		internal static bool RayTri(Vector3 o, Vector3 d, in Tri tr, ref float t, ref Vector3 n)
		{
			Vector3 e1 = tr.b - tr.a, e2 = tr.c - tr.a, pv = Vector3.Cross(d, e2);
			float det = Vector3.Dot(e1, pv);
			if (Math.Abs(det) < 1e-12f) return false;
			float inv = 1f / det; var tv = o - tr.a;
			float u = Vector3.Dot(tv, pv) * inv;
			if (u < 0 || u > 1) return false;
			var qv = Vector3.Cross(tv, e1);
			float v = Vector3.Dot(d, qv) * inv, x = Vector3.Dot(e2, qv) * inv;
			if (v < 0 || u + v > 1 || x < 0 || x >= t) return false;
			t = x; n = Vector3.Cross(e1, e2).normalized;
			if (Vector3.Dot(n, d) > 0) n = -n;
			return true;
		}
	}

	// Bounding volume hierarchy over world-space triangles (built once per mesh and pose); boxes as 6 floats (min xyz, max xyz).
	internal class Bvh
	{
		readonly Tri[] t; readonly int[] ix, l, r, st, ct; readonly float[] tb, nb; int nn;
		readonly Stack<int> stack = new Stack<int>();

		internal Bvh(Mesh m, Matrix4x4 w)
		{
			Vector3[] v = m.vertices; int[] tri = m.triangles; int n = tri.Length / 3;
			for (int i = 0; i < v.Length; i++) v[i] = w.MultiplyPoint3x4(v[i]);
			t = new Tri[n]; ix = new int[n]; tb = new float[6 * n];
			for (int i = 0; i < n; i++)
			{
				Vector3 a = v[tri[3 * i]], b = v[tri[3 * i + 1]], c = v[tri[3 * i + 2]], lo = Vector3.Min(a, Vector3.Min(b, c)), hi = Vector3.Max(a, Vector3.Max(b, c));
				t[i] = new Tri { a = a, b = b, c = c }; ix[i] = i;
				tb[6 * i] = lo.x; tb[6 * i + 1] = lo.y; tb[6 * i + 2] = lo.z; tb[6 * i + 3] = hi.x; tb[6 * i + 4] = hi.y; tb[6 * i + 5] = hi.z;
			}
			int cap = 2 * n + 1;
			l = new int[cap]; r = new int[cap]; st = new int[cap]; ct = new int[cap]; nb = new float[6 * cap];
			if (n > 0) Build(0, n);
		}
		int Build(int s, int n)
		{
			int k = nn++;
			Span<float> c = stackalloc float[6];
			for (int a = 0; a < 3; a++) { nb[6 * k + a] = c[a] = float.MaxValue; nb[6 * k + 3 + a] = c[3 + a] = float.MinValue; }
			for (int i = s; i < s + n; i++)
				for (int a = 0, q = 6 * ix[i]; a < 3; a++)
				{
					float lo = tb[q + a], hi = tb[q + 3 + a], m = lo + hi;
					if (lo < nb[6 * k + a]) nb[6 * k + a] = lo;
					if (hi > nb[6 * k + 3 + a]) nb[6 * k + 3 + a] = hi;
					if (m < c[a]) c[a] = m;
					if (m > c[3 + a]) c[3 + a] = m;
				}
			st[k] = s; ct[k] = n; l[k] = -1;
			if (n <= 4) return k;
			int ax = c[3] - c[0] >= c[4] - c[1] && c[3] - c[0] >= c[5] - c[2] ? 0 : c[4] - c[1] >= c[5] - c[2] ? 1 : 2;
			float mid = (c[ax] + c[3 + ax]) / 2; int p = s;
			for (int i = s; i < s + n; i++)
				if (tb[6 * ix[i] + ax] + tb[6 * ix[i] + 3 + ax] < mid) { (ix[i], ix[p]) = (ix[p], ix[i]); p++; }
			if (p == s || p == s + n) p = s + n / 2;
			l[k] = Build(s, p - s); r[k] = Build(p, s + n - p);
			return k;
		}
		Vector3 Lo(int k) => new Vector3(nb[6 * k], nb[6 * k + 1], nb[6 * k + 2]);
		Vector3 Hi(int k) => new Vector3(nb[6 * k + 3], nb[6 * k + 4], nb[6 * k + 5]);
		internal void Query(Vector3 a, Vector3 b, List<Tri> res)
		{
			if (nn == 0) return;
			stack.Clear(); stack.Push(0);
			while (stack.Count > 0)
			{
				int k = stack.Pop();
				if (!Geo.Overlap(Lo(k), Hi(k), a, b, 0)) continue;
				if (l[k] < 0) { for (int i = st[k]; i < st[k] + ct[k]; i++) res.Add(t[ix[i]]); }
				else { stack.Push(l[k]); stack.Push(r[k]); }
			}
		}
		internal bool Ray(Vector3 o, Vector3 d, float max, out float best, out Vector3 n)
		{
			best = max; n = Vector3.up; bool hit = false;
			if (nn == 0) return false;
			stack.Clear(); stack.Push(0);
			while (stack.Count > 0)
			{
				int k = stack.Pop();
				if (!Geo.RayAabb(o, d, Lo(k), Hi(k), best, out _, out _)) continue;
				if (l[k] < 0) { for (int i = st[k]; i < st[k] + ct[k]; i++) hit |= Geo.RayTri(o, d, t[ix[i]], ref best, ref n); }
				else { stack.Push(l[k]); stack.Push(r[k]); }
			}
			return hit;
		}
	}
}
