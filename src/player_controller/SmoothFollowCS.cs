using System;
using UnityEngine;

// Chase camera: keeps distance behind and height above the target, turning and rising after it smoothly.
public class SmoothFollowCS : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public bool UseFixed;
	public bool UseUpdate;
	public Func<float> GetDistance;	// overrides distance when set

	const float RotationDamping = 3f;

	void FixedUpdate()
	{
		if (UseFixed) Calculate(false);
	}

	void Update()
	{
		if (UseUpdate) Calculate(false);
	}

	void LateUpdate()
	{
		if (!UseFixed && !UseUpdate) Calculate(false);
	}

	// immediately: no damping, e.g. after a teleport or a camera switch
	public void Calculate(bool immediately)
	{
		if (!target) return;
		float yaw = target.eulerAngles.y;
		float y = target.position.y + height;
		if (!immediately)
		{
			float dt = UseFixed ? Time.fixedDeltaTime : Time.deltaTime;
			float curYaw = transform.eulerAngles.y;
			yaw = curYaw + Mathf.DeltaAngle(curYaw, yaw) * Mathf.Clamp01(RotationDamping * dt);
			y = Mathf.Lerp(transform.position.y, y, heightDamping * dt);
		}
		float d = GetDistance != null ? GetDistance() : distance;
		Vector3 pos = target.position - Quaternion.Euler(0f, yaw, 0f) * Vector3.forward * d;
		pos.y = y;
		transform.position = pos;
		transform.LookAt(target.position);
	}
}
