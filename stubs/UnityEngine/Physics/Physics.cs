// Stand-in of the Unity engine: Physics (step, contacts, messages, queries), Collision, ContactPoint, RaycastHit, LayerMask. Plain implementation, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct ContactPoint
	{
		internal ContactPoint(Vector3 p, Vector3 n, Collider a, Collider b) { point = p; normal = n; thisCollider = a; otherCollider = b; }
		public Vector3 point { get; }
		public Vector3 normal { get; }
		public Collider thisCollider { get; }
		public Collider otherCollider { get; }
	}

	public class Collision : IEnumerable
	{
		internal Collision(Collider c, Vector3 rv, ContactPoint[] cp) { collider = c; relativeVelocity = rv; contacts = cp; }
		public Collider collider { get; }
		public Vector3 relativeVelocity { get; }
		public ContactPoint[] contacts { get; }
		public IEnumerator GetEnumerator() => contacts.GetEnumerator();
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "player", "motes", "Markers" };
		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static readonly HashSet<Collider> cols = new HashSet<Collider>();
		internal static readonly HashSet<Rigidbody> bodies = new HashSet<Rigidbody>();
		internal static int bodyVersion;
		static readonly List<Collider> live = new List<Collider>();
		static readonly List<Rigidbody> act = new List<Rigidbody>(), dyn = new List<Rigidbody>();
		static readonly List<Tri> tris = new List<Tri>();
		static readonly List<Vector3> sup = new List<Vector3>();
		static bool pairs;
		const float Friction = 0.6f; // Unity's default material (no bounce): nothing here gives a collider another
		class Rec { public long k; public Collider a, b; public bool trig; public Vector3 p, n, rv; }
		static Dictionary<long, Rec> cur = new Dictionary<long, Rec>(), prev = new Dictionary<long, Rec>();

		internal static void InternalReset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			bodyVersion++;
			cols.Clear(); bodies.Clear(); live.Clear(); act.Clear(); dyn.Clear(); cur.Clear(); prev.Clear();
			Camera.all.Clear();
		}

		// Brings every live collider's world shape up to date with its transform.
		static void Sync()
		{
			live.Clear();
			foreach (var c in cols) if (c.Live) { c.Sync(); live.Add(c); }
		}

		internal static void InternalStep(float dt)
		{
			if (dt <= 0) return;
			Sync();
			act.Clear(); dyn.Clear();
			foreach (var b in bodies) if (b != null && b.gameObject.activeInHierarchy) { b.cols = new List<Collider>(); act.Add(b); }
			foreach (var c in live) c.body?.cols?.Add(c);
			foreach (var b in act) { Prepare(b, dt); if (!b.isKinematic) dyn.Add(b); }
			// all moving bodies advance together in substeps short enough not to pass through a surface; contacts are solved a few rounds per substep
			int n = 1;
			foreach (var b in dyn)
			{
				Candidates(b, dt);
				float size = float.MaxValue;
				foreach (var c in b.cols) if (!c.isTrigger) size = Math.Min(size, c.s.box ? Math.Min(c.s.e.x, Math.Min(c.s.e.y, c.s.e.z)) : c.s.r);
				n = Math.Max(n, Math.Clamp((int)Math.Ceiling(b.v.magnitude * dt / (0.5f * Math.Max(size, 0.02f))), 1, 32));
			}
			for (int i = 0; i < n; i++)
			{
				foreach (var b in dyn) Advance(b, dt / n);
				for (int k = 0; k < 3 && (k == 0 || pairs); k++) { pairs = false; foreach (var b in dyn) Collide(b); }
			}
			foreach (var b in dyn)
				if (0.5f * (b.v.sqrMagnitude + b.w.sqrMagnitude) >= 0.005f) b.sleep = 0;
				else if (++b.sleep >= 10) b.v = b.w = Vector3.zero;
			foreach (var b in act) Triggers(b);
			Messages();
		}

		static bool Bounds(Rigidbody b, out Vector3 lo, out Vector3 hi)
		{
			lo = Vector3.one * float.MaxValue; hi = -lo;
			foreach (var c in b.cols) if (!c.isTrigger) { lo = Vector3.Min(lo, c.mn); hi = Vector3.Max(hi, c.mx); }
			return lo.x <= hi.x;
		}
		static float Reach(Rigidbody b, float dt, Vector3 lo, Vector3 hi) => (b.v.magnitude + b.w.magnitude * (hi - lo).magnitude) * dt + 0.05f;

		static void Prepare(Rigidbody b, float dt)
		{
			var t = b.transform;
			b.kv = Vector3.zero;
			if (b.mp is Vector3 p) { if (b.isKinematic) b.kv = (p - t.position) / dt; t.position = p; b.mp = null; }
			if (b.mr is Quaternion q) { t.rotation = q; b.mr = null; }
			if (b.isKinematic) { foreach (var c in b.cols) c.Refresh(); return; }
			// unit-mass inverse inertia (world axes, from the colliders' extent; a lone sphere as a solid ball) and center of mass
			if (Bounds(b, out var lo, out var hi))
			{
				var d = Vector3.Max(hi - lo, Vector3.one * 0.01f); var d2 = Vector3.Scale(d, d);
				b.inI = b.cols.Count == 1 && b.cols[0] is SphereCollider ? Vector3.one * (2.5f / (b.cols[0].s.r * b.cols[0].s.r)) : new Vector3(12 / (d2.y + d2.z), 12 / (d2.x + d2.z), 12 / (d2.x + d2.y));
				if (!b.comSet) b.com = Quaternion.Inverse(t.rotation) * ((lo + hi) * 0.5f - t.position);
			}
			var k = b.constraints;
			if ((k & RigidbodyConstraints.FreezeRotationX) != 0) b.inI.x = 0;
			if ((k & RigidbodyConstraints.FreezeRotationY) != 0) b.inI.y = 0;
			if ((k & RigidbodyConstraints.FreezeRotationZ) != 0) b.inI.z = 0;
			if (b.useGravity) b.v += gravity * dt;
			b.v = (b.v + b.aF * dt + b.dV) / (1 + b.drag * dt);
			b.w = (b.w + b.aW * dt + b.dW) / (1 + b.angularDrag * dt);
			b.aF = b.dV = b.aW = b.dW = Vector3.zero;
			if ((k & RigidbodyConstraints.FreezePositionX) != 0) b.v.x = 0;
			if ((k & RigidbodyConstraints.FreezePositionY) != 0) b.v.y = 0;
			if ((k & RigidbodyConstraints.FreezePositionZ) != 0) b.v.z = 0;
			if ((k & RigidbodyConstraints.FreezeRotationX) != 0) b.w.x = 0;
			if ((k & RigidbodyConstraints.FreezeRotationY) != 0) b.w.y = 0;
			if ((k & RigidbodyConstraints.FreezeRotationZ) != 0) b.w.z = 0;
			if (b.w.magnitude > b.maxAngularVelocity) b.w = b.w.normalized * b.maxAngularVelocity;
		}

		// Colliders the body may reach during this step.
		static void Candidates(Rigidbody b, float dt)
		{
			b.cand = new List<Collider>();
			if (!Bounds(b, out var lo, out var hi)) return;
			float r = Reach(b, dt, lo, hi);
			foreach (var o in live)
			{
				if (o.body == b || o.isTrigger) continue;
				float m = r + (o.body != null && !o.body.isKinematic ? Reach(o.body, dt, o.mn, o.mx) : 0);
				if (Geo.Overlap(lo, hi, o.mn, o.mx, m)) b.cand.Add(o);
			}
		}

		static void Advance(Rigidbody b, float h)
		{
			var t = b.transform;
			if (b.w.sqrMagnitude > 1e-12f)
			{
				var q = Quaternion.AngleAxis(b.w.magnitude * h * Mathf.Rad2Deg, b.w);
				var c = b.worldCenterOfMass;
				t.rotation = q * t.rotation;
				t.position = c + q * (t.position - c);
			}
			t.position += b.v * h;
			foreach (var c in b.cols) c.Refresh();
		}

		static void Collide(Rigidbody b)
		{
			if (!Bounds(b, out var lo, out var hi)) return;
			foreach (var o in b.cand)
				if (Geo.Overlap(lo, hi, o.mn, o.mx))
					foreach (var c in b.cols)
						if (!c.isTrigger && Geo.Overlap(c.mn, c.mx, o.mn, o.mx)) Contact(b, c, o);
		}

		// Shape s against collider o: the deepest contact (triangles for meshes and terrain).
		static bool Touch(in Shp s, Collider o, out Vector3 n, out float d, out Vector3 p)
		{
			if (!o.Tris) return Geo.Pair(s, o.s, out n, out d, out p);
			n = Vector3.up; d = float.MinValue; p = default; bool hit = false;
			Geo.Aabb(s, out var lo, out var hi);
			tris.Clear(); o.GetTris(lo - Vector3.one * Geo.M, hi + Vector3.one * Geo.M, tris);
			foreach (var tr in tris)
				if (Geo.PairTri(s, tr, out var n1, out var d1, out var p1) && d1 > d) { n = n1; d = d1; p = p1; hit = true; }
			if (o is TerrainCollider tc && tc.Below(s, out var n2, out var d2, out var p2) && d2 > d) { n = n2; d = d2; p = p2; hit = true; }
			return hit;
		}

		// Pushes the body out along the contact normal, then applies the contact impulse (bounce, friction) at the contact point.
		static void Contact(Rigidbody b, Collider c, Collider o)
		{
			var ob = o.body; bool od = ob != null && !ob.isKinematic;
			for (int it = 0; it < 4; it++)
			{
				if (!Touch(c.s, o, out var n, out float d, out var p)) return;
				Record(c, o, false, p, n, b.v - (ob == null ? Vector3.zero : od ? ob.v : ob.kv));
				if (d <= 0) return;
				pairs |= od;
				float ia = 1 / b.mass, ib = od ? 1 / ob.mass : 0;
				Shift(b, n * (d * ia / (ia + ib)));
				if (od) Shift(ob, -n * (d * ib / (ia + ib)));
				Vector3 ca = b.worldCenterOfMass, cb = od ? ob.worldCenterOfMass : ca, rb = od ? Geo.Lever(o.s, -n, cb, p, null) - cb : Vector3.zero, ra = Geo.Lever(c.s, n, ca, p, sup) - ca;
				var rel = Rel(b, ra, ob, od, rb);
				float vn = Vector3.Dot(rel, n), jn = 0, ko = od ? K(ob, rb, n) : 0;
				if (vn < 0)
				{
					jn = -vn / (K(b, ra, n) + ko);
					Push(b, ra, n * jn); if (od) Push(ob, rb, -n * jn);
				}
				// a support point still moving in is stopped (rocking dies out); friction acts at each support point (stops sliding and spinning)
				foreach (var q in sup)
				{
					var r = q - ca; float v1 = Vector3.Dot(Rel(b, r, ob, od, rb), n);
					if (v1 < 0) { float j = -v1 / (K(b, r, n) + ko); Push(b, r, n * j); if (od) Push(ob, rb, -n * j); jn += j; }
				}
				if (jn > 0)
					foreach (var q in sup)
					{
						var r = q - ca; var vt = Rel(b, r, ob, od, rb); vt -= n * Vector3.Dot(vt, n); float vm = vt.magnitude;
						if (vm < 1e-6f) continue;
						vt /= vm;
						float jt = Math.Min(Friction * jn / sup.Count, vm / (K(b, r, vt) + (od ? K(ob, rb, vt) : 0)));
						Push(b, r, -vt * jt); if (od) Push(ob, rb, vt * jt);
					}
				if (d < 1e-4f || !o.Tris) return;
			}
		}
		static Vector3 Rel(Rigidbody b, Vector3 ra, Rigidbody ob, bool od, Vector3 rb) =>
			b.v + Vector3.Cross(b.w, ra) - (ob == null ? Vector3.zero : od ? ob.v + Vector3.Cross(ob.w, rb) : ob.kv);
		static Vector3 Iw(Rigidbody b, Vector3 x) => Vector3.Scale(x, b.inI) / b.mass;
		static float K(Rigidbody b, Vector3 r, Vector3 dir) => 1 / b.mass + Vector3.Dot(dir, Vector3.Cross(Iw(b, Vector3.Cross(r, dir)), r));
		static void Push(Rigidbody b, Vector3 r, Vector3 j) { b.v += j / b.mass; b.w += Iw(b, Vector3.Cross(r, j)); }
		static void Shift(Rigidbody b, Vector3 d)
		{
			b.transform.position += d;
			if (b.cols != null) foreach (var c in b.cols) c.Refresh();
		}

		static void Triggers(Rigidbody b)
		{
			foreach (var c in b.cols)
				foreach (var o in live)
					if (o.body != b && (c.isTrigger || o.isTrigger) && Geo.Overlap(c.mn, c.mx, o.mn, o.mx, 0)
						&& Touch(c.s, o, out var n, out float d, out var p) && d > 0)
						Record(c, o, true, p, n, Vector3.zero);
		}

		static void Record(Collider a, Collider b, bool trig, Vector3 p, Vector3 n, Vector3 rv)
		{
			long i = a.GetInstanceID(), j = b.GetInstanceID(), k = i < j ? (i << 32) ^ (uint)j : (j << 32) ^ (uint)i;
			if (!cur.ContainsKey(k)) cur[k] = new Rec { k = k, a = a, b = b, trig = trig, p = p, n = n, rv = rv };
		}

		static void Messages()
		{
			var list = new List<(Rec, string)>();
			foreach (var r in cur.Values) list.Add((r, prev.ContainsKey(r.k) ? "Stay" : "Enter"));
			foreach (var r in prev.Values) if (!cur.ContainsKey(r.k) && r.a != null && r.b != null) list.Add((r, "Exit"));
			(prev, cur) = (cur, prev);
			cur.Clear();
			foreach (var (r, ph) in list)
			{
				if (r.trig) { Send(r.a, "OnTrigger" + ph, r.b); Send(r.b, "OnTrigger" + ph, r.a); continue; }
				bool exit = ph == "Exit";
				Send(r.a, "OnCollision" + ph, new Collision(r.b, -r.rv, exit ? new ContactPoint[0] : new[] { new ContactPoint(r.p, r.n, r.a, r.b) }));
				Send(r.b, "OnCollision" + ph, new Collision(r.a, r.rv, exit ? new ContactPoint[0] : new[] { new ContactPoint(r.p, -r.n, r.b, r.a) }));
			}
		}
		static void Send(Collider c, string msg, object arg)
		{
			if (c == null) return;
			var g = c.gameObject;
			g.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
			if (c.body != null && c.body.gameObject != g) c.body.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
		}

		// Queries see the current transforms and hit triggers too (Unity's default).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Sync();
			hitInfo = default;
			float best = maxDistance; bool any = false; Vector3 o = ray.origin, d = ray.direction.normalized;
			foreach (var c in live)
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Geo.RayAabb(o, d, c.mn, c.mx, best, out _, out _) && c.Ray(o, d, best, out float t, out var n) && t <= best)
				{
					best = t; any = true;
					hitInfo = new RaycastHit { point = o + d * t, normal = n, distance = t, collider = c };
				}
			return any;
		}
		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(ray, out _, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
		{
			Sync();
			var s = new Shp { a = position, b = position, c = position, r = radius };
			Geo.Aabb(s, out var lo, out var hi);
			foreach (var c in live)
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Geo.Overlap(lo, hi, c.mn, c.mx, 0) && Touch(s, c, out _, out float d, out _) && d > 0) return true;
			return false;
		}
	}
}
