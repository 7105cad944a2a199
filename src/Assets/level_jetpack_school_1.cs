/*
 * Builds a practice field. Awake loads the Driver club settings and lays a plane scaled ten times.
 * It places eight site markers 25 units out at 45-degree steps, each with a light hittable ball 15
 * units out. Start adds NPC jetpacks and landing sites, then waits for Game1.pt1c and gives it a
 * BallHitMagnifier using that club.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class level_jetpack_school_1 : MonoBehaviour {
	public GolfClubConfiguration ClubConfiguration;

	void Awake()
	{
		ClubConfiguration = Resources.Load<GolfClubConfiguration>("GolfClubs/Driver");
		GameObject ground = GameObject.CreatePrimitive(PrimitiveType.Plane);
		ground.transform.localScale = Vector3.one * 10f;
		ground.AddComponent<NPCDestination>();
		for (int i = 0; i < 8; i++) {
			Vector3 direction = Quaternion.Euler(0, i * 45, 0) * Vector3.forward;
			SiteMarker.Create(direction * 25f);
			// a ball beside each pad that the player may start on, for the club to hit
			GameObject ball = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			ball.transform.position = direction * 15f + Vector3.up * 4f;
			ball.transform.localScale = Vector3.one * 8f;
			ball.AddComponent<BallHittableTag>();
			ball.AddComponent<Rigidbody>().mass = 0.01f;
		}
	}

	IEnumerator Start()
	{
		for (int i = -5; i <= 5; i++) {
			// Eleven NPCs stand at x from -15 to 15 in steps of 3; integer Random.Range gives z 2
			// to 5 and headings 135 to 224.
			NPCJetpack.Create(new Vector3(i * 3, 5f, Random.Range(2, 6)), Random.Range(135, 225));
		}

		SETTINGS.SetTypicallyUsefulBaseCount(3);

		GenericSiteSpawner.CreateLandingsAndFuel();
		GenericSiteSpawner.OptionalSiteLifter = null;

		while (Game1.pt1c == null)
		{
			yield return null;
		}

		var bhm = Game1.pt1c.gameObject.AddComponent<BallHitMagnifier>();
		bhm.ClubConfiguration = ClubConfiguration;
	}
}
