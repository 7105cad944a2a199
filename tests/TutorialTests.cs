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
		float hung = 0, freed = 0;
		Boot.Run("zeroscene", 700, "300 click 790 50", onFrame: f => {
			if (f == 290) hung = Game1.pt1c.transform.position.y;
			if (f == 699) freed = Game1.pt1c.transform.position.y;
		});
		Assert.True(hung > 3 && freed < 2, hung + " " + freed);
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
