// Stand-in of the Unity engine: Mesh (with primitive shapes), MeshFilter. Plain implementation, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] v = new Vector3[0], n = new Vector3[0];
		Vector2[] u = new Vector2[0];
		int[] t = new int[0];

		public Bounds bounds { get; set; }
		public int vertexCount => v.Length;
		public Vector3[] vertices
		{
			get => (Vector3[])v.Clone();
			set
			{
				if (Array.Exists(t, i => i >= value.Length)) { Debug.LogError("Mesh.vertices is too small. The supplied vertex array has less vertices than are referenced by the triangles array."); return; }
				v = (Vector3[])value.Clone();
				if (n.Length > 0) Array.Resize(ref n, v.Length);
				if (u.Length > 0) Array.Resize(ref u, v.Length);
				RecalculateBounds();
			}
		}
		public int[] triangles
		{
			get => (int[])t.Clone();
			set
			{
				if (value.Length % 3 != 0 || Array.Exists(value, i => i < 0 || i >= v.Length)) { Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices."); return; }
				t = (int[])value.Clone();
			}
		}
		public Vector3[] normals { get => (Vector3[])n.Clone(); set => n = (Vector3[])value.Clone(); }
		public Vector2[] uv { get => (Vector2[])u.Clone(); set => u = (Vector2[])value.Clone(); }

		public void RecalculateBounds()
		{
			if (v.Length == 0) { bounds = default; return; }
			Vector3 a = v[0], b = v[0];
			foreach (var p in v) { a = Vector3.Min(a, p); b = Vector3.Max(b, p); }
			bounds = new Bounds((a + b) * 0.5f, b - a);
		}

		public void RecalculateNormals()
		{
			var acc = new Vector3[v.Length];
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				var f = Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]);
				acc[t[i]] += f; acc[t[i + 1]] += f; acc[t[i + 2]] += f;
			}
			for (int i = 0; i < acc.Length; i++) acc[i] = acc[i].normalized;
			n = acc;
		}

		internal Mesh InternalCopy() => new Mesh { name = name + " Instance", v = v, n = n, u = u, t = t, bounds = bounds };

		// Unity's built-in shapes: Cube 1x1x1, Sphere r 0.5, Capsule h 2 r 0.5, Cylinder h 2 r 0.5, Plane 10x10 at y=0, Quad 1x1 in XY facing -Z.
		internal static Mesh InternalPrimitive(PrimitiveType type)
		{
			var V = new List<Vector3>(); var U = new List<Vector2>(); var T = new List<int>();
			// Surface of (nu+1)x(nv+1) points; the front side faces Cross(dP/dj, dP/di) (clockwise winding, as Unity).
			void Surf(int nu, int nv, Func<int, int, Vector3> P)
			{
				int b = V.Count;
				for (int j = 0; j <= nv; j++) for (int i = 0; i <= nu; i++) { V.Add(P(i, j)); U.Add(new Vector2((float)i / nu, (float)j / nv)); }
				void Tri(int a, int c, int d) { if (Vector3.Cross(V[c] - V[a], V[d] - V[a]).sqrMagnitude > 1e-12f) T.AddRange(new[] { a, c, d }); }
				for (int j = 0; j < nv; j++) for (int i = 0; i < nu; i++) { int a = b + j * (nu + 1) + i; Tri(a, a + nu + 1, a + 1); Tri(a + 1, a + nu + 1, a + nu + 2); }
			}
			void Grid(Vector3 o, Vector3 du, Vector3 dv, int k) => Surf(k, k, (i, j) => o + du * i / k + dv * j / k);
			void Rev(params Vector2[] prof) => Surf(24, prof.Length - 1, (i, j) => new Vector3(prof[j].x * Mathf.Cos(i * Mathf.PI / 12), prof[j].y, prof[j].x * Mathf.Sin(i * Mathf.PI / 12)));
			Vector2 Arc(int k, int m, float dy) => new Vector2(0.5f * Mathf.Sin(Mathf.PI * k / m), -0.5f * Mathf.Cos(Mathf.PI * k / m) + dy);
			var ring = new List<Vector2>();
			switch (type)
			{
				case PrimitiveType.Cube:
					foreach (var nrm in new[] { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back })
					{
						var du = nrm.y != 0 ? Vector3.right : Vector3.up; var dv = Vector3.Cross(du, nrm);
						Grid(nrm * 0.5f - du * 0.5f - dv * 0.5f, du, dv, 1);
					}
					break;
				case PrimitiveType.Sphere:
					for (int k = 0; k <= 16; k++) ring.Add(Arc(k, 16, 0));
					Rev(ring.ToArray());
					break;
				case PrimitiveType.Capsule:
					for (int k = 0; k <= 16; k++) { if (k == 8) ring.Add(Arc(k, 16, -0.5f)); ring.Add(Arc(k, 16, k < 8 ? -0.5f : 0.5f)); }
					Rev(ring.ToArray());
					break;
				case PrimitiveType.Cylinder:
					Rev(new Vector2(0, -1), new Vector2(0.5f, -1)); Rev(new Vector2(0.5f, -1), new Vector2(0.5f, 1)); Rev(new Vector2(0.5f, 1), new Vector2(0, 1));
					break;
				case PrimitiveType.Plane: Grid(new Vector3(-5, 0, -5), Vector3.right * 10, Vector3.forward * 10, 10); break;
				default: Grid(new Vector3(-0.5f, -0.5f, 0), Vector3.right, Vector3.up, 1); break;
			}
			var m = new Mesh { name = type.ToString(), vertices = V.ToArray(), uv = U.ToArray(), triangles = T.ToArray() };
			m.RecalculateNormals();
			return m;
		}
	}

	public class MeshFilter : Component
	{
		Mesh m;
		bool owned;
		public Mesh sharedMesh { get => m; set { m = value; owned = false; } }
		public Mesh mesh
		{
			get { if (!owned || m == null) { m = m == null ? new Mesh() : m.InternalCopy(); owned = true; } return m; }
			set { m = value; owned = true; }
		}
		internal override void InternalOnCopied(Component original) => owned = false;
	}
}
