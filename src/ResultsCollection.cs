/*
 * Builds the end-of-mission summary as a list of text rows. SummarizeOutcome starts a fresh list
 * and fills it from the status and STATE counters. Each row pairs one or two texts with colors:
 * the outcome row is colored by status, and rows whose counters are zero or too small are skipped.
 * Status must be set before summarizing, and the Add calls need the list to exist first.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ResultsCollection {
	/// <summary>
	/// Null until SummarizeOutcome runs and again after Reset. Add throws while it is null, but
	/// Count reports 0.
	/// </summary>
	public static List<ResultsEntry> ResultsList;
	public static MissionStatusType status;
	/// <summary>
	/// Dropping the list rather than clearing it leaves it null until the next SummarizeOutcome
	/// call.
	/// </summary>
	public static void Reset()
	{
		ResultsList = null;
	}
	public static int Count
	{
		get {
			if (ResultsList != null) {
				return ResultsList.Count;
			}


			return 0;
		}
	}
	public static ResultsEntry Add(string a)
	{
		var re = new ResultsEntry();
		re.Texts = new string[] { a };
		re.Colors = new Color[] { Color.white };


		ResultsList.Add(re);
		return re;
	}
	public static ResultsEntry Add(string a, string b)
	{
		var re = new ResultsEntry();
		re.Texts = new string[] { a, b };
		re.Colors = new Color[] { Color.white, Color.white };


		ResultsList.Add(re);
		return re;
	}
	public static void AddCommonItems()
	{
		Color color = Color.white;
		// Yellow for unfinished, red for any loss, green for success. Any other status keeps
		// white.
		switch (status) {
		case MissionStatusType.Incomplete:
		case MissionStatusType.Abandoned:
			color = Color.yellow;
			break;
		case MissionStatusType.Failed:
		case MissionStatusType.Perished:
		case MissionStatusType.FuelExhausted:
			color = Color.red;
			break;
		case MissionStatusType.Completed:
			color = Color.green;
			break;
		default:
			// Do nothing
			break;
		}


		// Recall the add function will automatically color the descriptive text as white, and only really need to change the first of the duo text sets
		var re = Add("Mission Outcome: " + status);
		// The outcome row has one text, so only the first of these two colors is paired with a
		// text.
		re.Colors = new Color[] { color, color };


		// Zero and negative scores are left out entirely.
		if (STATE.MissionScore > 0) {
			Add("Mission Score:", string.Format("{0} pts", STATE.MissionScore));
		}


		Add("Mission Chronometer:", Statistics.TimeFormatter(STATE.MissionTimer));
		Add("Mission Odometer:", Statistics.DistanceFormatter(STATE.MissionOdometer));


		// In the special cases of the space flight fuel mode setting...
		// ... change the meaning of the numbers to jive with what the player would experience
		if (STATE.MissionFuelBurn > 0) {
			Add("Fuel Burned:", Statistics.TimeFormatter(STATE.MissionFuelBurn));
			if (HighLevelGameModeUtility.IsSpaceFlight() && SpaceFlightFuelConfig.Current.FuelGameMode == SpaceFlightFuelGameModeType.TIMED_FUEL) {
				Add("Initial Fuel:", Statistics.TimeFormatter(SpaceFlightFuelConfig.Current.MaxFuelQuantity));
			}
		}


		// Landspeed is only shown once the timer passes 2, so very short missions get no speed
		// row.
		if (STATE.MissionTimer > 2) {
			Add("Mission Landspeed:", Statistics.LandspeedFormatter(STATE.MissionOdometer, STATE.MissionTimer));
		}


		if (STATE.MissionBasesCaptured > 0) {
			string bcnt = STATE.MissionBasesCaptured.ToString();
			// When every base was captured the row shows just the count. Otherwise it shows a
			// ratio such as "3 / 5".
			if (STATE.MissionBasesCaptured != STATE.MissionBasesTotal) {
				bcnt = string.Format("{0} / {1}", STATE.MissionBasesCaptured, STATE.MissionBasesTotal);
			}
			Add("Bases Captured:", bcnt);
		}


		// Damage tally
		if (STATE.MissionBumps > 0) {
			re = Add("Bumps and Damage:", string.Format("{0} ({1} damage)", STATE.MissionBumps, STATE.MissionDamage));
			// Only the value text turns red; the label stays white.
			re.Colors[1] = Color.red;
		} else if (STATE.MissionCanTakeDamage) {
			switch (status) {
			case MissionStatusType.Completed:
				re = Add("*** NO DAMAGE - NICE WORK! ***");
				re.Colors[0] = Color.green;
				break;
			default:
				// Do nothing
				break;
			}
		}
	}
	public static void SummarizeOutcome()
	{
		// A new list on each call means repeated summaries do not pile up rows.
		ResultsList = new List<ResultsEntry>();


		AddCommonItems();
	}
}
