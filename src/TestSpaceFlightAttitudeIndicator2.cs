/*
 * Adds a gravity-free rigidbody to this object and attaches an attitude indicator that tracks it.
 */
using UnityEngine;

public class TestSpaceFlightAttitudeIndicator2 : MonoBehaviour
{
	private void Start()
	{
		Rigidbody rigidbody = gameObject.AddComponent<Rigidbody>();
		rigidbody.useGravity = false;
		SpaceFlightAttitudeIndicator2.Create(rigidbody, transform);
	}
}
