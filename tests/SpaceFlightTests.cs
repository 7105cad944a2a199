using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpaceFlightTests
{
	// starts the chosen SPACE level as the level list does (Game1Playable.StartThisPlayableOnly)
	static UnityPlayer.HostResult Fly(string level, int frames, string keys = null, Action<int> onFrame = null, int[] gui = null)
	{
		return Boot.Run("SpaceFlightContentTutorial1", frames, keys, onFrame: f => {
			if (f != 1) { onFrame?.Invoke(f); return; }
			var g = SpaceFlightPlayables.GetSpaceFlightAllPlayables().FirstOrDefault(p => p.DisplayedName == level) ?? SpaceFlightPlayables.SpaceFlightPlayable(level, "SpaceFlightContentHeightmap", 3);
			foreach (var kv in (Environment.GetEnvironmentVariable("SF_SET") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)) {
				var a = kv.Split('=');
				if (a[0] == "fuel") DSM.SpaceFlightFuelConfigSetting.iValue = int.Parse(a[1]);
				if (a[0] == "margin") DSM.SpaceFlightControlMarginSetting.iValue = int.Parse(a[1]);
				if (a[0] == "damage") DSM.SpaceFlightDamageConfigSetting.iValue = int.Parse(a[1]);
				if (a[0] == "gravity") DSM.Settings.SpaceFlightGravitySetting.iValue = int.Parse(a[1]);
				if (a[0] == "engine") DSM.SpaceFlightEngineModeSetting.iValue = int.Parse(a[1]);
			}
			if (level == "lunar1") g.SpaceFlightContentArgument = level;
			g.StartThisPlayableOnly();
		}, gui: gui);
	}

	[Fact]
	public void Scratch()
	{
		var r = Fly(Environment.GetEnvironmentVariable("SF_LEVEL") ?? "SF Heightmap 3", int.Parse(Environment.GetEnvironmentVariable("SF_FRAMES") ?? "300"), Environment.GetEnvironmentVariable("SF_KEYS"), onFrame: f => {
			var sens = UnityEngine.Object.FindObjectsOfType<SpaceFlightLandingSensor>();
			if (Environment.GetEnvironmentVariable("SF_LAND") != null && (f == 150 || f == 300)) {
				var rb = GameObject.Find("SpaceFlightPlayer").GetComponent<Rigidbody>();
				rb.position = sens[f / 150 - 1].transform.position + Vector3.up * 3; rb.velocity = Vector3.zero;
			}
			if (Environment.GetEnvironmentVariable("SF_DROP") != null && f == 150) {
				var rb = GameObject.Find("SpaceFlightPlayer").GetComponent<Rigidbody>();
				rb.position += Vector3.up * 40;
			}
			var hud = UnityEngine.Object.FindObjectOfType<SpaceFlightHUD2>();
			if (hud && (hud.WarningDescentRateRed.enabled || hud.WarningDescentRateYellow.enabled || hud.WarningHighBankAngle.enabled || hud.WarningUnusualAttitude.enabled || hud.WarningUnevenGround.enabled || hud.WarningHighAltitude.enabled)) Console.Error.WriteLine(f + " warn " + hud.WarningDescentRateRed.enabled + hud.WarningDescentRateYellow.enabled + hud.WarningHighBankAngle.enabled + hud.WarningUnusualAttitude.enabled + hud.WarningUnevenGround.enabled + hud.WarningHighAltitude.enabled);
			if (f % 50 != 0) return;
			var pl = GameObject.Find("SpaceFlightPlayer");
			Console.Error.WriteLine(f + " player " + (pl ? pl.transform.position + " v" + pl.GetComponent<Rigidbody>()?.velocity : "none") + " fuel " + SpaceFlightTest1.FuelConsumer?.GetFuelLevelAndState(out _) + " alt " + DSM.SpaceFlightRadarAltimeterString.Value + " vx " + DSM.SpaceFlightVelocityX.Value + " vy " + DSM.SpaceFlightVelocityY.Value + " mm " + UnityEngine.Object.FindObjectsOfType<MarkerMustBeCaptured>().Length);
			foreach (var s in UnityEngine.Object.FindObjectsOfType<SpaceFlightLandingSensor>()) Console.Error.WriteLine("  " + s.name + " " + s.transform.position);
		}, gui: new[] { int.Parse(Environment.GetEnvironmentVariable("SF_GUI") ?? "200") });
		File.WriteAllLines("/tmp/sf.log", r.Log.Concat(r.SceneLoads).Concat(r.Gui.Values));
	}
}
