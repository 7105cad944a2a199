using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void FirstLaunchLessonTicksTheFourStepsAndNextStartsJetpackSchool()
	{
		bool[] at2590 = null;
		var r = Boot.Run("zeroscene", 2900, "470 down W; 800 down UpArrow; 1560 down A; 2170 down LeftArrow; 2200 up LeftArrow; 2600 down LeftArrow; 2700 click 1126 57; 2720 up W; 2720 up UpArrow; 2720 up A; 2720 up LeftArrow; 2800 key Return",
			onFrame: f => { if (f == 2590) at2590 = new[] { DSM.Checkbox1.bValue, DSM.Checkbox2.bValue, DSM.Checkbox3.bValue, DSM.Checkbox4.bValue }; },
			gui: new[] { 2690, 2899 });
		Assert.Equal(new[] { true, true, true, false }, at2590);
		Assert.Contains("\"NEXT\"", r.Gui[2690]);
		Assert.Equal(new[] { "zeroscene", "ftue", "jetpack_playing", "jetpack_gameintro", "jetpack_playing", "level_jetpack_school_1" }, r.SceneLoads.ToArray());
		Assert.Equal("COMPLETE!", DSM.CheckboxComplete.Value);
		Assert.Contains("\"BASES: 3\"", r.Gui[2899]);
		Assert.Equal(0, r.ExitCode);
	}

	[Fact]
	public void CutMeDownFreesTheCraft()
	{
		var d = new float[1001];
		bool arrowOrEscapeBefore = true, escapeAfter = false;
		Boot.Run("zeroscene", 1000, "200 down W; 600 click 790 50", onFrame: f => {
			if (Game1.pt1c) d[f] = Vector3.Distance(Game1.pt1c.transform.position, Vector3.up * 5);
			if (f == 590) arrowOrEscapeBefore = Object.FindObjectOfType<DirectionalSpatialArrowIndicator>() || Object.FindObjectOfType<Escape>().enabled;
			if (f == 1000) escapeAfter = Object.FindObjectOfType<Escape>().enabled;
		});
		Assert.True(d.Take(600).Max() < 10 && d[1000] > 50, d[599] + " " + d[1000]);
		Assert.False(arrowOrEscapeBefore);
		Assert.True(escapeAfter);
	}

	[Fact]
	public void SecondLaunchSkipsTheTutorialAndIntroResetBringsItBack()
	{
		string prefs = Boot.NewPrefs();
		Assert.Equal("jetpack_playing", Boot.Run("zeroscene", 5, prefs: prefs).ActiveScene);
		Assert.Equal("mainmenu", Boot.Run("zeroscene", 5, prefs: prefs).ActiveScene);
		var r = Boot.Run("zeroscene", 50, "20 key O; 40 click 470 385", prefs: prefs);
		Assert.Equal(new[] { "mainmenu", "options", "ftue", "jetpack_playing" }, r.SceneLoads.Skip(2).ToArray());
	}
}
