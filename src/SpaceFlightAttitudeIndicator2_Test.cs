using UnityEngine;

public class TestSpaceFlightAttitudeIndicator2 : MonoBehaviour
{
	private void Start()
	{
		Rigidbody rigidbody = base.gameObject.AddComponent<Rigidbody>();
		rigidbody.useGravity = false;
		SpaceFlightAttitudeIndicator2.Create(rigidbody, base.transform);
	}
}
