using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MenuTests
{
	ITestOutputHelper o;
	public MenuTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Probe()
	{
		var r = Boot.Run("jetpack_newgame", 60, "10 key Alpha2; 30 click 316 226", onFrame: f => {
			if (f == 50) o.WriteLine(Game1.NextGame1Playable?.LocalLeaderboardID + "|" + Game1.NextGame1Playable?.DisplayedName);
		});
		o.WriteLine(string.Join("\n", r.Log));
	}
}
