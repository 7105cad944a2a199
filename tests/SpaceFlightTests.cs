using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// SPACE tile, then a level of the list (click at x,y), Return after the intro camera; the mission flies from frame ~170.
public class SpaceFlightTests
{
	const string CubeField = "495 199", Heightmap3 = "923 199";
	string screen = "";

	UnityPlayer.HostResult Fly(string level, int frames, string keys = "", string prefs = "", Action<int> onFrame = null)
	{
		string p = Boot.NewPrefs("{\"strings\":{\"SpaceFlightTutorial1/Completed\":\"COMPLETED\"" + prefs + "}}");
		return Boot.Run("jetpack_newgame", frames, "10 click 290 524; 30 click " + level + "; 90 key Return; " + keys, p, f => {
			screen += GUITranscript.Format(GUITranscript.Frame);
			onFrame?.Invoke(f);
		});
	}

	static Rigidbody Ship => GameObject.Find("SpaceFlightPlayer").GetComponent<Rigidbody>();
	static SpaceFlightLandingSensor[] Sensors => UnityEngine.Object.FindObjectsOfType<SpaceFlightLandingSensor>();
	static void Place(Vector3 p) { Ship.position = p; Ship.velocity = Vector3.zero; Ship.rotation = Quaternion.identity; }

	[Theory]
	[InlineData(CubeField, 10, "")]
	[InlineData("495 487", 10, "")]
	[InlineData(Heightmap3, 2, "")]
	[InlineData("1065 199", 9, "")]
	[InlineData("1053 343", 9, ",\"SettingEnablePreviewLevels\":\"1\"")]
	[InlineData("625 343", 3, ",\"SettingEnablePreviewLevels\":\"1\"")]
	public void LevelBuildsShipAtSpawnAndBasesToLandOn(string level, int bases, string prefs)
	{
		int sensors = 0, tori = 0;
		Vector3 v = Vector3.one;
		bool atSpawn = false;
		var r = Fly(level, 180, prefs: prefs, onFrame: f => {
			if (f != 180) return;
			atSpawn = SpaceFlightPlayerSpawnFinder.FindPlayerSpawns(true).Any(t => new Vector2(t.position.x - Ship.position.x, t.position.z - Ship.position.z).magnitude < 0.1f);
			sensors = Sensors.Length;
			tori = Sensors.Count(s => s.GetComponentInChildren<LandingTorusStateIndicator>());
			v = Ship.velocity;
		});
		Assert.Equal(0, r.ExitCode);
		Assert.Equal(bases, sensors);
		Assert.Equal(bases, tori);
		Assert.True(v.magnitude < 0.1f && atSpawn);
		Assert.Contains("\"LAND ON " + bases + " BASES\"", screen);
		Assert.Contains("\"radar_pip_", screen);
	}

	[Fact]
	public void Lunar1CratersGetTheirSpecification()
	{
		var r = Boot.Run("jetpack_newgame", 100, onFrame: f => {
			if (f != 5) return;
			var g = SpaceFlightPlayables.SpaceFlightPlayable("lunar1", "SpaceFlightContentHeightmap", 3);
			g.SpaceFlightContentArgument = SpaceFlightContentHeightmap.s_SFHMContentArg_Lunar1;
			g.StartThisPlayableOnly();
		});
		Assert.Equal(0, r.ExitCode);
		Assert.Equal(5, r.Log.Count(l => l.StartsWith("craterMesh:")));
		Assert.Contains(r.Log, l => l.StartsWith("Choosing spawn named PlayerSpawn"));
	}

	[Fact]
	public void KeysFlyTheShipAndInstrumentsReport()
	{
		float vyClimb = 0, vyHold = 0, forwardY = 0, yaw = 0;
		string alt = "", readout = "", vy = "";
		Fly(Heightmap3, 400, "180 down UpArrow; 230 up UpArrow; 230 down Space; 280 up Space; 300 down W; 350 up W; 350 down LeftArrow; 400 up LeftArrow", onFrame: f => {
			if (f == 230) vyClimb = Ship.velocity.y;
			if (f == 280) { vyHold = Ship.velocity.y; alt = DSM.SpaceFlightRadarAltimeterString.Value; vy = DSM.SpaceFlightVelocityY.Value; readout = string.Join(",", UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().Select(t => t.text)); }
			if (f == 350) forwardY = Ship.transform.forward.y;
			if (f == 400) yaw = Ship.angularVelocity.y;
		});
		Assert.True(vyClimb > 1f);
		Assert.InRange(vyHold, vyClimb - 0.2f, vyClimb);
		Assert.True(int.Parse(alt) > 3);
		Assert.Contains("VY:," + vy, readout);
		Assert.True(forwardY < -0.05f);
		Assert.True(yaw < -0.1f);
		Assert.Equal(-1.6f, Physics.gravity.y, 3);
	}

	[Fact]
	public void PlayTimeIsCountedOnceWhenTheAccumulatorPausesAndResumes()
	{
		float clock = 0;
		Fly(Heightmap3, 240, onFrame: f => {
			if (f == 200 || f == 240) CommonStatisticsAccumulator.SetActive(false);
			if (f == 201) CommonStatisticsAccumulator.SetActive(true);
			if (f == 240) clock = Time.time;
		});
		Assert.InRange(Statistics.TotalPlayTime, 1f, clock);
	}

	[Fact]
	public void SoftLandingsCaptureEveryBaseAndTheScoreIsReported()
	{
		string data = Path.Combine(Path.GetTempPath(), "web-" + Guid.NewGuid().ToString("N"));
		using (Boot.StartWeb(data, out string url))
		{
			Environment.SetEnvironmentVariable("UNITY_URL_MAP", "https://scores.example/=" + url);
			SpaceFlightLandingSensor[] pads = null;
			var r = Fly(Heightmap3, 520, onFrame: f => {
				if (f == 180) pads = Sensors;
				if (f == 200 || f == 320) Place(pads[f / 300].transform.position + Vector3.up * 3);
			});
			Environment.SetEnvironmentVariable("UNITY_URL_MAP", null);
			Assert.Contains("\"CAPTURED 1 OF 2!\"", screen);
			Assert.Contains("\"GOOD JOB!\"", screen);
			Assert.Equal("results", r.ActiveScene);
			Assert.Contains("\"Mission Outcome: Completed\"", screen);
			Assert.Contains("Score:2 | ", File.ReadAllText(Path.Combine(data, "scores.log")));
		}
	}

	[Fact]
	public void FuelBurnsRefillsAtABaseWarnsAndRunningDryEndsTheMission()
	{
		float burnt = 0, refilled = 0;
		var r = Fly(Heightmap3, 1000, "180 down Space; 300 up Space; 400 down Space", ",\"SpaceFlightFuelConfigSetting\":\"1\",\"SpaceFlightControlMarginSetting\":\"2\"", f => {
			if (f == 300) { burnt = SpaceFlightTest1.FuelConsumer.GetFuelLevelAndState(out _); Place(Sensors[0].transform.position + Vector3.up * 2); }
			if (f == 399) refilled = SpaceFlightTest1.FuelConsumer.GetFuelLevelAndState(out _);
		});
		Assert.InRange(burnt, 0.4f, 0.8f);
		Assert.Equal(1f, refilled);
		Assert.Contains("\"FILLING UP!\"", screen);
		foreach (var s in new[] { "WarningLowFuel", "CriticalLowFuel", "FuelExhausted" }) Assert.Contains("\"" + s + "\"", screen);
		Assert.Contains("\"FUEL EXHAUSTED!\"", screen);
		Assert.Contains("\"Mission Outcome: FuelExhausted\"", screen);
	}

	static string Lit(SpaceFlightHUD2 h) => (h.WarningHighBankAngle.enabled ? "bank " : "") + (h.WarningUnusualAttitude.enabled ? "attitude " : "") + (h.WarningHighAltitude.enabled ? "altitude " : "")
		+ (h.WarningUnevenGround.enabled ? "uneven " : "") + (h.WarningDescentRateRed.enabled || h.WarningDescentRateYellow.enabled ? "descent " : "");

	[Fact]
	public void HardImpactKillsAfterTheWarningsLight()
	{
		string lit = "";
		Fly(Heightmap3, 520, prefs: ",\"SpaceFlightDamageConfigSetting\":\"2\",\"Settings/SpaceFlightGravitySetting\":\"2\"", onFrame: f => {
			if (f == 180) Place(Ship.position + Vector3.up * 100);
			if (f > 180 && f <= 200) Ship.rotation = Quaternion.Euler(0, 0, f <= 190 ? 80 : 180);
			if (f == 201) { Ship.rotation = Quaternion.identity; Ship.angularVelocity = Vector3.zero; }
			if (f > 180 && UnityEngine.Object.FindObjectOfType<SpaceFlightHUD2>() is { } h) lit += Lit(h) + (h.WarningHighBankAngle.transform.parent == h.transform ? "" : "off-HUD ");
		});
		foreach (var w in new[] { "bank", "attitude", "altitude", "descent" }) Assert.Contains(w, lit);
		Assert.DoesNotContain("off-HUD", lit);
		Assert.Contains("Image \"WarningHighBankAngle\"", screen);
		Assert.Equal("Death", DSM.SpaceFlightZeroLandingGameResult.Value);
		Assert.Contains("\"Mission Outcome: Perished\"", screen);
	}

	[Fact]
	public void UnevenGroundWarnsAndADeadlySurfaceKills()
	{
		string lit = "";
		Collider cube = null;
		Fly(CubeField, 400, onFrame: f => {
			if (f == 180)
				foreach (var s in Sensors) foreach (var d in new[] { Vector3.right, Vector3.left, Vector3.forward, Vector3.back })
					if (!Physics.Raycast(s.transform.position + d * 6.5f + Vector3.up * 50, Vector3.down, 55)) Place(s.transform.position + d * 5.5f + Vector3.up * 2.5f);
			if (f == 181) { Physics.Raycast(Ship.position, Vector3.down, out RaycastHit hit, 5, MyLayers.MaskNotPlayer); cube = hit.collider; }
			if (f > 180 && UnityEngine.Object.FindObjectOfType<SpaceFlightHUD2>() is { } h) lit += Lit(h);
			if (f == 250) { cube.gameObject.AddComponent<DamageProperties>().Deadly = true; Place(Ship.position + Vector3.up); }
		});
		Assert.Contains("uneven", lit);
		Assert.Equal("Death", DSM.SpaceFlightZeroLandingGameResult.Value);
		Assert.Contains("\"Mission Outcome: Perished\"", screen);
	}

	[Fact]
	public void ChooserAndPauseTogglesChangeWhatTheMissionUses()
	{
		float power = 0, drift = 0;
		Vector3 com = Vector3.zero;
		string lit = "";
		var r = Fly(Heightmap3, 500, "12 click 696 680; 14 click 1144 680; 16 click 384 680; 18 click 1203 608; 20 click 637 608; 22 click 832 680; 180 down Space; 190 up Space;"
			+ "200 key Escape; 210 click 1184 223; 215 click 1184 381; 220 click 1184 302; 230 click 166 122", onFrame: f => {
			if (f == 185) power = DSM.SpaceFlightPowerLevel.fValue;
			if (f == 240) { com = Ship.centerOfMass; Place(Ship.position + Vector3.up * 30); }
			if (f > 240 && UnityEngine.Object.FindObjectOfType<SpaceFlightHUD2>() is { } h) lit += Lit(h);
			if (f == 300) drift = new Vector2(Ship.velocity.x, Ship.velocity.z).magnitude;
		});
		Assert.Contains("-[NORMAL:2x]-[MARS:3.7g]", DSM.SpaceFlightModeID.Value);
		Assert.Equal(-3.7f, Physics.gravity.y, 3);
		Assert.Contains("SpaceFlightFuelHUD", r.SceneLoads);
		Assert.Equal(1f, power);
		Assert.Equal(new Vector3(0, -0.5f, 0), com);
		Assert.True(drift > 0.05f);
		Assert.True(DSM.Settings.SpaceFlightEnableSurveillanceCameras.bValue);
		Assert.DoesNotContain("descent", lit);
		Assert.Equal("Death", DSM.SpaceFlightZeroLandingGameResult.Value);
	}
}
