using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs against the web services stand-in, started on a free loopback port with UNITY_URL_MAP pointing at it.
public class WebTests : IDisposable
{
	readonly IDisposable server;
	readonly string data = Path.Combine(Path.GetTempPath(), "web-" + Guid.NewGuid().ToString("N"));

	public WebTests()
	{
		server = Boot.StartWeb(data, out string url);
		Environment.SetEnvironmentVariable("UNITY_URL_MAP",
			string.Join(",", new[] { "https://scores.example/", "https://events.example/", "https://www.motd-host.example/" }.Select(h => h + "=" + url)));
	}

	public void Dispose()
	{
		server.Dispose();
		Environment.SetEnvironmentVariable("UNITY_URL_MAP", null);
	}

	string Store(string file) => File.Exists(Path.Combine(data, file)) ? File.ReadAllText(Path.Combine(data, file)) : "";

	static string Screen() => GUITranscript.Format(GUITranscript.Frame);

	[Fact]
	public void LaunchSendsAppLaunchedEvent()
	{
		Boot.Run("zeroscene", 3);
		Assert.Contains("\"gameid\":\"jetpack\"", Store("events.log"));
		Assert.Contains("AppLaunched/Launch:1/", Store("events.log"));
	}

	[Fact]
	public void FinishedMissionScoreShowsAsGlobalHighScoreOnNextIntro()
	{
		string screen = "";
		int score = 0;
		Boot.Run("jetpack_newgame", 800, "20 click 290 298; 60 click 744 226; 120 key Return; 740 key R", onFrame: f =>
		{
			var pad = UnityEngine.Object.FindObjectsOfType<PlayerInteractableCapturable>().FirstOrDefault(b => b.AmountCaptured == 0);
			if (f % 120 == 0 && pad && Game1.pt1c && Game1.pt1c.enabled)
				MissionTests.Place(pad, 1.6f);
			if (f == 650) score = STATE.MissionScore;
			if (f > 740 && !screen.Contains("Global High Score")) screen = Screen();
		});
		Assert.Contains("Score:" + score + " | Time:", Store("scores.log"));
		Assert.Contains("Bases:3/3/Wind:CALM/Turb:None | Comment:Status:Completed", Store("scores.log"));
		Assert.Contains("\"Global High Score: " + score + "\"", screen);
		Assert.DoesNotContain("RetroactivelyReported", Store("scores.log"));
	}

	[Fact]
	public void BetterLocalBestIsBackReportedOnce()
	{
		string screen = "";
		Boot.Run("blank", 600, onFrame: f =>
		{
			if (f == 1)
			{
				Game1.SetNextPlayable(Game1Playable.GetPlayablesEasy()[0]);
				GlobalHighScoreTable.ReportScore(new GlobalHighScoreEntry(Game1.MissionDisplayedName, 100, 50f));
				Game1.HighScoreTable.ReportBestTimeAndScore(30f, 5000);
			}
			if (f == 2) STATE.GotoScene("jetpack_gameintro");
			if (f > 2 && !screen.Contains("Global High Score: 5000")) screen = Screen();
		});
		Assert.Contains("\"Global High Score: 5000\"", screen);
		Assert.Single(Store("scores.log").Split('\n'), l => l.Contains("Score:5000 | Time:30 | Comment:RetroactivelyReported"));
	}

	[Fact]
	public void TickerShowsServedMessagesElseOfflineLines()
	{
		File.WriteAllText(Path.Combine(data, "motd.txt"), "; note\nServed news|two lines\n");
		File.WriteAllText(Path.Combine(data, "jetpack.txt"), "");
		string screen = "";
		Action<int> look = f => screen = Screen();
		Boot.Run("jetpack_newgame", 200, onFrame: look);
		Assert.Contains("\"Served news\\ntwo lines\"", screen);
		server.Dispose();
		Boot.Run("jetpack_newgame", 200, onFrame: look);
		Assert.Contains("\"Welcome to JETPACK OBVOVIO!\"", screen);
	}

	[Fact]
	public void WireFormatRoundTripKeepsValuesWithColons()
	{
		var e = new GlobalHighScoreEntry("Level", 77, 12.5f, 3, "Bases:2/5/Wind:1") { Comment = "Status:Completed" };
		string wire = e.GetWireRepresentation();
		Assert.Equal("Score:77 | Time:12.5 | Wave:3 | Extra:Bases:2/5/Wind:1 | Comment:Status:Completed", wire);
		var back = new GlobalHighScoreEntry("Level", wire);
		Assert.Equal((77, 12.5f, 3, "Bases:2/5/Wind:1", "Status:Completed"), (back.Score, back.Time, back.Wave, back.Extra, back.Comment));
	}
}
