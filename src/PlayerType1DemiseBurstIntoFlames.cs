/*
 * Plays a burning death for the player object. Attach records the object's pose, destroys every
 * Renderer beneath it and spawns a flames prefab at its position. Update then slides the object
 * back along its recorded facing while holding the recorded rotation. After 1.5 seconds the
 * component removes itself and ends the game as perished.
 */
using UnityEngine;

public class PlayerType1DemiseBurstIntoFlames : MonoBehaviour {

	const float TimeToCombust = 1.5f;
	const float PullBackDistance = 3.0f;



	Vector3 originalPosition;
	Quaternion originalRotation;


	float timeElapsed;


	public static PlayerType1DemiseBurstIntoFlames Attach(GameObject go)
	{
		PlayerType1DemiseBurstIntoFlames pt1dbif = go.AddComponent<PlayerType1DemiseBurstIntoFlames>();
		pt1dbif.originalPosition = go.transform.position;
		pt1dbif.originalRotation = go.transform.rotation;


		Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
		foreach (var r in renderers) {
			Object.Destroy(r);
		}


		GameObject prefab = Resources.Load<GameObject>("Prefabs/PlayerBurstsIntoFlames_prefab");
		GameObject flames = Object.Instantiate(prefab);
		flames.SetActive(false);
		flames.transform.position = go.transform.position;
		flames.SetActive(true);


		return pt1dbif;
	}

	void Update()
	{
		float factor = timeElapsed / TimeToCombust;
		// The factor is read before time advances, so it runs from 0 to at most 1. At 0.75 s the
		// object is 1.5 units behind its start. Because the rotation is reset every frame, forward
		// never drifts.
		transform.position = originalPosition - (transform.forward * PullBackDistance * factor);
		transform.rotation = originalRotation;


		timeElapsed += Time.deltaTime;
		if (timeElapsed > TimeToCombust) {
			Destroy(this);
			Game1.GameOver(MissionStatusType.Perished);
		}
	}
}
