using UnityEngine;

public static class Statistics
{
	static int GetInt(string key) { return PlayerPrefs.GetInt("Statistics/" + key, 0); }
	static void SetInt(string key, int value) { PlayerPrefs.SetInt("Statistics/" + key, value); PlayerPrefs.Save(); }
	static float GetFloat(string key) { return PlayerPrefs.GetFloat("Statistics/" + key, 0f); }
	static void SetFloat(string key, float value) { PlayerPrefs.SetFloat("Statistics/" + key, value); PlayerPrefs.Save(); }

	public static int AppLaunchCounter
	{
		get { return GetInt("AppLaunchCounter"); }
		set { SetInt("AppLaunchCounter", value); }
	}

	public static int TotalBasesCaptured
	{
		get { return GetInt("TotalBasesCaptured"); }
		set { SetInt("TotalBasesCaptured", value); }
	}

	public static int SpaceFlightModeDeathCounter
	{
		get { return GetInt("SpaceFlightModeDeathCounter"); }
		set { SetInt("SpaceFlightModeDeathCounter", value); }
	}

	public static int GlobalGameStartCounter
	{
		get { return GetInt("GlobalGameStartCounter"); }
	}

	public static void IncrementGameStartCount(string displayedName)
	{
		SetInt("GameStartCount/" + displayedName, GetInt("GameStartCount/" + displayedName) + 1);
		SetInt("GlobalGameStartCounter", GlobalGameStartCounter + 1);
	}

	public static float TotalPlayTime
	{
		get { return GetFloat("TotalPlayTime"); }
		set { SetFloat("TotalPlayTime", value); }
	}

	public static float TotalDistanceFlown
	{
		get { return GetFloat("TotalDistanceFlown"); }
		set { SetFloat("TotalDistanceFlown", value); }
	}

	public static string TimeFormatter(float seconds)
	{
		int t = (int)seconds;
		if (t >= 3600)
			return string.Format("{0}:{1:00}:{2:00}", t / 3600, t / 60 % 60, t % 60);
		return string.Format("{0:00}:{1:00}.{2}", t / 60, t % 60, (int)(seconds * 10) % 10);
	}

	public static string DistanceFormatter(float meters)
	{
		if (meters < 1000)
			return string.Format("{0:0} m", meters);
		return string.Format("{0:0.00} km", meters / 1000);
	}

	public static string LandspeedFormatter(float distance, float time)
	{
		if (time <= 0)
			return "--";
		return string.Format("{0:0.0} km/h", distance / time * 3.6f);
	}

	public static string TotalPlayTimeFormatted()
	{
		return TimeFormatter(TotalPlayTime);
	}

	public static string TotalDistanceFlownFormatted()
	{
		return DistanceFormatter(TotalDistanceFlown);
	}

	public static string LifetimeLandspeedFormatted()
	{
		return LandspeedFormatter(TotalDistanceFlown, TotalPlayTime);
	}
}
