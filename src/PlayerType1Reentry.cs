/*
 * Hides the player at creation. Start then waits one second, puts the player 400 up and 800 back
 * moving forward at 200 units per second, and reactivates it one frame later.
 */
using UnityEngine;
using System.Collections;

public class PlayerType1Reentry : MonoBehaviour {

	GameObject player;


	public static PlayerType1Reentry Create(GameObject player) {
		GameObject go = new GameObject("PlayerType1Reentry.Create();");
		PlayerType1Reentry pt1r = go.AddComponent<PlayerType1Reentry>();
		pt1r.player = player;
		pt1r.player.SetActive(false);
		return pt1r;
	}

	IEnumerator Start () {
		yield return new WaitForSeconds(1.0f);

		player.transform.position = new Vector3(0.0f, 400.0f, -800.0f);
		player.GetComponent<Rigidbody>().velocity = Vector3.forward * 200f;
		yield return null;

		player.SetActive(true);
	}
}
