/*
 * Adds each frame's time and the player's horizontal travel both to the mission totals in STATE
 * and to a session tally. On disable it moves the session tally into Statistics and saves
 * PlayerPrefs. SetActive toggles whichever instance the last Attach stored.
 */
using UnityEngine;

public class CommonStatisticsAccumulator : MonoBehaviour
{
  static CommonStatisticsAccumulator Instance;
	float accumulatedTime;
	float accumulatedDistance;
	public static CommonStatisticsAccumulator Attach()
	{
		var gameObj = new GameObject("CommonStatisticsAccumulator.Attach();");
		var ret = gameObj.AddComponent<CommonStatisticsAccumulator>();
		Instance = ret;
		return ret;
	}
	public static void SetActive(bool onoff)
	{
		if (Instance) {
			Instance.enabled = onoff;
		}
	}
	Vector3? PlayerLastLocation;
	void Update()
	{
		var delta = Time.deltaTime;
		accumulatedTime += delta;
		STATE.MissionTimer += delta;
		if (STATE.PlayerTransform) {
			var playerCurrLoc = STATE.PlayerTransform.position;
			// The first frame after enabling only records a baseline, so no jump is counted; after
			// that, a move of (3, 5, 4) adds 5.
			if (PlayerLastLocation != null) {
				var travel = (playerCurrLoc - PlayerLastLocation.Value);
				travel.y = 0; //ignore climbing
				var distance = travel.magnitude;
				accumulatedDistance += distance;
				STATE.MissionOdometer += distance;
			}
			PlayerLastLocation = playerCurrLoc;
		}
	}
	void OnDisable()
	{
		Statistics.TotalPlayTime += accumulatedTime;
		Statistics.TotalDistanceFlown += accumulatedDistance;
		accumulatedTime = 0;
		accumulatedDistance = 0;
		// Cleared so that movement made while disabled is not counted after re-enabling.
		PlayerLastLocation = null;
		PlayerPrefs.Save();
	}
}
