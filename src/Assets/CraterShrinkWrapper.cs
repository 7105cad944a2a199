/*
 * Builds one crater as a new mesh object draped over whatever colliders lie under its spot.
 * SprinkleOneCraterHere first drops the spec's position onto the ground and writes the hit point
 * back into the caller's CraterSpecification. It then copies the crater mesh, scales and turns
 * each vertex at random, and shifts every vertex so the shape follows the ground height beneath
 * it. CraterLocation only pairs a position with a radius.
 */
using UnityEngine;

public class CraterSpecification
{
	public Transform parent;
	public Vector3 position;
	public float radius;
}

public class CraterLocation
{
	public Vector3 position;
	public float outerRadius;

	public CraterLocation(Vector3 _position, float _outerRadius)
	{
		position = _position;
		outerRadius = _outerRadius;
	}
}

public static class CraterShrinkWrapper
{
	public static void SprinkleOneCraterHere(CraterSpecification craterSpec)
	{
		// Put it on the heightmap
		RaycastHit hit;
		// Casts from 250 above down 500, so ground up to 250 above or below the given height is
		// found; on a miss the position stays as given.
		Ray ray = new Ray(craterSpec.position + Vector3.up * 250f, Vector3.down);
		if (Physics.Raycast(ray, out hit, 500f))
		{
			craterSpec.position = hit.point;
		}

		// Make the crater terrain
		Mesh craterMesh = Resources.Load<Mesh>("Models/crater1/crater1");
		Debug.Log ("craterMesh:" + craterMesh);
		// Works on a copy so the loaded mesh asset is left unchanged.
		craterMesh = MonoBehaviour.Instantiate(craterMesh);
		int vCount = craterMesh.vertices.Length;
		Vector3[] craterV = new Vector3[vCount];
		float scaleXZ = craterSpec.radius;
		float scaleY = scaleXZ * Random.Range(0.8f, 2.5f);
		float scaleZ = Random.Range(1f, 1.5f);
		Vector3 craterPos = craterSpec.position;
		craterPos.y = 0f;
		Quaternion rotationChanger = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
		for (int i = 0; i < vCount; i++)
		{
			Vector3 vert = craterMesh.vertices[i];

			vert.x *= scaleXZ;
			vert.y *= scaleY;
			vert.z *= scaleXZ * scaleZ;

			vert = rotationChanger * vert;

			// Raycast down to height map
			RaycastHit hit2;
			Ray ray2 = new Ray(vert + craterPos + Vector3.up * 50f, Vector3.down);
			if (Physics.Raycast(ray2, out hit2, 100f))
			{
				// The vertex ends at the ground height under it plus its shape height: with
				// position.y 10, ground 7 and shape 2, local y becomes -1, which is world y 9.
				float heightDelta = craterSpec.position.y - hit2.point.y;
				vert.y -= heightDelta;
			}

			craterV[i] = vert;
		}
		craterMesh.vertices = craterV;
		craterMesh.RecalculateBounds();
		craterMesh.RecalculateNormals();

		// Ship it
		GameObject gameObject = new GameObject("SprinkleOneCraterHere:" + craterSpec.position);
		gameObject.transform.SetParent(craterSpec.parent);
		gameObject.transform.position = craterSpec.position;

		MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>();
		meshFilter.mesh = craterMesh;

		MeshRenderer mr = gameObject.AddComponent<MeshRenderer>();
		mr.material = new Material(Resources.Load<Material>("Models/crater1/Materials/crater1"));

		gameObject.AddComponent<MeshCollider>();
	}
}
