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
	public void ProbeSchool()
	{
		var p = Boot.NewPrefs(); System.IO.File.WriteAllText(p, "{\"ints\":{\"ActivatedChoice\":0},\"strings\":{}}");
		Rigidbody ball = null;
		var r = Boot.Run("jetpack_newgame", 700, System.Environment.GetEnvironmentVariable("GK"), p, onFrame: f => {
			if (Game1.pt1c && Game1.pt1c.GetComponent<BallHitMagnifier>() && !ball) {
				var g = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				g.transform.position = Game1.pt1c.transform.position + Game1.pt1c.transform.forward * 12 + Vector3.up * 2;
				g.transform.localScale = Vector3.one * 4;
				ball = g.AddComponent<Rigidbody>(); ball.mass = 0.01f; g.AddComponent<BallHittableTag>();
				o.WriteLine(f + " made ball " + g.transform.position + " fwd " + Game1.pt1c.transform.forward);
			}
			if (f % 20 == 0 && Game1.pt1c) o.WriteLine(f + " pl " + Game1.pt1c.transform.position + " ball " + (ball ? ball.position + " " + ball.velocity : "-"));
		});
		o.WriteLine(string.Join("\n", r.Log));
	}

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
