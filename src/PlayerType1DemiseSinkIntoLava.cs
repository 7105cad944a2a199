/*
 * Sinks the player object straight down from its recorded position. The drop grows linearly,
 * reaching 3 units after 1.5 seconds, and then the component removes itself and ends the game as
 * perished.
 */
using UnityEngine;

public class PlayerType1DemiseSinkIntoLava : MonoBehaviour {

	const float SinkDistance = 3.0f;
	const float TimeToSink = 1.5f;



	Vector3 originalPosition;


	float timeElapsed;


	public static PlayerType1DemiseSinkIntoLava Attach(GameObject go)
	{
		PlayerType1DemiseSinkIntoLava pt1dsil = go.AddComponent<PlayerType1DemiseSinkIntoLava>();
		pt1dsil.originalPosition = go.transform.position;
		return pt1dsil;
	}

	void Update()
	{
		float factor = timeElapsed / TimeToSink;
		transform.position = originalPosition + (Vector3.down * factor * SinkDistance);


		timeElapsed += Time.deltaTime;
		if (timeElapsed > TimeToSink) {
			Destroy(this);
			Game1.GameOver(MissionStatusType.Perished);
		}
	}
}
