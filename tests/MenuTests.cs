using UnityEngine;
using Xunit;

public class MenuTests
{
	const string EasyFirstLevel = "10 key Alpha2; 30 click 316 226";
	const string AbandonMission = EasyFirstLevel + "; 50 key Return; 200 key Escape; 210 click 166 209; 220 click 460 367";

	[Fact]
	public void MainMenuPlayOptionsAndQuit()
	{
		var r = Boot.Run("mainmenu", 10, "5 key Return", gui: new[] { 3 });
		Assert.Contains("\"JETPACK OBVOVIO!\"", r.Gui[3]);
		Assert.Equal("jetpack_newgame", r.ActiveScene);
		Assert.Equal("options", Boot.Run("mainmenu", 10, "5 click 640 400").ActiveScene);
		int last = 0;
		Boot.Run("mainmenu", 50, "5 key Escape", onFrame: f => last = f);
		Assert.Equal(5, last);
	}

	[Fact]
	public void OptionsButtonsChangeTheirSettings()
	{
		string prefs = Boot.NewPrefs();
		var r = Boot.Run("options", 30, "5 click 745 183; 10 click 233 587; 15 key K", prefs, gui: new[] { 3, 20 });
		Assert.True(DSM.SettingEnableCameraShakingFromPower.bValue);
		Assert.Contains("\"POWER SHAKE\" RGBA(0.800, 0.800, 0.800, 1.000)", r.Gui[3]);
		Assert.Contains("\"POWER SHAKE\" RGBA(0.000, 1.000, 0.000, 1.000)", r.Gui[20]);
		Assert.Contains("\"SHDWS:\\nNONE\"", r.Gui[20]);
		Assert.Contains("Player Skin Type:6/7", r.Gui[20]);
		Assert.Equal("stats", Boot.Run("options", 10, "5 key S", prefs).ActiveScene);
		Assert.True(DSM.SettingEnableCameraShakingFromPower.bValue);
	}

	[Fact]
	public void StatsShowLifetimeFiguresAndPlayLeaves()
	{
		var r = Boot.Run("stats", 20, "15 click 1056 637", onFrame: f => { if (f == 1) { Statistics.TotalPlayTime = 125.5f; Statistics.TotalDistanceFlown = 2500; } }, gui: new[] { 10 });
		Assert.Contains("\"02:05.5\"", r.Gui[10]);
		Assert.Contains("\"71.7 km/h\"", r.Gui[10]);
		Assert.Equal("jetpack_newgame", r.ActiveScene);
	}

	[Fact]
	public void NewGameModeThenLevelReachesTheIntroInLandscape()
	{
		bool chase = false;
		var r = Boot.Run("jetpack_newgame", 60, EasyFirstLevel, onFrame: f => { if (f == 25) chase = Camera.main.GetComponent<NPCChaseCamera>(); }, gui: new[] { 5, 20 });
		Assert.Contains("\"FREESTYLE\"", r.Gui[5]);
		Assert.Contains("\"Welcome to JETPACK OBVOVIO!\"", r.Gui[5]);
		Assert.Contains("\"Uneven Cubes Five Bases\"", r.Gui[20]);
		Assert.True(chase);
		Assert.Equal("Uneven Cubes Five Bases", Game1.NextGame1Playable.DisplayedName);
		Assert.Equal(new[] { "jetpack_newgame", "mainmenu_attract_1", "jetpack_gameintro" }, r.SceneLoads.ToArray());
	}

	[Fact]
	public void FreestyleChooserTogglesChangeTheirSettings()
	{
		var r = Boot.Run("jetpack_newgame", 40, "10 key Alpha6; 20 click 830 610; 25 click 380 680", gui: new[] { 35 });
		Assert.Contains("\"WIND:\\nLOW\"", r.Gui[35]);
		Assert.Equal(WeatherWindStrength.LOW, SETTINGS.WindStrength);
		Assert.True(SETTINGS.EnableEngineTemperature);
	}

	[Fact]
	public void EscapeBacksOutOfTheLevelChooser()
	{
		var r = Boot.Run("jetpack_newgame", 40, "10 key Alpha2; 25 key Escape", gui: new[] { 35 });
		Assert.Contains("\"PRACTICE\"", r.Gui[35]);
		Assert.Equal(-1, jetpack_newgame_choose_mode.Choice);
	}

	[Fact]
	public void PortraitScreenSuggestsLandscapeFirst()
	{
		var r = Boot.Run("jetpack_newgame", 90, "10 key Alpha2; 30 click 146 400; 70 click 558 1120", gui: new[] { 60 }, w: 720, h: 1280);
		Assert.Contains("\"PLAY THIS WAY!\"", r.Gui[60]);
		Assert.Equal(new[] { "suggest_orientation", "jetpack_gameintro" }, r.SceneLoads.GetRange(2, 2).ToArray());
	}

	[Fact]
	public void GameIntroSortsLocalBestsAndPlays()
	{
		var r = Boot.Run("jetpack_newgame", 80, EasyFirstLevel + "; 50 click 245 162; 70 key Return", gui: new[] { 45, 65 }, onFrame: f => {
			if (f == 1) { PlayerPrefs.SetString("HighScoreKey_BestTimes_Uneven Cubes Five Bases", "95.5,61.25"); PlayerPrefs.SetString("HighScoreKey_BestScore_Uneven Cubes Five Bases", "1200,800"); }
		});
		Assert.Contains("Button [64,180,362.67,36] \"01:35.5\"", r.Gui[45]);
		Assert.Contains("Button [64,180,362.67,36] \"01:01.2\"", r.Gui[65]);
		Assert.Equal("jetpack_playing", r.ActiveScene);
	}

	[Fact]
	public void PauseShowsTheControlsAndTogglesThem()
	{
		var r = Boot.Run("jetpack_newgame", 260, EasyFirstLevel + "; 50 key Return; 200 key Escape; 210 click 130 536; 220 click 166 122", gui: new[] { 215, 250 });
		Assert.Contains("\"PAUSED\"", r.Gui[215]);
		Assert.Contains("\"CONTROL SENSITIVITY\"", r.Gui[215]);
		Assert.DoesNotContain("PAUSED", r.Gui[250]);
		Assert.True(SETTINGS.InvertPitchAxis);
	}

	[Fact]
	public void ResultsAfterAnAbandonedMissionReplay()
	{
		var r = Boot.Run("jetpack_newgame", 320, AbandonMission + "; 300 key R", gui: new[] { 290 });
		Assert.Contains("\"Mission Outcome: Abandoned\"", r.Gui[290]);
		Assert.Contains("\"STATS\"", r.Gui[290]);
		Assert.Equal("jetpack_gameintro", r.ActiveScene);
		Assert.Equal("Uneven Cubes Five Bases", Game1.NextGame1Playable.DisplayedName);
	}
}
