/*
 * Moves this object once on Awake by a random offset within ±HalfDeflectionLimit on each axis. The
 * editor default leaves y untouched.
 */
using UnityEngine;

public class RandomizeLocalPositionOnAwake : MonoBehaviour {
	public Vector3 HalfDeflectionLimit;

	void Reset()
	{
		HalfDeflectionLimit = new Vector3(5f, 0.0f, 5f);
	}

	void Awake()
	{
		Vector3 newLocalPosition = new Vector3(
			Random.Range(-HalfDeflectionLimit.x, HalfDeflectionLimit.x),
			Random.Range(-HalfDeflectionLimit.y, HalfDeflectionLimit.y),
			Random.Range(-HalfDeflectionLimit.z, HalfDeflectionLimit.z)
		);
		transform.localPosition += newLocalPosition;
	}
}
