/*
 * Generates a ring-shaped crater terrain at runtime. Awake adds a Terrain and collider to this
 * object and sets a rise-and-fall profile curve. Start builds the heightmap, places landing pads
 * on it, then adds the ceiling, kill plane and landing sites. The ring's radius and height are
 * varied by noise that wraps around the circle, and two broad noise layers cover the whole map.
 */
using UnityEngine;

public class level_one_big_crater : MonoBehaviour
{
	public float MinHeight = 0.1f;
	public float MaxHeight = 0.2f;
	public float TerrainSize = 1000.0f;
	public AnimationCurve Curve;
	public float RadialBaseSpacing = 15;

	/// <summary>
	/// Gives Perlin noise along y that joins up at y = range. Over the top 5% of range it blends
	/// toward the value at y - range, so at y = range it equals the value at y = 0 and a closed
	/// ring shows no seam.
	/// </summary>
	static float YWrappedPerlinNoise(float x, float y, float range)
	{
		float baseNoise = Mathf.PerlinNoise(x, y);
		float wrapFraction = 0.05f;
		if (y > range * (1 - wrapFraction)) {
			float wrappedNoise = Mathf.PerlinNoise(x, y - range);
			float interpolant = (y - range * (1 - wrapFraction)) / (wrapFraction * range);
			baseNoise = Mathf.Lerp(baseNoise, wrappedNoise, interpolant);
		}
		return baseNoise;
	}

	Transform center;
	TerrainData td;

	public GameObjectCollection LandingPadPossibilities;

	void CreateTerrainCrater()
	{
		float ampModX = Random.Range(0f, 100f);
		float ampModY = Random.Range(0f, 100f);
		float noiseOffsetX = Random.Range(0f, 1000f);
		float noiseOffsetY = Random.Range(0f, 1000f);
		float noiseScaleX = Random.Range(0.01f, 0.02f);
		float noiseScaleY = Random.Range(0.01f, 0.02f);
		float noiseStrength = Random.Range(0.03f, 0.07f);
		float noiseOffsetX2 = Random.Range(0f, 1000f);
		float noiseOffsetY2 = Random.Range(0f, 1000f);
		float noiseScaleX2 = Random.Range(0.001f, 0.007f);
		float noiseScaleY2 = Random.Range(0.001f, 0.007f);
		float noiseStrength2 = Random.Range(0.01f, 0.15f);

		// Make a terrain
		Terrain terrain = GameObject.FindObjectOfType<Terrain>();
		// The terrain data is copied once and reused on later calls.
		if ( ! td)
		{
			td = GameObject.Instantiate(terrain.terrainData);
		}
		TerrainCollider terrainc = GameObject.FindObjectOfType<TerrainCollider>();

		td.size = Vector3.one * TerrainSize;
		// Shifts the terrain by half its size so its centre lies on the parent's origin.
		terrain.transform.localPosition = -new Vector3(TerrainSize, 0, TerrainSize) / 2f;

		center = new GameObject("Center").transform;
		center.position = Vector3.zero;
		center.SetParent(terrain.transform.parent);

		terrain.terrainData = td;

		int resolution = td.heightmapResolution;

		// The ring spans a quarter to a half of the heightmap width from the centre; at resolution
		// 513 that is 128 to 256 samples from centre sample 256.
		int innerRadius = resolution / 4;
		int outerRadius = resolution / 2;
		float[,] map = new float[resolution, resolution];

		float TotalCircleTurns = 2.0f;
		float twopi1 = Mathf.PI * 2.0f * TotalCircleTurns;

		float numberOfBuiltInTurns = Random.Range(8f, 14f);
		float twopi2 = Mathf.PI * 2.0f * numberOfBuiltInTurns;

		for (int z = 0; z < resolution; z++)
		{
			for (int x = 0; x < resolution; x++)
			{
				float height = 0.0f;

				float xPrime = x - resolution / 2;
				float zPrime = z - resolution / 2;
				float radius = Mathf.Sqrt(xPrime * xPrime + zPrime * zPrime);
				float angle = Mathf.Atan2(xPrime, zPrime) + Mathf.PI;

				// Begin
				radius += 50f * YWrappedPerlinNoise(ampModY, angle * TotalCircleTurns, twopi1);

				//Existing layers
				if (radius >= innerRadius && radius < outerRadius)
				{
					float fraction = (radius - innerRadius) / (outerRadius - innerRadius);
					float curveValue = Curve.Evaluate(fraction); // ranges from [0, 1] if curve set to that
					float noise = YWrappedPerlinNoise(ampModX, angle * numberOfBuiltInTurns, twopi2);
					// The curve rises from 0 to 1 at mid-ring and falls back to 0. For noise in 0
					// to 1, the ring therefore peaks between MinHeight and MaxHeight of the
					// terrain height, which is 100 to 200 units at the default size of 1000.
					height = curveValue * (noise * (MaxHeight - MinHeight) + MinHeight);
				}

				// APPLY PERLIN NOISE TO ENTIRE MAP!!!
				height += noiseStrength * Mathf.PerlinNoise(xPrime * noiseScaleX + noiseOffsetX, zPrime * noiseScaleY + noiseOffsetY);
				height += noiseStrength2 * Mathf.PerlinNoise(xPrime * noiseScaleX2 + noiseOffsetX2, zPrime * noiseScaleY2 + noiseOffsetY2);

				map[x, z] = height;
			}
		}

		td.SetHeights(0, 0, map);
		terrainc.terrainData = td;

		{
			int numBases = 10;
			for (int i = 0; i < numBases; i++)
			{
				float phi = UnityEngine.Random.Range(0, 360);
				// Pad i sits (i+1) times RadialBaseSpacing from the centre, 15 to 150 units by
				// default, at a random whole-degree heading, and is then dropped onto the terrain.
				Vector3 padCenter = center.position + Quaternion.Euler(0, phi, 0) * Vector3.forward * (i + 1) * RadialBaseSpacing;

				// Let's find a better Y!
				RaycastHit hit;
				Ray ray = new Ray(padCenter + Vector3.up * 200.0f, Vector3.down);
				if (Physics.Raycast(ray, out hit, 400f))
				{
					padCenter = hit.point;
				}

				GameObject pad = Instantiate(LandingPadPossibilities.PickRandom());
				pad.transform.position = padCenter;

				var sm = SiteMarker.Create(padCenter);
				sm.transform.SetParent(transform);
			}
		}
	}

	void CreateGameComponents()
	{
		ServiceCeiling.Create(Vector3.up * 250.0f, transform, 50.0f);
		YKillPlane.Create(Vector3.up * -100.0f, transform);
		SETTINGS.SetTypicallyUsefulBaseCount(5, -1);
		GenericSiteSpawner.CreateLandingsAndFuel();
	}

	void Awake()
	{
		gameObject.AddComponent<Terrain>().terrainData = new TerrainData();
		gameObject.AddComponent<TerrainCollider>();
		Curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
		LandingPadPossibilities = Resources.Load<GameObjectCollection>("GOCs/LandingPads");
	}

	void Start()
	{
		CreateTerrainCrater();
		CreateGameComponents();
	}
}
