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
		var r = Boot.Run("fourcorners_newgame", 320, "20 click 600 180; 120 down Space; 170 down Q; 180 up Q; 181 key Tab; 200 up Space; 310 key Escape", onFrame: f => {
			var rb = Object.FindObjectOfType<Rigidbody>();
			if (f == 100) help = GameObject.Find("HelpCanvasKeyboard(Clone)") && GameObject.Find("Pillars(Clone)");
			if (f == 170) lifted = rb.position.y;
			if (f == 181) tilt = Vector3.Angle(rb.transform.up, Vector3.up);
			if (f == 182) afterTab = Vector3.Angle(rb.transform.up, Vector3.up);
			if (f == 300) help &= !GameObject.Find("HelpCanvasKeyboard(Clone)");
		});
		Assert.Equal(new[] { "fourcorners_newgame", "fourcorners_playing", "futurepreviewmenu" }, r.SceneLoads.ToArray());
		Assert.True(help);
		Assert.True(lifted > 2, "lifted " + lifted);
		Assert.True(tilt > 2 && afterTab < 0.01f, tilt + " " + afterTab);
	}
}
