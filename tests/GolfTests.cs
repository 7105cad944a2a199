using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class GolfTests
{
	ITestOutputHelper o;
	public GolfTests(ITestOutputHelper o) { this.o = o; }
	const string Prefs = "{\"ints\":{\"ActivatedChoice\":5},\"strings\":{\"SettingEnablePreviewLevels\":\"1\"}}";
	static string P() { var p = Boot.NewPrefs(); System.IO.File.WriteAllText(p, Prefs); return p; }

	[Fact]
	public void Probe()
	{
		var r = Boot.Run("jetpack_newgame", 1400, System.Environment.GetEnvironmentVariable("GK"), P(), gui: new[] { 450, 1000 }, onFrame: f => {
			if (f % 20 == 0 && f > 200 && f < 1400) {
				var b = Object.FindObjectOfType<Golfball>();
				o.WriteLine(f + " pl " + (Game1.pt1c ? Game1.pt1c.transform.position + " " + Game1.pt1c.gameObject.activeInHierarchy : "-") + " ball " + (b ? b.transform.position.ToString() : "-"));
			}
		});
		o.WriteLine(string.Join("\n", r.Log)); foreach (var g in r.Gui) o.WriteLine(g.Key + "\n" + g.Value);
	}
}
