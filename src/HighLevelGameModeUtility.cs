using UnityEngine;

public static class HighLevelGameModeUtility
{
	private const int NONE = 0;
	private const int JETPACK = 1;
	private const int SPACEFLIGHT = 2;
	
	public static bool IsJetpack()
	{
		return DSM.HighLevelGameModeType.iValue == 1;
	}
	public static bool IsSpaceFlight()
	{
		return DSM.HighLevelGameModeType.iValue == 2;
	}
	public static void SelectJetpack()
	{
		DSM.HighLevelGameModeType.iValue = 1;
	}
	public static void SelectSpaceFlight()
	{
		DSM.HighLevelGameModeType.iValue = 2;
	}
}
