/*
 * Test harness: spawns the blocks-in-space level and calls STATE.GotoScene(null) on Space or a
 * click.
 */
using UnityEngine;

public class ztestonly_level_blocksinspace1 : MonoBehaviour {
	void Start() {
		level_blocksinspace1.Create();
	}
	void Update() {
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
			STATE.GotoScene(null);
		}
	}
}
