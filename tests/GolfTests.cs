using System;
using System.Linq;
using UnityEngine;
using UnityPlayer;
using Xunit;

public class GolfTests
{
	// Taps "Golf Course Director" in the Creative chooser (preview levels on); the hole's craft faces its tee.
	static HostResult Golf(int frames, string keys = "", Action<int> onFrame = null, params int[] gui)
	{
		string prefs = Boot.NewPrefs("{\"ints\":{\"ActivatedChoice\":5},\"strings\":{\"SettingEnablePreviewLevels\":\"1\"}}");
		return Boot.Run("jetpack_newgame", frames, "30 click 1050 480; 50 key Return; " + keys, prefs, onFrame, gui);
	}
	const string Swing1 = "220 down UpArrow; 240 down W; 262 up UpArrow; 280 up W", Swing2 = "670 down UpArrow; 690 down W; 712 up UpArrow; 730 up W";

	[Fact]
	public void AHoleBuildsWithItsTeeBallAndSpawn()
	{
		Vector3 ball = default, craft = default;
		Golf(226, onFrame: f => { if (f == 225) { ball = UnityEngine.Object.FindObjectOfType<Golfball>().transform.position; craft = Game1.pt1c.transform.position; } });
		Assert.Equal(new Vector3(0, 4.5f, -25), ball);
		Assert.True(craft.x == 0 && craft.z == -37.5f && craft.y > 1, craft.ToString());
	}

	[Fact]
	public void TheDirectorPlaysTheCourseItIsGiven()
	{
		var r = Boot.Run("mainmenu", 60, "5 key Return", onFrame: f => {
			if (f != 1) return;
			var course = UnityEngine.Object.Instantiate(Resources.Load<GolfCourseDefinition>("Golf/Course"));
			course.LongName = "Test Links";
			new Game1Playable("Test Links", () => level_golf_game_director.PlayGolf(course)).StartThisPlayableOnly();
			STATE.GotoScene("jetpack_gameintro");
		}, gui: new[] { 60 });
		Assert.Contains("\"Welcome to Test Links\"", r.Gui[60]);
	}

	[Fact]
	public void TabChangesTheClub()
	{
		var r = Golf(241, "235 key Tab", null, 230, 240);
		Assert.Contains("\"Driver\"", r.Gui[230]);
		Assert.Contains("\"Putter\"", r.Gui[240]);
	}

	[Fact]
	public void HittingTheBallCountsOneStrokeAndPushesIt()
	{
		Vector3 v = default;
		var r = Golf(381, Swing1, f => { if (f == 380) v = UnityEngine.Object.FindObjectOfType<Golfball>().GetComponent<Rigidbody>().velocity; }, 380);
		Assert.Contains("\"MakeUVSphere.Create();: 1\"", r.Gui[380]);
		Assert.True(v.z > 3, v.ToString());
	}

	[Fact]
	public void SunkBallsAreAnnouncedNextHoleLoadsAndTheCourseEndsInResults()
	{
		var r = Golf(1100, Swing1 + "; " + Swing2, null, 500);
		Assert.Contains("sunk with 1 strokes!\"", r.Gui[500]);
		Assert.Equal(new[] { "jetpack_playing", "level_golf_game_director", "level_texture_driven_golf", "level_texture_driven_golf", "results" }, r.SceneLoads.GetRange(3, 5).ToArray());
		Assert.Equal(0, r.Exceptions);
	}

	[Fact]
	public void SchoolClubPushesTaggedBalls()
	{
		string prefs = Boot.NewPrefs("{\"ints\":{\"ActivatedChoice\":0}}");
		Rigidbody ball = null;
		float speed = 0;
		Boot.Run("jetpack_newgame", 251, "20 click 530 440; 40 key Return; 120 down UpArrow; 140 down W; 162 up UpArrow; 180 up W", prefs, f => {
			if (f == 100)
			{
				// the craft turns to the nearest of the school's own balls
				Transform craft = Game1.pt1c.transform;
				ball = UnityEngine.Object.FindObjectsOfType<BallHittableTag>().Select(b => b.GetComponent<Rigidbody>()).OrderBy(b => Vector3.Distance(b.position, craft.position)).First();
				craft.rotation = Quaternion.LookRotation(Vector3.Scale(ball.position - craft.position, new Vector3(1, 0, 1)));
			}
			if (ball) speed = Mathf.Max(speed, ball.velocity.magnitude);
		});
		Assert.True(speed > 10, speed.ToString());
	}
}
