using UnityEngine;

public class level_moving_platforms : MonoBehaviour
{
	public GameObject TheLevel;
	public Rigidbody MovingPlatform;

	private void Awake()
	{
		TheLevel = Instantiate(Resources.Load<GameObject>("Scenes/level_moving_platforms"));
		MovingPlatform = TheLevel.GetComponentInChildren<Rigidbody>();
	}

	private void FixedUpdate()
	{
		// Not sure why, but SPEED of 1.0 results in 10.0 - at least when users first touch the platform
		float speed = Time.time * 10f;
		const float radius = 30f;

		Vector3 pos = Quaternion.Euler(0.0f, speed, 0.0f) * Vector3.forward * radius;
		pos += Vector3.up * 5;  // Make it stand up
		MovingPlatform.MovePosition(pos);
	}
}
