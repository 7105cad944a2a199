using UnityEngine;

public class SpaceFlightAttitudeIndicator2 : MonoBehaviour
{
	private MeshFilter mf;

	private Vector2[] uvs;

	private const int NUMVERTICES = 32;

	private const int MAXDEGREES = 45;

	private const float MAXPITCH = 0.785398185f;

	private Rigidbody rb;

	private const float DISCRADIUS = 0.45f;

	private const float INSTRUMENT_ZOFFSET = -0.025f;

	private const float INSTRUMENT_DEPTH = 0.4f;

	private const float INSTRUMENT_SIZE = 0.05f;

	public static SpaceFlightAttitudeIndicator2 Create(Rigidbody rb, Transform parent)
	{
		GameObject gameObject = new GameObject("SpaceFlightAttitudeIndicator2.Create();");
		gameObject.transform.SetParent(parent);
		gameObject.transform.localPosition = Vector3.forward * -0.025f;
		gameObject.transform.localRotation = Quaternion.identity;
		GameObject disc = new GameObject("Disc");
		disc.transform.SetParent(gameObject.transform);
		disc.transform.localPosition = Vector3.back * INSTRUMENT_DEPTH / 1.8f;
		disc.transform.localRotation = Quaternion.identity;
		GameObject body = GameObject.CreatePrimitive(PrimitiveType.Cube);
		body.transform.SetParent(gameObject.transform);
		body.transform.localPosition = Vector3.zero;
		body.transform.localRotation = Quaternion.identity;
		body.transform.localScale = new Vector3(1f, 1f, INSTRUMENT_DEPTH);
		GameObject labels = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("InstrumentLabels/instrument_labels_1_prefab"));
		GameObject label = labels.transform.Find("text_att").gameObject;
		label.transform.SetParent(gameObject.transform);
		label.transform.localPosition = new Vector3(0f, 0.27f, -0.2f);
		label.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
		label.transform.localScale = Vector3.one * 0.5f;
		UnityEngine.Object.Destroy(labels);
		gameObject.transform.localScale = Vector3.one * 0.05f;
		SpaceFlightAttitudeIndicator2 spaceFlightAttitudeIndicator = gameObject.AddComponent<SpaceFlightAttitudeIndicator2>();
		spaceFlightAttitudeIndicator.rb = rb;
		spaceFlightAttitudeIndicator.mf = disc.AddComponent<MeshFilter>();
		Vector3[] array = new Vector3[33];
		for (int i = 1; i <= 32; i++)
		{
			float num = 6.28318548f * (float)i / 32f;
			array[i] = new Vector3(Mathf.Cos(num), Mathf.Sin(num)) * 0.45f;
		}
		spaceFlightAttitudeIndicator.mf.mesh.vertices = array;
		spaceFlightAttitudeIndicator.uvs = new Vector2[33];
		spaceFlightAttitudeIndicator.GenerateUVs();
		int[] array2 = new int[96];
		for (int j = 0; j < 32; j++)
		{
			int num2 = j + 1;
			if (num2 > 32)
			{
				num2 -= 32;
			}
			int num3 = j + 2;
			if (num3 > 32)
			{
				num3 -= 32;
			}
			array2[j * 3] = 0;
			array2[j * 3 + 1] = num3;
			array2[j * 3 + 2] = num2;
		}
		spaceFlightAttitudeIndicator.mf.mesh.triangles = array2;
		MeshRenderer meshRenderer = disc.AddComponent<MeshRenderer>();
		meshRenderer.material = Resources.Load<Material>("attitude_indicator2_mtl");
		return spaceFlightAttitudeIndicator;
	}

	private void GenerateUVs()
	{
		Vector2 vector = Vector2.one / 2f;
		float num = 0.25f;
		vector.x = 0.5f;
		float pitch = Mathf.Asin(Mathf.Clamp(rb.transform.forward.y, -1f, 1f));
		float roll = Mathf.Asin(Mathf.Clamp(rb.transform.right.y / Mathf.Cos(pitch), -1f, 1f));
		if (rb.transform.up.y < 0f)
		{
			roll = Mathf.PI - roll;
		}
		vector.y += pitch * 0.25f / MAXPITCH;
		if (vector.y < 0.25f)
		{
			vector.y = 0.25f;
		}
		if (vector.y > 0.75f)
		{
			vector.y = 0.75f;
		}
		float heading = Mathf.Atan2(rb.transform.forward.x, rb.transform.forward.z);
		heading /= Mathf.PI * 2f;
		vector.x += heading;
		uvs[0] = vector;
		for (int i = 1; i <= 32; i++)
		{
			float angle = roll + Mathf.PI * 2f * i / NUMVERTICES;
			uvs[i] = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * num + vector;
		}
		mf.mesh.uv = uvs;
	}

	private void Update()
	{
		GenerateUVs();
	}
}
