/*
 * Holds static statistics for the current mission and the player reference that other code reads,
 * plus helpers for changing scenes and drawing IMGUI. ResetStatistics zeroes the counters and
 * decides from the game mode whether damage can be taken. AddMissionScore adds to the running
 * score.
 */
using UnityEngine;

static public class STATE
{
	// lots of things require current player transform
	static Transform _PlayerTransform;
	// header display:
	public static float MissionOdometer;
	public static float MissionTimer;
	public static float MissionFuelBurn;

	public static Transform PlayerTransform
	{
		set { _PlayerTransform = value; }
		get { return _PlayerTransform; }
	}
	public static GameObject ThePlayer;

	public static void ResetStatistics()
	{
		MissionOdometer = 0f;
		MissionTimer = 0f;
		MissionFuelBurn = 0f;
		MissionScore = 0;
		MissionBasesCaptured = 0;
		MissionBasesTotal = 0;
		MissionCanTakeDamage = false;
		// Each mode check can only set MissionCanTakeDamage to true; in any other mode it stays
		// false.
		if (HighLevelGameModeUtility.IsJetpack())
		{
			if (Game1.DamageConfig != null && Game1.DamageConfig.CanTakeDamage())
			{
				MissionCanTakeDamage = true;
			}
		}
		if (HighLevelGameModeUtility.IsSpaceFlight())
		{
			if (SpaceFlightDamageConfig.Current.DeathImpulseValue > 0f)
			{
				MissionCanTakeDamage = true;
			}
		}
		MissionBumps = 0;
		MissionDamage = 0;
	}
	public static int MissionBasesCaptured;
	public static int MissionBasesTotal;
	public static bool MissionCanTakeDamage;
	public static int MissionBumps;
	public static int MissionDamage;	

	
	public static int MissionScore;
	public static void AddMissionScore(int points)
	{
		MissionScore += points;
	}
	
	public static void GotoScene(string s, bool additive = false, bool select = false)
	{
		// A null name reloads the currently active scene.
		if (s == null)
		{
			s = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		}
		SlidingMessage.Reset();
		UnityEngine.SceneManagement.SceneManager.LoadScene(s, additive ? UnityEngine.SceneManagement.LoadSceneMode.Additive : UnityEngine.SceneManagement.LoadSceneMode.Single);
		if (select)
		{
			// Activation is deferred through CallAfterDelay because a scene loaded with LoadScene
			// is not ready in the same frame.
			CallAfterDelay.Create(0f, () => UnityEngine.SceneManagement.SceneManager.SetActiveScene(UnityEngine.SceneManagement.SceneManager.GetSceneByName(s) ));
		}
	}

	public static void GUILabelOutline(Rect r, string s, GUIStyle gst)
	{
		Color c = GUI.color;
		// Draws the text four times in black, offset diagonally by one pixel at (-1,-1), (+1,-1),
		// (+1,+1) and (-1,+1), using the caller's alpha. It then draws it once at the original
		// spot in the original colour.
		GUI.color = new Color(0f, 0f, 0f, c.a);
		r.x--;
		r.y--;
		
		GUI.Label(r, s, gst);
		r.x += 2;
		GUI.Label(r, s, gst);
		r.y += 2f;
		GUI.Label(r, s, gst);
		r.x -= 2;
		GUI.Label(r, s, gst);
		r.x++;
		r.y--;
		
		GUI.color = c;	// restore color...
		GUI.Label(r, s, gst);
	}


	/// <summary>
	/// Draws a labelled button split into halves: the left half decrements value and the right half
	/// increments it. Each half is active only while value can still move within min to max-1.
	/// Returns true if either half changed value during this call.
	/// </summary>
	public static bool GUIButtonUpDown(Rect r, string text, int fontSize, ref int value, int min, int max)
	{
		bool rValue = false;
		GUI.Label(r, text, OurStyles.BUTTONBASE(fontSize));
		
		float hUpDown = r.height * 0.3f;
		Rect rkUpDown = new Rect(0f, 0f, hUpDown * 1.6f, hUpDown);
		rkUpDown.y = r.y + r.height - rkUpDown.height;
		
		if (value > min)
		{
			Rect rUp = r;
			rUp.width *= 0.5f;
			if (GUI.Button(rUp, string.Empty, string.Empty))
			{
				value--;
				rValue = true;
			}
			rkUpDown.x = r.x;
			GUI.Label(rkUpDown, "(-)", OurStyles.LABELCJ(fontSize));
		}
		// max is exclusive, e.g. min 0 and max 4 allow values 0 to 3.
		if (value < max - 1)
		{
			Rect rDown = r;
			rDown.x += r.width * 0.5f;
			rDown.width *= 0.5f;
			if (GUI.Button(rDown, string.Empty, string.Empty))
			{
				value++;
				rValue = true;
			}
			rkUpDown.x = r.x + r.width - rkUpDown.width;
			GUI.Label(rkUpDown, "(+)", OurStyles.LABELCJ(fontSize));
		}
		return rValue;
	}
}
