using UnityEngine;

// ellipsoid with the given radii: lonSegments around, latSegments pole to pole, uv = (longitude, latitude) fractions
public static class MakeUVSphere
{
	public static GameObject Create(Vector3 radii, int lonSegments, int latSegments)
	{
		int stride = lonSegments + 1;
		Vector3[] vertices = new Vector3[stride * (latSegments + 1)];
		Vector3[] normals = new Vector3[vertices.Length];
		Vector2[] uv = new Vector2[vertices.Length];
		for (int j = 0; j <= latSegments; j++)
		{
			float lat = Mathf.PI * ((float)j / latSegments - 0.5f);
			for (int i = 0; i <= lonSegments; i++)
			{
				float lon = 2f * Mathf.PI * i / lonSegments;
				Vector3 n = new Vector3(Mathf.Cos(lat) * Mathf.Cos(lon), Mathf.Sin(lat), Mathf.Cos(lat) * Mathf.Sin(lon));
				int k = j * stride + i;
				vertices[k] = Vector3.Scale(n, radii);
				normals[k] = new Vector3(n.x / radii.x, n.y / radii.y, n.z / radii.z).normalized;
				uv[k] = new Vector2((float)i / lonSegments, (float)j / latSegments);
			}
		}
		int[] triangles = new int[lonSegments * latSegments * 6];
		int t = 0;
		for (int j = 0; j < latSegments; j++)
		{
			for (int i = 0; i < lonSegments; i++)
			{
				int a = j * stride + i;
				int b = a + stride;
				triangles[t++] = a;
				triangles[t++] = b;
				triangles[t++] = a + 1;
				triangles[t++] = a + 1;
				triangles[t++] = b;
				triangles[t++] = b + 1;
			}
		}
		Mesh mesh = new Mesh();
		mesh.name = "MakeUVSphere";
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uv;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
		GameObject go = new GameObject("MakeUVSphere.Create();");
		go.AddComponent<MeshFilter>().mesh = mesh;
		go.AddComponent<MeshRenderer>();
		return go;
	}
}
