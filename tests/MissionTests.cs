using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityPlayer;
using Xunit;

public class MissionTests
{
	const int Practice = 0, Easy = 1, Hard = 2, Reality = 3;
	const string Fuel = "719 43", Quit = "165 208", Yes = "461 367";

	// Taps the level as LevelChooser1 does, then PLAY on the intro (Return at frame 5).
	internal static HostResult Play(string level, int choice, int frames, string keys = "", Action<int> onFrame = null, int[] gui = null, string prefs = null, Action setup = null)
	{
		return Boot.Run("mainmenu", frames, "5 key Return;" + keys, prefs, f => {
			if (f == 1)
			{
				jetpack_newgame_choose_mode.Choice = choice;
				var list = new[] { Game1Playable.GetPlayablesPractice(), Game1Playable.GetPlayablesEasy(), Game1Playable.GetPlayablesHard(), Game1Playable.GetPlayablesReality() }[choice];
				Game1Playable.EnqueueAndStartThesePlayables(list, list.FindIndex(p => p.DisplayedName == level));
				setup?.Invoke();
				STATE.GotoScene("jetpack_gameintro");
			}
			onFrame?.Invoke(f);
		}, gui);
	}

	internal static void Place(Component over, float height)
	{
		Game1.pt1c.transform.position = over.transform.position + Vector3.up * height;
		Game1.pt1c.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();

	[Theory]
	[InlineData("Heightmap Original Ten", Reality, 10, 4)]
	[InlineData("Uneven Cubes Five Bases", Easy, 5, 7)]
	public void LevelBuildsSitesOnTheGroundThePlayerAtAPadAndTheHud(string level, int choice, int bases, int fuels)
	{
		float spawnToPad = -1;
		var r = Play(level, choice, 60, gui: new[] { 60 }, onFrame: f => {
			if (f != 60) return;
			Assert.Equal(bases, All<PlayerInteractableCapturable>().Length);
			Assert.Equal(fuels, All<PlayerInteractableFuel>().Length);
			foreach (var site in All<PlayerInteractable>())
				Assert.True(Physics.Raycast(site.transform.position + Vector3.up * 0.1f, Vector3.down, 0.3f), site.name + " floats");
			spawnToPad = All<PlayerInteractableFuel>().Min(p => Vector3.Distance(p.transform.position, Game1.pt1c.transform.position));
		});
		Assert.Equal(0, r.ExitCode);
		Assert.InRange(spawnToPad, 0f, 2f);
		string gui = r.Gui[60];
		foreach (var s in new[] { "\"BASES: " + bases + "\"", "\"POWER\"", "\"V.S.I.\"", "\"FUEL\"", "power_plate", "control_up_arrow_wide" })
			Assert.Contains(s, gui);
		Assert.Equal(choice == Reality, gui.Contains("\"TEMP\""));
		Assert.Matches("Label .* \"\\d+m\"", gui);
	}

	[Fact]
	public void KeysFlyTheCraftAndAltitudeHoldAndCameraToggleWork()
	{
		var at = new Dictionary<int, Vector3>();
		float yaw0 = 0, yaw1 = 0;
		var r = Play("Uneven Cubes Five Bases", Easy, 330, "30 down UpArrow; 90 up UpArrow; 100 down W; 160 up W; 170 down RightArrow; 200 up RightArrow; 300 key C", gui: new[] { 299, 310 }, onFrame: f => {
			if (!Game1.pt1c) return;
			at[f] = Game1.pt1c.transform.position;
			if (f == 100) yaw0 = Game1.pt1c.GetPlayerFacing();
			if (f == 230) yaw1 = Game1.pt1c.GetPlayerFacing();
		});
		Assert.True(at[95].y - at[29].y > 2f);
		var forward = Quaternion.Euler(0, yaw0, 0) * Vector3.forward;
		Assert.True(Vector3.Dot(at[170] - at[100], forward) > 3f);
		Assert.InRange(Mathf.DeltaAngle(yaw0, yaw1), 20f, 180f);
		Assert.InRange(at[290].y - at[240].y, -1f, 1f);
		Assert.Contains("\"View: 3P\"", r.Gui[299]);
		Assert.Contains("\"View: FP\"", r.Gui[310]);
		Assert.True(Camera.main.GetComponent<FPSFollow>().enabled);
	}

	[Fact]
	public void WindAndTurbulenceFromTheSettingsPushAHoveringCraft()
	{
		Vector3 drift = Vector3.zero, wind = Vector3.zero;
		Play("Uneven Cubes Five Bases", Easy, 200, setup: () => SETTINGS.WindStrength = WeatherWindStrength.HIGH, onFrame: f => {
			if (f == 50) drift = Game1.pt1c.transform.position;
			if (f == 200) { drift = Game1.pt1c.transform.position - drift; wind = Game1.CurrentWind; }
		});
		drift.y = 0;
		Assert.True(Vector3.Dot(drift, wind.normalized) > 2f);
		Play("Uneven Cubes Five Bases", Easy, 200, setup: () => SETTINGS.CurrentTurbulenceIndex = 4, onFrame: f => {
			if (f == 50) drift = Game1.pt1c.transform.position;
			if (f == 200) drift -= Game1.pt1c.transform.position;
		});
		Assert.True(drift.magnitude > 0.5f);
	}

	[Fact]
	public void CapturingEveryBaseCompletesTheMissionAndTheIntroShowsTheBest()
	{
		string prefs = Boot.NewPrefs();
		var r = Play("Compact Cube Area", Practice, 600, prefs: prefs, gui: Enumerable.Range(50, 550).ToArray(), onFrame: f => {
			if (f % 120 == 0 && Game1.pt1c && Game1.pt1c.enabled)
				Place(All<PlayerInteractableCapturable>().First(b => b.AmountCaptured == 0), 1.6f);
		});
		string all = string.Join("\n", r.Gui.Values);
		foreach (var s in new[] { "CAPTURING...", "BASE CAPTURED!", "Accuracy:", "ONLY 2 MORE TO GO!", "GOOD JOB!", "Mission Outcome: Completed" })
			Assert.Contains(s, all);
		Assert.Equal("results", r.ActiveScene);
		Assert.Equal(3, STATE.MissionBasesCaptured);
		int score = STATE.MissionScore;
		float time = STATE.MissionTimer;
		Assert.True(score > 3000 && time > 5f);
		float best;
		Assert.Equal(score, Game1.HighScoreTable.GetBestScoreAndTime(out best));
		Assert.Equal(time, best, 2);
		r = Play("Compact Cube Area", Practice, 3, "", prefs: prefs, gui: new[] { 3 });
		Assert.Contains("\"" + Statistics.TimeFormatter(time) + "\"", r.Gui[3]);
		Assert.Contains("\"" + score + "    \"", r.Gui[3]);
	}

	[Fact]
	public void PadRefuelsAtItsRateAndRunningDryEndsTheMission()
	{
		var fuel = new Dictionary<int, float>();
		var r = Play("Uneven Ground Cubes Hard", Hard, 1600,
			"30 down DownArrow; 60 up DownArrow; 80 touch 0 " + Fuel + "; 170 release 0; 300 down UpArrow; 320 up UpArrow; 320 down W; 360 up W; 380 touch 0 " + Fuel + "; 680 release 0",
			gui: new[] { 190 }, onFrame: f => { if (Game1.pt1c) fuel[f] = Game1.GetPlayerFuelFraction(); });
		Assert.Contains("FUELING...", r.Gui[190]);
		Assert.True(fuel[170] < 0.95f);
		Assert.InRange((fuel[200] - fuel[175]) * 2 * Game1.FuelConfig.TimeToFullyRefuel, 0.9f, 1.05f);
		Assert.Equal(1f, fuel[299]);
		Assert.Equal(MissionStatusType.FuelExhausted, ResultsCollection.status);
		Assert.Equal("results", r.ActiveScene);
		Assert.Equal(0, Game1.HighScoreTable.GetEntryCount());
	}

	[Fact]
	public void HardImpactAndDeadlySurfacePerishOnceEscapeAbandons()
	{
		int lifted = 0, fadeOuts = 0;
		var r = Play("Uneven Ground Cubes Hard", Hard, 450, "20 down UpArrow; 150 up UpArrow; 150 down DownArrow", onFrame: f => {
			int n = Game1.pt1c ? Game1.pt1c.GetComponentsInChildren<PlayerType1DemiseFadeOut>().Length : 0;
			if (n > 0 && lifted == 0) { lifted = f; Game1.pt1c.transform.position += Vector3.up * 5; }
			if (lifted > 0 && f == lifted + 70) fadeOuts = n;
		});
		Assert.Equal(1, fadeOuts);
		Assert.Equal(MissionStatusType.Perished, ResultsCollection.status);
		Assert.True(STATE.MissionDamage >= Game1.DamageConfig.MaximumDamageBeforeDeath);
		Assert.Single(r.SceneLoads, "results");
		bool sinking = false;
		Play("Compact Cube Area", Practice, 200, onFrame: f => {
			if (f == 120) sinking = UnityEngine.Object.FindObjectOfType<PlayerType1DemiseSinkIntoLava>();
			if (f != 60) return;
			var pad = All<PlayerInteractableCapturable>()[0];
			pad.gameObject.AddComponent<DamageProperties>().Deadly = true;
			Place(pad, 2f);
		});
		Assert.True(sinking);
		Assert.Equal(MissionStatusType.Perished, ResultsCollection.status);
		r = Play("Compact Cube Area", Practice, 120, "60 key Escape; 80 click " + Quit + "; 100 click " + Yes);
		Assert.Equal(MissionStatusType.Abandoned, ResultsCollection.status);
		Assert.Equal("results", r.ActiveScene);
	}

	[Fact]
	public void DamageNeedsTheThresholdAndIsRepairedAfterAWhile()
	{
		int[] frames = { 75, 200, 300, 480 };
		var r = Play("Uneven Cubes Five Bases", Easy, 480, "20 down DownArrow", gui: frames, onFrame: f => {
			if (f == 50) Place(All<PlayerInteractableFuel>()[0], 1.5f);
			if (f == 120) Place(All<PlayerInteractableFuel>()[0], 5f);
			if (f == 75) Assert.Equal(0, STATE.MissionDamage);
		});
		var cfg = Game1.DamageConfig;
		Assert.InRange(STATE.MissionDamage, cfg.DamageThreshold * cfg.DamageSensitivityMultiplier, cfg.MaximumDamageBeforeDeath - 1);
		Assert.DoesNotContain("pulse_red_border", r.Gui[75]);
		Assert.Contains("pulse_red_border", r.Gui[200]);
		Assert.Contains("pulse_red_border", r.Gui[300]);
		Assert.DoesNotContain("pulse_red_border", r.Gui[480]);
	}

	[Fact]
	public void CaptureTakesASecondOnThePadAndScoresAccuracyAndSmoothness()
	{
		PlayerInteractableCapturable[] pads = null;
		float half = 0;
		int first = 0;
		Play("Compact Cube Area", Practice, 300, "30 down DownArrow", onFrame: f => {
			if (f == 60) Place((pads = All<PlayerInteractableCapturable>())[0], 1.6f);
			if (f == 100) half = pads[0].AmountCaptured;
			if (f == 180) { first = STATE.MissionScore; Place(pads[1], 1.6f); Game1.pt1c.transform.position += Vector3.right * 1.5f; }
		});
		Assert.InRange(half, 0.1f, 0.9f);
		Assert.Equal(2, STATE.MissionBasesCaptured);
		Assert.InRange(first - ScoreAdvanceTable.AccuracyDistanceToScore(0), 1, 999);
		int lostToDistance = ScoreAdvanceTable.AccuracyDistanceToScore(0) - ScoreAdvanceTable.AccuracyDistanceToScore(1.5f);
		Assert.InRange(2 * first - STATE.MissionScore, lostToDistance - 10, lostToDistance + 10);
	}

	[Fact]
	public void BestTimesSortFastestFirstAndSurviveACommaDecimalLocale()
	{
		var culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Boot.Run("mainmenu", 1, onFrame: f => {
				var t = new HighScoreLocal("M", null);
				t.ReportBestTimeAndScore(30.5f, 100);
				t.ReportBestTimeAndScore(12.25f, 50);
				t.ReportBestTimeAndScore(0f, 900);
				t.ReportBestTimeAndScore(HighScoreLocal.TimeSignalPartial, 0);
				DSM.HighScoreSortByTime.bValue = true;
				t = new HighScoreLocal("M", null);
				Assert.Equal(new[] { 12.25f, 30.5f }, new[] { t.GetTime(0), t.GetTime(1) });
				DSM.HighScoreSortByTime.bValue = false;
				t.SortAccordingToDatasack();
				Assert.Equal(new[] { 100, 50 }, new[] { t.GetScore(0), t.GetScore(1) });
				Assert.Equal(2, t.GetEntryCount());
			});
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}
}
