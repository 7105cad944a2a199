using UnityEngine;

// First-person camera: sits at the pilot, sways against acceleration and shakes with engine power.
public class FPSFollow : MonoBehaviour
{
	const float SwayPerAcceleration = 0.01f;
	const float MaxSway = 0.5f;
	const float SwaySnappiness = 5f;
	const float ShakePerPower = 0.03f;

	Vector3 lastVelocity;
	Vector3 sway;
	float power;

	// prefab: an optional cockpit model carried by the camera
	public static FPSFollow Attach(GameObject cam, GameObject prefab)
	{
		var fpsf = cam.AddComponent<FPSFollow>();
		if (prefab)
		{
			Instantiate(prefab, cam.transform);
		}
		return fpsf;
	}

	public void NotifyCurrentPower(float currentPower)
	{
		power = currentPower;
	}

	public void MyUpdateCameraPhysics(Rigidbody rb)
	{
		float dt = Time.deltaTime;
		if (dt <= 0f) return;
		Vector3 accel = (rb.velocity - lastVelocity) / dt;
		lastVelocity = rb.velocity;
		Vector3 want = -accel * SwayPerAcceleration;
		if (want.magnitude > MaxSway) want = want.normalized * MaxSway;
		sway = Vector3.Lerp(sway, want, SwaySnappiness * dt);
	}

	public void MyUpdatePositionAndRotation(Transform tr, float pitch, float roll)
	{
		Vector3 shake = Vector3.zero;
		if (power > 0f && DSM.SettingEnableCameraShakingFromPower.bValue)
		{
			shake = Random.insideUnitSphere * power * ShakePerPower;
		}
		transform.position = tr.position + sway + shake;
		transform.rotation = tr.rotation * Quaternion.Euler(pitch, 0f, roll);
	}
}
