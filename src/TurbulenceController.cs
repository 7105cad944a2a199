using UnityEngine;

public class TurbulenceController : MonoBehaviour
{
	TurbulenceConfiguration config;
	Vector3 seed;

	public static TurbulenceController Create(TurbulenceConfiguration config)
	{
		TurbulenceController tc = new GameObject("TurbulenceController.Create();").AddComponent<TurbulenceController>();
		tc.config = config;
		tc.seed = new Vector3(Random.Range(0f, 100f), Random.Range(0f, 100f), Random.Range(0f, 100f));
		return tc;
	}

	static float Noise(float seed, float t)
	{
		return Mathf.PerlinNoise(seed, t) * 2 - 1;
	}

	public Vector3 GetTurbulenceVector()
	{
		float t = Time.time * config.Frequency;
		return Vector3.Scale(config.Strength, new Vector3(Noise(seed.x, t), Noise(seed.y, t), Noise(seed.z, t)));
	}
}
