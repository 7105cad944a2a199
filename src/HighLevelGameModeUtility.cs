/*
 * Reads and writes the game mode as a shared integer setting, where 1 means jetpack and 2 space
 * flight; any other value makes both checks false.
 */
using UnityEngine;

public static class HighLevelGameModeUtility
{
	private const int NONE = 0;
	private const int JETPACK = 1;
	private const int SPACEFLIGHT = 2;
	
	public static bool IsJetpack()
	{
		return DSM.HighLevelGameModeType.iValue == JETPACK;
	}
	public static bool IsSpaceFlight()
	{
		return DSM.HighLevelGameModeType.iValue == SPACEFLIGHT;
	}
	public static void SelectJetpack()
	{
		DSM.HighLevelGameModeType.iValue = JETPACK;
	}
	public static void SelectSpaceFlight()
	{
		DSM.HighLevelGameModeType.iValue = SPACEFLIGHT;
	}
}
