/*
 * Attaches a single golf scoresheet to the player once it exists.
 */
using UnityEngine;

public class AttachGolfingScoresheet : MonoBehaviour {
	GolfingScoresheet gsc;
	void Update() {
		if (!gsc) {
			if (Game1.pt1c) {
				gsc = GolfingScoresheet.AttachOnlyOne(Game1.pt1c.gameObject);
			}
		}
	}
}
