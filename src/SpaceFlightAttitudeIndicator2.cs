/*
 * Builds an attitude indicator instrument under a given parent: a cube body, a label taken from a
 * prefab, and a flat disc mesh. The disc is a fan of 32 rim vertices around a centre vertex. Every
 * frame its UVs are recomputed from the tracked rigidbody's orientation, so the texture slides
 * with pitch and heading and turns with roll while the geometry stays fixed. Only Create assigns
 * rb and mf, which GenerateUVs and Update depend on.
 */
using UnityEngine;

public class SpaceFlightAttitudeIndicator2 : MonoBehaviour
{
	private MeshFilter mf;

	private Vector2[] uvs;

	private const int NUMVERTICES = 32;

	private const int MAXDEGREES = 45;

	/// <summary>
	/// 45 degrees in radians; a pitch this large moves the UV centre by 0.25, which is exactly
	/// where the clamp stops it.
	/// </summary>
	private const float MAXPITCH = 0.785398185f;

	private Rigidbody rb;

	private const float DISCRADIUS = 0.45f;

	private const float INSTRUMENT_ZOFFSET = -0.025f;

	private const float INSTRUMENT_DEPTH = 0.4f;

	private const float INSTRUMENT_SIZE = 0.05f;

	public static SpaceFlightAttitudeIndicator2 Create(Rigidbody rb, Transform parent)
	{
		GameObject instrument = new GameObject("SpaceFlightAttitudeIndicator2.Create();");
		instrument.transform.SetParent(parent);
		instrument.transform.localPosition = Vector3.forward * INSTRUMENT_ZOFFSET;
		instrument.transform.localRotation = Quaternion.identity;
		GameObject disc = new GameObject("Disc");
		disc.transform.SetParent(instrument.transform);
		// 0.4/1.8 is about 0.222 back, just past the cube's front face at 0.2, so the disc sits
		// clear of the body.
		disc.transform.localPosition = Vector3.back * INSTRUMENT_DEPTH / 1.8f;
		disc.transform.localRotation = Quaternion.identity;
		GameObject body = GameObject.CreatePrimitive(PrimitiveType.Cube);
		body.transform.SetParent(instrument.transform);
		body.transform.localPosition = Vector3.zero;
		body.transform.localRotation = Quaternion.identity;
		body.transform.localScale = new Vector3(1f, 1f, INSTRUMENT_DEPTH);
		GameObject labels = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("InstrumentLabels/instrument_labels_1_prefab"));
		GameObject label = labels.transform.Find("text_att").gameObject;
		// Reparented before the prefab instance is destroyed, so this label survives that Destroy.
		label.transform.SetParent(instrument.transform);
		label.transform.localPosition = new Vector3(0f, 0.27f, -0.2f);
		label.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
		label.transform.localScale = Vector3.one * 0.5f;
		UnityEngine.Object.Destroy(labels);
		// Scaling is applied last, so the child offsets above are in unscaled units and the whole
		// instrument shrinks to 0.05.
		instrument.transform.localScale = Vector3.one * INSTRUMENT_SIZE;
		SpaceFlightAttitudeIndicator2 indicator = instrument.AddComponent<SpaceFlightAttitudeIndicator2>();
		indicator.rb = rb;
		indicator.mf = disc.AddComponent<MeshFilter>();
		// Vertex 0 is left at the origin as the fan centre, and rim vertices are 1 to 32; vertex
		// 32 lands at angle 2π, the same point as angle 0.
		Vector3[] vertices = new Vector3[NUMVERTICES + 1];
		for (int i = 1; i <= NUMVERTICES; i++)
		{
			float angle = Mathf.PI * 2f * i / NUMVERTICES;
			vertices[i] = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * DISCRADIUS;
		}
		indicator.mf.mesh.vertices = vertices;
		indicator.uvs = new Vector2[NUMVERTICES + 1];
		// GenerateUVs reads rb and writes into uvs, so both must be set first.
		indicator.GenerateUVs();
		int[] triangles = new int[NUMVERTICES * 3];
		for (int j = 0; j < NUMVERTICES; j++)
		{
			int first = j + 1;
			if (first > NUMVERTICES)
			{
				first -= NUMVERTICES;
			}
			int second = j + 2;
			if (second > NUMVERTICES)
			{
				second -= NUMVERTICES;
			}
			triangles[j * 3] = 0;
			triangles[j * 3 + 1] = second;
			triangles[j * 3 + 2] = first;
		}
		indicator.mf.mesh.triangles = triangles;
		MeshRenderer meshRenderer = disc.AddComponent<MeshRenderer>();
		meshRenderer.material = Resources.Load<Material>("attitude_indicator2_mtl");
		return indicator;
	}

	private void GenerateUVs()
	{
		Vector2 center = Vector2.one / 2f;
		float scale = 0.25f;
		center.x = 0.5f;
		// The division by cos(pitch) can push the value past ±1, so the clamp keeps Asin defined;
		// when upside down, roll is mirrored to π minus roll.
		float pitch = Mathf.Asin(Mathf.Clamp(rb.transform.forward.y, -1f, 1f));
		float roll = Mathf.Asin(Mathf.Clamp(rb.transform.right.y / Mathf.Cos(pitch), -1f, 1f));
		if (rb.transform.up.y < 0f)
		{
			roll = Mathf.PI - roll;
		}
		// Example: a pitch of 0.3927 rad (22.5°) gives 0.5 + 0.3927 × 0.25 / 0.7854 = 0.625.
		center.y += pitch * 0.25f / MAXPITCH;
		if (center.y < 0.25f)
		{
			center.y = 0.25f;
		}
		if (center.y > 0.75f)
		{
			center.y = 0.75f;
		}
		// Heading lies in -π..π, and dividing by 2π maps it to -0.5..0.5. Facing +x gives atan2(1,
		// 0) = π/2, so 0.25 is added and centre.x becomes 0.75.
		float heading = Mathf.Atan2(rb.transform.forward.x, rb.transform.forward.z);
		heading /= Mathf.PI * 2f;
		center.x += heading;
		uvs[0] = center;
		for (int i = 1; i <= NUMVERTICES; i++)
		{
			// Rim UVs trace a 0.25-radius circle around the centre, offset by roll, so the texture
			// appears rotated on the disc.
			float angle = roll + Mathf.PI * 2f * i / NUMVERTICES;
			uvs[i] = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * scale + center;
		}
		mf.mesh.uv = uvs;
	}

	private void Update()
	{
		GenerateUVs();
	}
}
