using System.Linq;
using UnityEngine;
using Xunit;

public class PhysicsTests
{
	[Fact]
	public void LiftAndCastToGroundLandsOnTheCubeTerrainsTop()
	{
		int checkedPoints = 0;
		Boot.Run("levels_start", 3, onFrame: f => {
			if (f == 1) MakeTerrainCubesOriginal.Create(new MakeTerrainCubesOriginal.Configure());
			if (f != 2) return;
			var boxes = Object.FindObjectsOfType<Collider>().Where(c => !c.isTrigger).ToList();
			for (float x = -40; x <= 40; x += 13)
			{
				var p = new Vector3(x, 0, x * 0.5f);
				GenericSiteSpawner.LiftAndCastToGround(ref p);
				var under = boxes.Where(b => b.bounds.min.x < x && x < b.bounds.max.x && b.bounds.min.z < p.z && p.z < b.bounds.max.z).ToList();
				if (under.Count == 0) continue;
				Assert.Equal(under.Max(b => b.bounds.max.y), p.y, 3);
				checkedPoints++;
			}
		});
		Assert.True(checkedPoints > 3);
	}
}

public class PhysicsLandingTests
{
	[Fact]
	public void CraftDroppedOnAPadLandsAndComesToRestOnIt()
	{
		PlayerInteractableCapturable pad = null;
		float restY = 0, speed = 1;
		bool landed = false;
		MissionTests.Play("Compact Cube Area", 0, 200, onFrame: f => {
			if (f == 60)
			{
				pad = Object.FindObjectOfType<PlayerInteractableCapturable>();
				MissionTests.Place(pad, 4f);
			}
			if (f == 199)
			{
				landed = Game1.pt1c.landed;
				restY = Game1.pt1c.transform.position.y - pad.GetComponent<Collider>().bounds.max.y;
				speed = Game1.pt1c.GetComponent<Rigidbody>().velocity.magnitude;
			}
		});
		Assert.True(landed);
		Assert.InRange(restY, 0f, 1.5f);
		Assert.InRange(speed, 0f, 0.05f);
	}
}
