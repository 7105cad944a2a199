/*
 * Jitters the player object around its recorded pose for 1.5 seconds, then removes itself and ends
 * the game as perished. Each frame starts from the original position and rotation, so the offsets
 * never accumulate.
 */
using UnityEngine;

public class PlayerType1DemiseShaking : MonoBehaviour {

	const float TimeToShake = 1.5f;
	const float ShakePositionMagnitude = 0.5f;
	const float ShakeRotationMagnitude = 2.0f;



	Vector3 originalPosition;
	Quaternion originalRotation;


	float timeElapsed;


	public static PlayerType1DemiseShaking Attach(GameObject go)
	{
		PlayerType1DemiseShaking pt1ds = go.AddComponent<PlayerType1DemiseShaking>();
		pt1ds.originalPosition = go.transform.position;
		pt1ds.originalRotation = go.transform.rotation;
		return pt1ds;
	}

	void Update()
	{
		// A random point inside a sphere of radius 0.5, so the object moves at most half a unit
		// from where it started.
		transform.position = originalPosition + (Random.insideUnitSphere * ShakePositionMagnitude);
		// The Vector2 becomes a Vector3 with z at 0, so only the x and y Euler angles jitter, each
		// within 2 degrees.
		transform.rotation = Quaternion.Euler(Random.insideUnitCircle * ShakeRotationMagnitude) * originalRotation;


		timeElapsed += Time.deltaTime;
		if (timeElapsed > TimeToShake) {
			Destroy(this);
			Game1.GameOver(MissionStatusType.Perished);
		}
	}
}
