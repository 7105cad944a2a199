using UnityEngine;

// Above this height the engine loses thrust, all of it at the top of the band.
public class ServiceCeiling : MonoBehaviour
{
	static ServiceCeiling Instance;
	float band;

	public static ServiceCeiling Create(Vector3 position, Transform parent, float band)
	{
		var sc = new GameObject("ServiceCeiling").AddComponent<ServiceCeiling>();
		sc.transform.SetParent(parent);
		sc.transform.position = position;
		sc.band = band;
		Instance = sc;
		return sc;
	}

	public static float EngineAttenuation
	{
		get
		{
			var player = STATE.PlayerTransform;
			if (!Instance || !player) return 0f;
			return Mathf.Clamp01((player.position.y - Instance.transform.position.y) / Instance.band);
		}
	}

	public static bool EngineAttenuationIsActive { get { return EngineAttenuation > 0f; } }
}
