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
			if (level == "lunar1") g.SpaceFlightContentArgument = level;
			g.StartThisPlayableOnly();
		}, gui: gui);
	}

	[Fact]
	public void Scratch()
	{
		var r = Fly(Environment.GetEnvironmentVariable("SF_LEVEL") ?? "SF Heightmap 3", int.Parse(Environment.GetEnvironmentVariable("SF_FRAMES") ?? "300"), Environment.GetEnvironmentVariable("SF_KEYS"), onFrame: f => {
			if (f % 50 != 0) return;
			var pl = GameObject.Find("SpaceFlightPlayer");
			Console.Error.WriteLine(f + " player " + (pl ? pl.transform.position + " v" + pl.GetComponent<Rigidbody>()?.velocity : "none") + " mm " + UnityEngine.Object.FindObjectsOfType<MarkerMustBeCaptured>().Length);
			foreach (var s in UnityEngine.Object.FindObjectsOfType<SpaceFlightLandingSensor>()) Console.Error.WriteLine("  " + s.name + " " + s.transform.position);
		}, gui: new[] { 200 });
		File.WriteAllLines("/tmp/sf.log", r.Log.Concat(r.SceneLoads).Concat(r.Gui.Values));
	}
}
