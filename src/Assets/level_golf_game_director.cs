/*
 * Runs a golf course as one coroutine. PlayGolf stores the course in a static field and loads this
 * director scene additively. Start greets the player, then for each hole loads the hole scene and
 * hands its level_texture_driven_golf the hole texture and a tree factory. It enables the player,
 * waits for SunkAllBalls to set ReadyForNextLevel, and unloads the hole. After the last hole it
 * moves to the results scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class level_golf_game_director : MonoBehaviour {
	public GolfCourseDefinition GolfCourse;

	public static bool ReadyForNextLevel = false;

	static GolfCourseDefinition NextGolfCourse;

	public static void PlayGolf(GolfCourseDefinition gcd)
	{
		NextGolfCourse = gcd;
		LoadingOverlay.SetGuestLevelWillControl(true);
		SceneManager.LoadScene("level_golf_game_director", LoadSceneMode.Additive);
	}

	public static void SunkAllBalls()
	{
		ReadyForNextLevel = true;
	}

	IEnumerator Start()
	{
		// Without an earlier PlayGolf call, the course asset at Golf/Course is used.
		GolfCourse = NextGolfCourse ? NextGolfCourse : Resources.Load<GolfCourseDefinition>("Golf/Course");
		// Cleared so a flag left set by an earlier game cannot end the first hole at once.
		ReadyForNextLevel = false;

		SlidingMessage.Reset();

		yield return new WaitForSeconds(0.1f);

		Game1.SetPlayerActive(false);

		// Show a course summary
		SlidingMessage.Create("Welcome to " + GolfCourse.LongName).SetDwellTime(-1);
		yield return new WaitForSeconds(0.5f);
		SlidingMessage.Create("Total of " + GolfCourse.HoleCount() + " holes").SetDwellTime(-1);
		yield return new WaitForSeconds(0.5f);
		SlidingMessage.Create("Get ready to play!").SetDwellTime(-1);
		yield return new WaitForSeconds(2.0f);

		// But there might be a root mover on top of this, which means I must let it run!
		for (int holeNo = 0; holeNo < GolfCourse.HoleCount(); holeNo++)
		{
			SlidingMessage.Reset();
			SlidingMessage.Create("Loading Hole " + holeNo + "...");

			yield return null;
			yield return StartCoroutine(GolfCourse.LoadHole(holeNo));

			while (true)
			{
				// Polls each frame until the loaded scene's component exists; that component's
				// Start in turn waits for t2d to be set here.
				var holeLevel = FindObjectOfType<level_texture_driven_golf>();
				if (holeLevel)
				{
					holeLevel.t2d = GolfCourse.TextureHoles[holeNo];
					holeLevel.GetRandomTree = () =>
					{
						return GameObject.Instantiate(GolfCourse.TreeCollection.PickRandom());
					};
					break;
				}
				yield return null;
			}

			// Ready to rock!
			LoadingOverlay.SetActive(false);
			Game1.PlayerStopAllMotion();
			Game1.SetPlayerActive(true);

			// Wait until hole is over
			yield return new WaitUntil(() => ReadyForNextLevel);

			// Cleared before the next hole so its WaitUntil does not pass immediately.
			ReadyForNextLevel = false;
			Game1.SetPlayerActive(false);

			LoadingOverlay.SetActive(true);

			SlidingMessage.Reset();
			SlidingMessage.Create("Unloading Hole " + holeNo + "...");
			yield return null;
			yield return StartCoroutine(GolfCourse.UnloadHole(holeNo));

			yield return new WaitForSeconds(2f);
		}

		STATE.GotoScene("results");
	}
}
