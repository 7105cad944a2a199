using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityPlayer;
using Xunit;

public class LevelTests
{
	// Starts the level as a tap on its tile in that mode's chooser does (preview levels on), then plays it.
	static HostResult Play(string level, int frames, Action<int> onFrame = null, string keys = null, int choice = 5, int[] gui = null)
	{
		string prefs = Boot.NewPrefs("{\"ints\":{\"ActivatedChoice\":" + choice + "},\"floats\":{},\"strings\":{\"SettingEnablePreviewLevels\":\"1\"}}");
		return Boot.Run("levels_start", frames, keys, prefs, f => {
			if (f == 1)
			{
				var lc = LevelChooser1.Create();
				var list = (List<Game1Playable>)typeof(LevelChooser1).GetField("ActiveSetOfPlayables", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lc);
				Game1Playable.EnqueueAndStartThesePlayables(list, list.FindIndex(p => p.DisplayedName == level));
				STATE.GotoScene("jetpack_playing");
			}
			onFrame?.Invoke(f);
		}, gui);
	}

	static void Hold(Vector3 at, float down = 0)
	{
		Game1.pt1c.transform.position = at;
		Game1.pt1c.GetComponent<Rigidbody>().velocity = Vector3.down * down;
	}

	[Theory]
	[InlineData("Castle One: Blocks", 5)]
	[InlineData("Castle Two: Towers", 5)]
	[InlineData("Craters1", 5)]
	[InlineData("One Big Crater", 5)]
	[InlineData("T-Scape 1", 5)]
	[InlineData("Tree Towers", 5)]
	[InlineData("Moving Platforms", 5)]
	[InlineData("Cube Stack Test", 5)]
	[InlineData("Crater Paint 1", 5)]
	[InlineData("Butte Land", 1)]
	[InlineData("Lunar Practice", 0)]
	public void LevelBuildsWithSitesOnTheGroundAndABaseIsCaptured(string level, int choice)
	{
		PlayerInteractable[] sites = null;
		PlayerInteractableCapturable target = null;
		var r = Play(level, 200, f => {
			if (f == 90)
			{
				sites = UnityEngine.Object.FindObjectsOfType<PlayerInteractable>();
				Assert.All(sites, s => Assert.True(Physics.Raycast(s.transform.position + Vector3.up * 0.1f, Vector3.down, 0.2f), s.name + " floats"));
				Assert.True(Physics.Raycast(Game1.pt1c.transform.position, Vector3.down, 12f), "player over nothing");
				target = UnityEngine.Object.FindObjectOfType<PlayerInteractableCapturable>();
			}
			if (f > 90 && target) Hold(target.transform.position + Vector3.up * 0.99f);
		}, choice: choice);
		Assert.Equal(0, r.Exceptions);
		Assert.NotEmpty(sites);
		Assert.Equal(sites.Count(s => s is PlayerInteractableCapturable), STATE.MissionBasesTotal);
		Assert.Equal(target ? 1 : 0, STATE.MissionBasesCaptured);
	}

	[Fact]
	public void AirRaceTimesTheCourseFromTheFirstToTheLastWaypoint()
	{
		var r = Play("Craters1 (with air race)", 170, f => {
			var sensor = GameObject.Find("goSensor");
			if (f >= 60 && f % 15 == 0 && sensor) Hold(sensor.transform.position);
		}, gui: new[] { 55, 70, 165 });
		Assert.Contains("Waypoint 1 / 7\\nTime: 0:00.00", r.Gui[55]);
		Assert.Contains("Waypoint 2 / 7", r.Gui[70]);
		Assert.Matches("Course Complete!\\\\nTime: 0:01\\.[78]", r.Gui[165]);
		Assert.Equal(0, r.Exceptions);
	}

	[Fact]
	public void OceanFollowsThePlayerAndIsDeadly()
	{
		Vector3 expected = Vector3.zero, ocean = Vector3.one;
		var r = Play("Trimesh Ocean", 200, f => {
			var p = Game1.pt1c ? Game1.pt1c.transform : null;
			if (f == 60) Hold(new Vector3(100, 20, 100));
			if (f == 61) { expected = p.position + p.forward * 90f; expected.y = 0; ocean = Game1.theLevel.transform.position; }
			if (f == 70) Hold(new Vector3(100, 2, 100), 3);
		});
		Assert.True(Vector3.Distance(expected, ocean) < 1f, expected + " " + ocean);
		Assert.Equal("results", r.ActiveScene);
		Assert.Equal(MissionStatusType.Perished, ResultsCollection.status);
	}

	[Fact]
	public void OceanRowsShiftByHalfAnEdgeAndItsColliderSpansTheMesh()
	{
		Boot.Run("levels_start", 1, onFrame: f => {
			var o = MakeTerrainLowPolyOcean.Create(4, 7f);
			o.MyUpdate();
			var v = o.transform.Find("ActiveGeometry").GetComponent<MeshFilter>().mesh.vertices;
			Assert.Equal(3.5f, v[4].x - v[0].x, 3);
			Assert.Equal(28f, o.transform.Find("ColliderPlane").GetComponent<Collider>().bounds.size.x, 2);
		});
	}

	[Fact]
	public void HopscotchPadAwardsPointsAndFuelForASoftLanding()
	{
		var r = Play("Hopscotch 1", 140, f => { if (f == 60) Hold(new Vector3(0, 2.5f, 0), 3); }, gui: new[] { 40, 135 });
		Assert.Contains("HOPSCOTCH!", r.Gui[40]);
		Assert.Contains("\"LANDED!\"", r.Gui[135]);
		Assert.Matches("Fuel Awarded: [5-9]\\.[0-9]kg", r.Gui[135]);
		Assert.Equal("Short20s", Game1.FuelConfig.name);
		Assert.InRange(STATE.MissionScore, 30, 60);
	}

	[Fact]
	public void ExternalLoadHooksACarryableAndDropsItOnTab()
	{
		bool hooked = false;
		Rigidbody load = null;
		var r = Play("External Load", 120, f => {
			if (f < 60) return;
			load = GameObject.Find("carryable1").GetComponent<Rigidbody>();
			if (f == 60) Hold(load.position + Vector3.up * 5f);
			if (f == 90) hooked = !load.useGravity;
		}, "100 key Tab", gui: new[] { 90, 110 });
		Assert.True(hooked);
		Assert.Contains("\"DROP\"", r.Gui[90]);
		Assert.DoesNotContain("\"DROP\"", r.Gui[110]);
		Assert.True(load.useGravity);
	}

	[Fact]
	public void CraterPaintKeysSetTheCrateringRateAndDropBalls()
	{
		int balls = 0;
		var r = Play("Crater Paint 1", 60, f => {
			if (f == 1) DSM.Craterpaint1IsInteractive.bValue = true;
			if (f == 60) balls = UnityEngine.Object.FindObjectsOfType<Rigidbody>().Count(b => b.name == "Sphere");
		}, "30 key Alpha3; 40 key Alpha0; 50 key Space");
		Assert.InRange(r.Log.Count(l => l.StartsWith("Size:")), 55, 60);
		Assert.Equal(1, balls);
	}

	[Fact]
	public void CraterReentryThrowsThePlayerInFromHighAndFast()
	{
		Vector3 v = Vector3.zero;
		Play("Crater Reentry", 90, f => { if (f == 90) v = Game1.pt1c.GetComponent<Rigidbody>().velocity; });
		Assert.InRange(Game1.pt1c.transform.position.y, 350f, 410f);
		Assert.True(v.z > 100f, v.ToString());
	}

	[Fact]
	public void MissionGateCollectsWithinItsRadiusOnly()
	{
		var gates = new GameObject[2];
		Play("Castle One: Blocks", 70, f => {
			for (int i = 0; f == 60 && i < 2; i++)
			{
				gates[i] = new GameObject();
				gates[i].AddComponent<MissionGate>().MustBeDestroyedFirst = new GameObject[0];
				gates[i].transform.position = Game1.pt1c.GetAttentionPoint() + Vector3.right * (4 + 2 * i);
			}
		});
		Assert.False(gates[0]);
		Assert.True(gates[1]);
	}
}
