using UnityEngine;

// game state of the jumpjet side game (playing_jumpjet)
public static class Game2
{
	static bool WaveStarted;

	public static void InitGame()
	{
		WaveStarted = false;
	}

	// called every frame by playing_jumpjet: starts the wave only once
	public static void InitWave()
	{
		if (WaveStarted)
		{
			return;
		}
		WaveStarted = true;
		Debug.Log("Game2: wave started");
	}
}
