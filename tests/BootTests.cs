using Xunit;

public class BootTests
{
	[Fact]
	public void ZerosceneLoadsFtue()
	{
		var r = Boot.Run("zeroscene", 3);
		Assert.Equal(new[] { "zeroscene", "ftue" }, r.SceneLoads.GetRange(0, 2).ToArray());
	}

	[Fact]
	public void LaunchesAreCountedAndTheTutorialCoinIsTossedOnce()
	{
		string prefs = Boot.NewPrefs();
		Boot.Run("zeroscene", 2, prefs: prefs, seed: 2);
		Assert.Equal(1, Statistics.AppLaunchCounter);
		string choice = DSM.SpaceFlightTutorial1.SFChosenAsInitialFTUE.Value;
		Assert.NotEqual("", choice);
		for (int seed = 3; seed < 7; seed++)
			Boot.Run("zeroscene", 2, prefs: prefs, seed: seed);
		Assert.Equal(5, Statistics.AppLaunchCounter);
		Assert.Equal(choice, DSM.SpaceFlightTutorial1.SFChosenAsInitialFTUE.Value);
	}

	[Fact]
	public void DatasackRaisesOnChangedAndPersistedSacksReload()
	{
		string prefs = Boot.NewPrefs();
		int changes = 0;
		Boot.Run("zeroscene", 1, prefs: prefs, onFrame: f => {
			DSM.Settings.DarkNightMode.OnChanged += ds => changes++;
			DSM.Settings.DarkNightMode.bValue = true;
			DSM.Settings.DarkNightMode.bValueIfDifferent = true;
			DSM.CurrentMissionName.Value = "not kept";
		});
		Assert.Equal(1, changes);
		Boot.Run("zeroscene", 1, prefs: prefs);
		Assert.True(DSM.Settings.DarkNightMode.bValue);
		Assert.Equal("", DSM.CurrentMissionName.Value);
	}

	[Fact]
	public void StatisticsFormatters()
	{
		Assert.Equal("01:05.5", Statistics.TimeFormatter(65.5f));
		Assert.Equal("1:01:01", Statistics.TimeFormatter(3661f));
		Assert.Equal("999 m", Statistics.DistanceFormatter(999f));
		Assert.Equal("1.50 km", Statistics.DistanceFormatter(1500f));
		Assert.Equal("36.0 km/h", Statistics.LandspeedFormatter(100f, 10f));
		Assert.Equal("--", Statistics.LandspeedFormatter(100f, 0f));
	}
}
