using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SideGamesTests
{
	[Fact]
	public void FourCornersLevelFliesOnItsThrustersAndLeaves()
	{
		float lifted = 0, tilt = 0, afterTab = 1;
		bool help = false;
		var r = Boot.Run("fourcorners_newgame", 320, "20 click 600 180; 120 down Space; 170 down Q; 180 up Q; 185 key Tab; 200 up Space; 310 key Escape", onFrame: f => {
			var rb = Object.FindObjectOfType<Rigidbody>();
			if (f == 100) help = GameObject.Find("HelpCanvasKeyboard(Clone)") && GameObject.Find("Pillars(Clone)");
			if (f == 170) lifted = rb.position.y;
			if (f == 180) tilt = Vector3.Angle(rb.transform.up, Vector3.up);
			if (f == 185) afterTab = Vector3.Angle(rb.transform.up, Vector3.up);
			if (f == 300) help &= !GameObject.Find("HelpCanvasKeyboard(Clone)");
		}, gui: new[] { 100 });
		Assert.Equal(new[] { "fourcorners_newgame", "fourcorners_playing", "futurepreviewmenu" }, r.SceneLoads.ToArray());
		Assert.True(help);
		Assert.Contains("Text \"Q A Z: left thrusters", r.Gui[100]);
		Assert.True(lifted > 2, "lifted " + lifted);
		Assert.True(tilt > 2 && afterTab < 0.01f, tilt + " " + afterTab);
	}

	[Fact]
	public void FourCornersBriefCenterTapsDoNotReload()
	{
		var r = Boot.Run("fourcorners_playing", 200, "20 touch 0 640 360; 60 release 0; 70 touch 0 640 360; 110 release 0; 120 touch 0 640 360; 150 release 0");
		Assert.Equal(new[] { "fourcorners_playing" }, r.SceneLoads.ToArray());
	}

	[Fact]
	public void TerrainCopyingLandsTheShapeInTheTarget()
	{
		float[,] copied = null;
		Boot.Run("ztestonly_terrain_copying", 2, onFrame: f => copied = Object.FindObjectOfType<ztestonly_terrain_copying>().TerrainTarget.GetHeights(0, 0, 2, 2));
		Assert.Equal(new[,] { { 0.2f, 0.4f }, { 0.4f, 0.2f } }, copied);
	}

	[Fact]
	public void JumpjetStartsOneWaveAndEscapeLeaves()
	{
		var r = Boot.Run("playing_jumpjet", 60, "30 key Escape; 50 click 400 380");
		Assert.Single(r.Log, l => l == "Game2: wave started");
		Assert.Equal("futurepreviewmenu", r.ActiveScene);
	}

	[Fact]
	public void SpaceFlightNewGameChoosesLevelAndPlaysIt()
	{
		var r = Boot.Run("SpaceFlightNewGame", 50, "10 key DownArrow; 20 click 900 300; 30 key UpArrow; 40 click 900 390", gui: new[] { 15, 35 });
		Assert.Contains("\"Level Choice 5/5:\\nlevel_tron_landscape_1\"", r.Gui[15]);
		Assert.Contains("\"Level Choice 2/5:\\nSpaceFlightContentOriginalCubes\"", r.Gui[35]);
		Assert.Contains("GOALS:", r.Gui[35]);
		Assert.Equal(new[] { "SpaceFlightNewGame", "SpaceFlightTest1", "SpaceFlightContentOriginalCubes" }, r.SceneLoads.GetRange(0, 3).ToArray());
		// the same list saved with Windows line endings
		string list = Path.Combine(System.AppContext.BaseDirectory, "Resources", "SpaceFlightNewGame", "PossibleLevels.txt"), text = File.ReadAllText(list);
		try
		{
			File.WriteAllText(list, text.Replace("\n", "\r\n"));
			r = Boot.Run("SpaceFlightNewGame", 20, "10 key DownArrow", gui: new[] { 15 });
		}
		finally { File.WriteAllText(list, text); }
		Assert.Contains("\"Level Choice 5/5:\\nlevel_tron_landscape_1\"", r.Gui[15]);
	}
}
