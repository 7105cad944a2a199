using System;
using System.Runtime.CompilerServices;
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
		GameObject gameObject2 = new GameObject("Disc");
		gameObject2.transform.SetParent(gameObject.transform);
		gameObject2.transform.localPosition = Vector3.back * 0.4f / 1.8f;
		gameObject2.transform.localRotation = Quaternion.identity;
		GameObject gameObject3 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		gameObject3.transform.SetParent(gameObject.transform);
		gameObject3.transform.localPosition = Vector3.zero;
		gameObject3.transform.localRotation = Quaternion.identity;
		gameObject3.transform.localScale = new Vector3(1f, 1f, 0.4f);
		GameObject gameObject4 = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("InstrumentLabels/instrument_labels_1_prefab"));
		GameObject gameObject5 = gameObject4.transform.Find("text_att").gameObject;
		gameObject5.transform.SetParent(gameObject.transform);
		gameObject5.transform.localPosition = new Vector3(0f, 0.27f, -0.2f);
		gameObject5.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
		gameObject5.transform.localScale = Vector3.one * 0.5f;
		UnityEngine.Object.Destroy(gameObject4);
		gameObject.transform.localScale = Vector3.one * 0.05f;
		SpaceFlightAttitudeIndicator2 spaceFlightAttitudeIndicator = gameObject.AddComponent<SpaceFlightAttitudeIndicator2>();
		spaceFlightAttitudeIndicator.rb = rb;
		spaceFlightAttitudeIndicator.mf = gameObject2.AddComponent<MeshFilter>();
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
		MeshRenderer meshRenderer = gameObject2.AddComponent<MeshRenderer>();
		meshRenderer.material = Resources.Load<Material>("attitude_indicator2_mtl");
		return spaceFlightAttitudeIndicator;
	}

	private void GenerateUVs()
	{
		Vector2 vector = Vector2.one / 2f;
		float num = 0.25f;
		vector.x = 0.5f;
		float num2 = Mathf.Asin(Mathf.Clamp(rb.transform.forward.y, -1f, 1f));
		float num3 = Mathf.Asin(Mathf.Clamp(rb.transform.right.y / Mathf.Cos(num2), -1f, 1f));
		if (rb.transform.up.y < 0f)
		{
			num3 = 3.14159274f - num3;
		}
		vector.y += num2 * 0.25f / 0.785398185f;
		if (vector.y < 0.25f)
		{
			vector.y = 0.25f;
		}
		if (vector.y > 0.75f)
		{
			vector.y = 0.75f;
		}
		float num4 = Mathf.Atan2(rb.transform.forward.x, rb.transform.forward.z);
		num4 /= 6.28318548f;
		vector.x += num4;
		uvs[0] = vector;
		for (int i = 1; i <= 32; i++)
		{
			float num5 = num3 + 6.28318548f * (float)i / 32f;
			uvs[i] = new Vector2(Mathf.Cos(num5), Mathf.Sin(num5)) * num + vector;
		}
		mf.mesh.uv = uvs;
	}

	private void Update()
	{
		GenerateUVs();
	}
}
