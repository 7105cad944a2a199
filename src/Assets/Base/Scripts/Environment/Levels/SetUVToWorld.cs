using UnityEngine;

public static class SetUVToWorld
{
	// uv = world x,z of each vertex, so textures line up across objects
	public static void AddToAllMeshRenderersWithMeshFilters(GameObject go, bool editSharedMesh = false, Material material = null)
	{
		foreach (var mf in go.GetComponentsInChildren<MeshFilter>())
		{
			var mr = mf.GetComponent<MeshRenderer>();
			if (!mr || !mf.sharedMesh) continue;
			if (material) mr.sharedMaterial = material;
			var mesh = editSharedMesh ? mf.sharedMesh : mf.mesh;
			var verts = mesh.vertices;
			var uv = new Vector2[verts.Length];
			for (int i = 0; i < verts.Length; i++)
			{
				Vector3 w = mf.transform.TransformPoint(verts[i]);
				uv[i] = new Vector2(w.x, w.z);
			}
			mesh.uv = uv;
		}
	}
}
