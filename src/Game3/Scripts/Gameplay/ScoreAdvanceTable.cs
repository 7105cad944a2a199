/*
 * Turns landing measurements into points and tracks three bonus flags per leg, stored in DSM. The
 * Report methods set a flag when the player uses altitude hold, takes damage or uses the
 * third-person camera. The GotScoreFor methods pay their bonus only while the matching flag is
 * still false. ResetBonusesForNextLegOfTravel clears all three flags.
 */
using UnityEngine;

static public class ScoreAdvanceTable
{
	public static int AccuracyDistanceToScore(float InitialContactDistanceFromZero)
	{
		// Points fall off hyperbolically with distance: 0 gives 2500, and 1 gives 2500/6 = 416.67,
		// which the int cast truncates to 416.
		float score = 2500f / (1f + 5f * InitialContactDistanceFromZero);
		return (int)score;
	}
	
	public static int SmoothnessSpeedToScore(float InitialImpactSpeed)
	{
		// 0 gives 1000, and 2 gives 1000/5 = 200.
		float score = 1000f / (1f + 2f * InitialImpactSpeed);
		return (int)score;
	}

	public static bool GotScoreForNoAltitudeHold(out int score)
	{
		score = 0;
		if (false == DSM.ThisLegAltitudeHoldUsed.bValue)
		{
			score = 100;
			return true;
		}
		return false;
	}
	
	public static bool GotScoreForNoDamage(out int score)
	{
		score = 0;
		if (false == DSM.ThisLegDamageTaken.bValue)
		{
			score = 100;
			return true;
		}
		return false;
	}
	
	public static bool GotScoreForNoThirdPerson(out int score)
	{
		score = 0;
		if (false == DSM.ThisLegThirdPersonUsed.bValue)
		{
			score = 250;
			return true;
		}
		return false;
	}

	public static void ReportUsingAltitudeHold()
	{
		if (false == DSM.ThisLegAltitudeHoldUsed.bValue)
		{
			DSM.ThisLegAltitudeHoldUsed.bValue = true;
		}
	}
	public static void ReportTakingDamage()
	{
		if (false == DSM.ThisLegDamageTaken.bValue)
		{
			DSM.ThisLegDamageTaken.bValue = true;
		}
	}
	public static void ReportUsingThirdPersonCamera()
	{
		if (false == DSM.ThisLegThirdPersonUsed.bValue)
		{
			DSM.ThisLegThirdPersonUsed.bValue = true;
		}
	}
	
	public static void ResetBonusesForNextLegOfTravel()
	{
		DSM.ThisLegAltitudeHoldUsed.bValue = false;
		DSM.ThisLegDamageTaken.bValue = false;
		DSM.ThisLegThirdPersonUsed.bValue = false;
	}
}
