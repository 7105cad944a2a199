/*
 * Builds a random heightmap terrain level. Each Do… entry point fills the static configuration in
 * a fixed order: base setup, height source, material, then the per-cell callback.
 * MakeFromHeightmapLevelConfiguration then builds the level and calls the site spawner and skybox
 * setup. CreateFromConfiguration samples the height source through a random turn and offset into a
 * row-staggered triangle grid, paints a splat map, hangs skirts from the rim and adds a kill plane
 * and a ceiling. Cell callbacks run after the mesh collider exists. PlayerPrefs counters cycle the
 * heightmap textures and materials from build to build.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class HeightMapLevelController : MonoBehaviour
{
	/// <summary>
	/// Each Do… entry point replaces it in ConfigSetupFirstPart and fills it through the Config…
	/// methods. CreateFromConfiguration and the square callbacks read it.
	/// </summary>
	static HMLConfiguration cfg;
	/// <summary>
	/// Only its material getter is consulted. MakeFromHeightmapLevelConfiguration clears it, so a
	/// value set beforehand affects just the next level.
	/// </summary>
	public static HMLConfiguration cfgOverride;

	const string s_HeightMapCounter = "HeightMapCounter";
	const string s_TerrainMaterialCounter = "TerrainMaterialCounter";

	/// <summary>
	/// Needs cfg with Dimensions, HeightmapProvider and GetSplatmapMaterial set. Returns the new
	/// root, which has the terrain under a child named geometry and the skirts and bounds directly
	/// beneath it; the root is also passed to every square callback.
	/// </summary>
	static HeightMapLevelController CreateFromConfiguration()
	{
		IHeightmapProvider ihmp = cfg.HeightmapProvider;

		// The base getter runs even when an override replaces its result, so cfg must always
		// supply one.
		Material mtl = cfg.GetSplatmapMaterial();
		if (cfgOverride != null && cfgOverride.GetSplatmapMaterial != null)
		{
			mtl = cfgOverride.GetSplatmapMaterial();
		}

		// Sentinels that the first vertex replaces; by the end they hold the heights used for the
		// kill plane and the ceiling.
		float highest = -1000f;
		float lowest = 1000f;

		HeightMapLevelController hmlc = new GameObject("HeightMapLevelController: " + ihmp.ToString()).AddComponent<HeightMapLevelController>();

		GameObject geometry = new GameObject("geometry");
		geometry.transform.parent = hmlc.transform;

		MeshFilter mf = geometry.AddComponent<MeshFilter>();
		MeshRenderer mr = geometry.AddComponent<MeshRenderer>();

		List<Vector3> verts = new List<Vector3>();
		List<int> tris = new List<int>();
		List<Vector2> uvs = new List<Vector2>();

		// Random start cell in the source grid, so one heightmap yields different terrain on each
		// build.
		int xoffset = Random.Range(0, ihmp.width);
		int yoffset = Random.Range(0, ihmp.height);

		// rows are offset by half a cell, so squash them to make equilateral triangles
		float rowSpacing = Mathf.Cos(Mathf.PI / 6f);

		Texture2D splatmap = null;
		if (cfg.HasSplatMap)
		{
			// One block of texels per grid cell: SplatmapScale 2 on a 64 by 64 grid gives a 128 by
			// 128 map.
			splatmap = new Texture2D(ihmp.width * cfg.SplatmapScale, ihmp.height * cfg.SplatmapScale, TextureFormat.RGBA32, false);
		}

		// Whole-degree turn of 0 to 89 about Z, applied to the flat sampling coordinates rather
		// than to the mesh.
		Quaternion rotation = Quaternion.Euler(0f, 0f, Random.Range(0, 90));

		// The lists are filled so the four run around the rim in one direction: bottom and right
		// in index order, top and left reversed by inserting at the front.
		List<Vector3> bottomEdge = new List<Vector3>();
		List<Vector3> leftEdge = new List<Vector3>();
		List<Vector3> rightEdge = new List<Vector3>();
		List<Vector3> topEdge = new List<Vector3>();

		// Deferred until the mesh collider exists, since the placement callback raycasts onto the
		// terrain.
		List<System.Action> AllCallbacks = new List<System.Action>();

		for (int j = 0; j < ihmp.height; j++)
		{
			for (int i = 0; i < ihmp.width; i++)
			{
				// Centred coordinates from -0.5 to 0.5, so the turn pivots about the grid's
				// middle.
				float fx = (float)i / ihmp.width - 0.5f;
				float fy = (float)j / ihmp.height - 0.5f;

				Vector3 rotated = rotation * new Vector3(fx, fy);

				// Back in cell units, where values may be negative before the offset is added.
				// With no turn, i = 0 on a 64-wide grid gives sx = -32, and xoffset 40 then gives
				// hx = 8.
				int sx = (int)(rotated.x * ihmp.width);
				int sy = (int)(rotated.y * ihmp.height);

				int hx = (sx + xoffset) % ihmp.height;
				int hy = (sy + yoffset) % ihmp.width;

				float h = ihmp.GetHeightAt(hx, hy);

				// The colour uses the raw height: above 0.55 red, below 0.4 blue, otherwise green.
				// It fills this cell's whole texel block.
				if (cfg.HasSplatMap)
				{
					Color c = Color.green;
					if (h > 0.55f)
					{
						c = Color.red;
					}
					else if (h < 0.4f)
					{
						c = Color.blue;
					}

					for (int sj = 0; sj < cfg.SplatmapScale; sj++)
					{
						for (int si = 0; si < cfg.SplatmapScale; si++)
						{
							splatmap.SetPixel(i * cfg.SplatmapScale + si, j * cfg.SplatmapScale + sj, c);
						}
					}
				}

				// Applied after the colour choice, so colours follow the raw height while the mesh
				// flattens the lowlands; with PowerScale 2.5, 0.5 becomes about 0.18.
				h = ihmp.ApplyFinalPowerScaling(h);

				float px = (i - ihmp.width * 0.5f) / ihmp.width;
				// z is additionally squashed by cos 30°, about 0.866.
				float pz = rowSpacing * (j - ihmp.height * 0.5f) / ihmp.height;

				Vector3 pos = new Vector3(px * cfg.Dimensions.x, cfg.Dimensions.y * h, pz * cfg.Dimensions.z);

				if (pos.y > highest)
				{
					highest = pos.y;
				}
				if (pos.y < lowest)
				{
					lowest = pos.y;
				}

				// One vertex per cell in row-major order makes index equal j * width + i. So index
				// - 1 is the left neighbour, index - width the one below, and index - width - 1
				// the one below-left.
				int index = verts.Count;

				Vector2 uv = new Vector2((float)i / ihmp.width, (float)j / ihmp.height);

				// Odd rows shift half a cell right along with their UVs, which staggers the grid
				// into near-equilateral triangles.
				if ((j & 1) == 1)
				{
					pos.x += cfg.Dimensions.x * 0.5f / ihmp.width;
					uv.x += 0.5f / ihmp.width;
				}

				if (i == 0)
				{
					leftEdge.Insert(0, pos);
				}
				if (i == ihmp.width - 1)
				{
					rightEdge.Add(pos);
				}
				if (j == 0)
				{
					bottomEdge.Add(pos);
				}
				if (j == ihmp.height - 1)
				{
					topEdge.Insert(0, pos);
				}

				verts.Add(pos);
				uvs.Add(uv);

				// Each cell with a left and a lower neighbour closes a quad of two triangles; the
				// split diagonal flips with row parity to follow the stagger.
				if (i > 0 && j > 0)
				{
					if ((j & 1) == 0)
					{
						tris.Add(index);
						tris.Add(index - ihmp.width);
						tris.Add(index - (ihmp.width + 1));

						tris.Add(index);
						tris.Add(index - (ihmp.width + 1));
						tris.Add(index - 1);
					}
					else
					{
						tris.Add(index - 1);
						tris.Add(index - ihmp.width);
						tris.Add(index - (ihmp.width + 1));

						tris.Add(index);
						tris.Add(index - ihmp.width);
						tris.Add(index - 1);
					}

					if (cfg.SquareCallback != null)
					{
						// Integer weights of 2 to 7 pick a random point inside the quad. For
						// example, weights 2, 3, 4 and 7 total 16, giving the corners shares of
						// 1/8, 3/16, 1/4 and 7/16.
						int w0 = Random.Range(2, 8);
						int w1 = Random.Range(2, 8);
						int w2 = Random.Range(2, 8);
						int w3 = Random.Range(2, 8);
						int total = w0 + w1 + w2 + w3;

						Vector3 center = (
							verts[index] * w0 +
							verts[index - 1] * w1 +
							verts[index - ihmp.width] * w2 +
							verts[index - (ihmp.width + 1)] * w3) / total;

						// center is declared inside the loop, so each closure keeps its own point.
						AllCallbacks.Add(() => {
							cfg.SquareCallback(cfg, hmlc.transform, center);
						});
					}
				}
			}
		}

		MakeSkirt(bottomEdge, hmlc.transform);
		MakeSkirt(leftEdge, hmlc.transform);
		MakeSkirt(rightEdge, hmlc.transform);
		MakeSkirt(topEdge, hmlc.transform);

		if (cfg.HasSplatMap)
		{
			// Apply uploads the SetPixel writes so the _Control texture shows them.
			splatmap.Apply();
			mtl.SetTexture("_Control", splatmap);
		}

		// Gives every triangle corner its own vertex so RecalculateNormals yields flat face
		// normals. For a 64 by 64 grid this raises the vertex count from 4096 to 63 * 63 * 6 =
		// 23814.
		if (DSM.SettingsEnableFaceting.bValue)
		{
			List<Vector3> verts2 = new List<Vector3>();
			List<int> tris2 = new List<int>();
			List<Vector2> uvs2 = new List<Vector2>();

			for (int k = 0; k < tris.Count; k++)
			{
				tris2.Add(verts2.Count);
				verts2.Add(verts[tris[k]]);
				uvs2.Add(uvs[tris[k]]);
			}

			Debug.Log("verts.Count = " + verts.Count);
			Debug.Log("Verts2.Count = " + verts2.Count);

			verts = verts2;
			uvs = uvs2;
			tris = tris2;
		}

		// Vertices are assigned before triangles, as Unity rejects triangle indices beyond the
		// current vertex count.
		mf.mesh.vertices = verts.ToArray();
		mf.mesh.triangles = tris.ToArray();
		mf.mesh.uv = uvs.ToArray();

		mf.mesh.RecalculateBounds();
		mf.mesh.RecalculateNormals();

		mr.material = mtl;

		// Reading mr.material gives the renderer its own material copy, so the scale set here
		// leaves the loaded material asset unchanged.
		switch (cfg.MaterialScaleMode)
		{
		case HeightmapMaterialScaleMode.NO_MAIN_TEXTURE_SCALE:
		default:
			break;
		case HeightmapMaterialScaleMode.INDIVIDUAL_TILE:
			mr.material.mainTextureScale = new Vector2(cfg.Dimensions.x, cfg.Dimensions.z);
			break;
		case HeightmapMaterialScaleMode.ENTIRE_HEIGHTMAP:
			mr.material.mainTextureScale = new Vector2(ihmp.width, ihmp.height);
			break;
		}

		// Added once the mesh is complete so the collider takes the final shape, and before the
		// callbacks that raycast onto it.
		geometry.AddComponent<MeshCollider>();

		foreach (System.Action callback in AllCallbacks)
		{
			callback();
		}

		// The kill plane sits 50 units below the lowest vertex and the ceiling 25 above the
		// highest.
		YKillPlane.Create(Vector3.up * (lowest - 50f), hmlc.transform);

		highest += 25f;
		ServiceCeiling.Create(Vector3.up * highest, hmlc.transform, 50f);

		return hmlc;
	}

	/// <summary>
	/// Hangs a collidable strip below an edge polyline, with each point at 2i and its dropped copy
	/// at 2i + 1. Needs at least one point. Tiling follows the straight distance between the ends,
	/// so a 640-unit edge gives a scale of 6.4 by 1.2.
	/// </summary>
	public static GameObject MakeSkirt(List<Vector3> edge, Transform parent)
	{
		GameObject skirt = new GameObject("skirt");

		float depth = 120f;
		float extraDepth = 20f;

		Material mtl = new Material(Resources.Load<Material>("Textures/heightmaps/skirt_material"));

		float length = (edge[0] - edge[edge.Count - 1]).magnitude;
		mtl.mainTextureScale = new Vector2(length, depth) / 100f;

		skirt.transform.SetParent(parent);

		MeshFilter mf = skirt.AddComponent<MeshFilter>();
		MeshRenderer mr = skirt.AddComponent<MeshRenderer>();

		List<Vector3> verts = new List<Vector3>();
		List<int> tris = new List<int>();
		List<Vector2> uvs = new List<Vector2>();

		for (int i = 0; i < edge.Count; i++)
		{
			int index = verts.Count;

			verts.Add(edge[i]);

			// Even points drop 140 and odd points 120, which makes a sawtooth lower rim. v is 1 at
			// 140 and 120/140, about 0.857, at 120, so the texture keeps its scale.
			float drop = depth;
			float v = depth / (depth + extraDepth);
			if ((i & 1) == 0)
			{
				drop += extraDepth;
				v = 1f;
			}

			verts.Add(edge[i] + Vector3.down * drop);

			uvs.Add(new Vector2((float)i / edge.Count, 0f));
			uvs.Add(new Vector2((float)i / edge.Count, v));

			if (i > 0)
			{
				tris.Add(index - 1);
				tris.Add(index - 2);
				tris.Add(index);

				tris.Add(index - 1);
				tris.Add(index);
				tris.Add(index + 1);
			}
		}

		mf.mesh.vertices = verts.ToArray();
		mf.mesh.triangles = tris.ToArray();
		mf.mesh.uv = uvs.ToArray();

		mf.mesh.RecalculateBounds();
		mf.mesh.RecalculateNormals();

		mr.material = mtl;

		skirt.AddComponent<MeshCollider>();

		return skirt;
	}

	/// <summary>
	/// Sinks a random prefab 0.1 into the ground and turns it by orientation on top of its own
	/// rotation. Its scale is the collection factor times 0.8 to 1.8.
	/// </summary>
	static void CreateTree1(Transform parent, Vector3 pos, Quaternion orientation)
	{
		GameObject prefab = cfg.TerrainFeaturesSmall.PickRandom();
		float scaling = cfg.TerrainFeaturesSmall.MasterScaling;

		GameObject tree = Instantiate<GameObject>(prefab);
		tree.transform.position = pos + Vector3.down * 0.1f;
		tree.transform.SetParent(parent);
		tree.transform.rotation = orientation * tree.transform.rotation;
		tree.transform.localScale = Vector3.one * scaling * Random.Range(0.8f, 1.8f);
	}

	/// <summary>
	/// Kept in PlayerPrefs so successive builds, even across sessions, take the textures in turn.
	/// </summary>
	static int HeightMapCounter
	{
		get
		{
			return PlayerPrefs.GetInt(s_HeightMapCounter, 0);
		}
		set
		{
			PlayerPrefs.SetInt(s_HeightMapCounter, value);
		}
	}

	static int TerrainMaterialCounter
	{
		get
		{
			return PlayerPrefs.GetInt(s_TerrainMaterialCounter, 0);
		}
		set
		{
			PlayerPrefs.SetInt(s_TerrainMaterialCounter, value);
		}
	}

	/// <summary>
	/// A ray cast downward from 100 above, with a range of 500, snaps the point to the first hit
	/// and tilts a random yaw 30 to 70% toward the hit normal. Then 12% of squares get a tree; for
	/// the rest, a site marker is placed only when the point lies horizontally within cfg's radius
	/// of the origin.
	/// </summary>
	static void SquareCallbackWrapper1(HMLConfiguration cfg, Transform parent, Vector3 vee)
	{
		Quaternion orientation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);

		Ray ray = new Ray(vee + Vector3.up * 100f, Vector3.down);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 500f))
		{
			vee = hit.point;

			orientation = Quaternion.Lerp(
				Quaternion.identity,
				Quaternion.LookRotation(Vector3.forward, hit.normal),
				Random.Range(0.3f, 0.7f)) * orientation;
		}

		if (Random.Range(0f, 1f) < 0.12f)
		{
			CreateTree1(parent, vee, orientation);
		}
		else
		{
			Vector3 flat = vee;
			flat.y = 0f;
			float distance = flat.magnitude;
			if (distance < cfg.GetRadius())
			{
				SiteMarker sm = SiteMarker.Create(vee);
				sm.transform.SetParent(parent);
			}
		}
	}

	/// <summary>
	/// Must run first, as it replaces cfg and so resets every later setting; the footprint is 640
	/// by 640 with a height of 125 to 175.
	/// </summary>
	static void ConfigSetupFirstPart()
	{
		cfg = new HMLConfiguration();

		float height = Random.Range(125f, 175f);
		cfg.Dimensions = new Vector3(640f, height, 640f);

		ConfigSelectSmallTerrainFeaturesAll();
	}

	static void ConfigSelectSmallTerrainFeaturesAll()
	{
		// The folder must hold at least one collection; one is picked at random.
		GameObjectCollection[] gocs = Resources.LoadAll<GameObjectCollection>("GOCs/Heightmap/");
		cfg.TerrainFeaturesSmall = gocs[Random.Range(0, gocs.Length)];
	}

	static void ConfigSelectSmallTerrainFeaturesSafe()
	{
		GameObjectCollection[] gocs = Resources.LoadAll<GameObjectCollection>("GOCs/Heightmap/Safe/");
		cfg.TerrainFeaturesSmall = gocs[Random.Range(0, gocs.Length)];
	}

	/// <summary>
	/// Steps through the textures in load order. The stored counter is reset to 0 when out of
	/// range, used, then advanced, so with three textures builds use 0, 1, 2, 0.
	/// </summary>
	static void ConfigSelectTextureHeightmap()
	{
		Texture2D heightmap = null;

		Texture2D[] heightmaps = Resources.LoadAll<Texture2D>("Textures/heightmaps/Textures/");

		if (HeightMapCounter < 0)
		{
			HeightMapCounter = 0;
		}
		if (HeightMapCounter >= heightmaps.Length)
		{
			HeightMapCounter = 0;
		}

		int choice = HeightMapCounter;
		HeightMapCounter++;

		heightmap = heightmaps[choice];

		cfg.HeightmapProvider = new HeightmapFromTexture2D(heightmap);
	}

	/// <summary>
	/// Sums a fine noise spanning 0 to 0.4 and a coarse noise stepped to 0 or 0.4, which raises
	/// plateaus over the floor. The default PowerScale of 2.5 is kept.
	/// </summary>
	static void ConfigSelectPerlinNoiseHeightmap_ValleyFloors()
	{
		HeightmapFromPerlinNoise hfpn = new HeightmapFromPerlinNoise(64, 64);

		hfpn.AddInput(new HeightmapFromPerlinNoise.PerlinNoiseInput(
			new Rect(Random.Range(0f, 200f), Random.Range(0f, 200f), Random.Range(30f, 40f), Random.Range(30f, 40f)),
			null, 0f, 0.4f));

		{
			float cutoff = Random.Range(0.45f, 0.7f);
			float width = Random.Range(0.05f, 0.1f);
			// The step layer always samples the same noise region; only its cutoff and ramp width
			// vary.
			hfpn.AddInput(new HeightmapFromPerlinNoise.PerlinNoiseInput(
				new Rect(0f, 0f, 4f, 4f),
				(float input) => {
					return HeightmapFromPerlinNoise.Filter2Step(input, cutoff, width);
				},
				0f, 0.4f));
		}

		cfg.HeightmapProvider = hfpn;
	}

	/// <summary>
	/// A coarser base of 0 to 0.2 and PowerScale 1 keep the steps' shape.
	/// </summary>
	static void ConfigSelectPerlinNoiseHeightmap_Mesas()
	{
		HeightmapFromPerlinNoise hfpn = new HeightmapFromPerlinNoise(64, 64);

		hfpn.AddInput(new HeightmapFromPerlinNoise.PerlinNoiseInput(
			new Rect(Random.Range(0f, 200f), Random.Range(0f, 200f), Random.Range(5f, 10f), Random.Range(5f, 10f)),
			null, 0f, 0.2f));

		{
			float cutoff = Random.Range(0.45f, 0.7f);
			float width = Random.Range(0.05f, 0.1f);
			hfpn.AddInput(new HeightmapFromPerlinNoise.PerlinNoiseInput(
				new Rect(0f, 0f, 4f, 4f),
				(float input) => {
					return HeightmapFromPerlinNoise.Filter2Step(input, cutoff, width);
				},
				0f, 0.4f));
		}

		hfpn.PowerScale = 1f;

		cfg.HeightmapProvider = hfpn;
	}

	static void ConfigSelectPerlinNoiseHeightmap_Steppes()
	{
		HeightmapFromPerlinNoise hfpn = new HeightmapFromPerlinNoise(64, 64);

		hfpn.AddInput(new HeightmapFromPerlinNoise.PerlinNoiseInput(
			new Rect(Random.Range(0f, 200f), Random.Range(0f, 200f), Random.Range(5f, 10f), Random.Range(5f, 10f)),
			null, 0f, 0.2f));

		{
			// Four terraces; after the 0.4 span they sit at 0, 0.132, 0.264 and 0.4 above the base
			// noise.
			float[] cutoffs = new float[] {
				Random.Range(0.45f, 0.5f),
				Random.Range(0.6f, 0.65f),
				Random.Range(0.75f, 0.8f),
			};
			float[] values = new float[] { 0f, 0.33f, 0.66f, 1f };
			float width = Random.Range(0.03f, 0.08f);
			hfpn.AddInput(new HeightmapFromPerlinNoise.PerlinNoiseInput(
				new Rect(0f, 0f, 4f, 4f),
				(float input) => {
					return HeightmapFromPerlinNoise.FilterMultiStep(input, cutoffs, values, width);
				},
				0f, 0.4f));
		}

		hfpn.PowerScale = 1f;

		cfg.HeightmapProvider = hfpn;
	}

	/// <summary>
	/// Heights run from floor to floor + 0.2 before clamping. The feature collection is replaced by
	/// one from the Safe folder.
	/// </summary>
	static void ConfigSelectPerlinNoiseHeightmap_Flattish(float floor)
	{
		ConfigSelectSmallTerrainFeaturesSafe();

		HeightmapFromPerlinNoise hfpn = new HeightmapFromPerlinNoise(64, 64);

		hfpn.AddInput(new HeightmapFromPerlinNoise.PerlinNoiseInput(
			new Rect(Random.Range(0f, 200f), Random.Range(0f, 200f), Random.Range(5f, 10f), Random.Range(5f, 10f)),
			null, floor, 0.2f));

		hfpn.PowerScale = 1f;

		cfg.HeightmapProvider = hfpn;
	}

	/// <summary>
	/// Cycles materials like the heightmaps and enables the splat map without texture scaling.
	/// </summary>
	static void ConfigSelectMaterial()
	{
		Material mtl = null;

		Material[] materials = Resources.LoadAll<Material>("Textures/heightmaps/Materials/");

		if (TerrainMaterialCounter < 0)
		{
			TerrainMaterialCounter = 0;
		}
		if (TerrainMaterialCounter >= materials.Length)
		{
			TerrainMaterialCounter = 0;
		}

		int choice = TerrainMaterialCounter;
		TerrainMaterialCounter++;

		mtl = materials[choice];

		cfg.GetSplatmapMaterial = () => {
			return mtl;
		};
		cfg.HasSplatMap = true;
		cfg.MaterialScaleMode = HeightmapMaterialScaleMode.NO_MAIN_TEXTURE_SCALE;
	}

	public static void DoHeightmapRandomTexture()
	{
		ConfigSetupFirstPart();
		ConfigSelectTextureHeightmap();
		ConfigSelectMaterial();
		cfg.SquareCallback = SquareCallbackWrapper1;
		MakeFromHeightmapLevelConfiguration();
	}

	public static void DoHeightmapValleyFloors()
	{
		ConfigSetupFirstPart();
		ConfigSelectPerlinNoiseHeightmap_ValleyFloors();
		ConfigSelectMaterial();
		cfg.SquareCallback = SquareCallbackWrapper1;
		MakeFromHeightmapLevelConfiguration();
	}

	public static void DoHeightmapMesas()
	{
		ConfigSetupFirstPart();
		ConfigSelectPerlinNoiseHeightmap_Mesas();
		ConfigSelectMaterial();
		cfg.SquareCallback = SquareCallbackWrapper1;
		MakeFromHeightmapLevelConfiguration();
	}

	public static void DoHeightmapSteppes()
	{
		ConfigSetupFirstPart();
		ConfigSelectPerlinNoiseHeightmap_Steppes();
		ConfigSelectMaterial();
		cfg.SquareCallback = SquareCallbackWrapper1;
		MakeFromHeightmapLevelConfiguration();
	}

	public static void DoHeightmapFlattish(float floor)
	{
		ConfigSetupFirstPart();
		ConfigSelectPerlinNoiseHeightmap_Flattish(floor);
		ConfigSelectMaterial();
		cfg.SquareCallback = SquareCallbackWrapper1;
		MakeFromHeightmapLevelConfiguration();
	}

	/// <summary>
	/// Stores the built level in Game1.theLevel and adds the entity minimum only when refuelling is
	/// enabled everywhere.
	/// </summary>
	static void MakeFromHeightmapLevelConfiguration()
	{
		Game1.theLevel = CreateFromConfiguration().gameObject;

		if (Game1.FuelConfig.RefuelEverywhere)
		{
			cfg.AddMinimumEntityCount(Game1.theLevel);
		}

		GenericSiteSpawner.CreateLandingsAndFuel();

		GenericSiteSpawner.OptionalSiteLifter = GeometryHelpers.MakeRandomHeightCubeStand;

		ApplySkybox.CreateAlternating();

		cfgOverride = null;
	}

	/// <summary>
	/// Widens the footprint to 1500 by 1500 after setup, keeping the random height, and adds
	/// craters once the level exists.
	/// </summary>
	public static void DoHeightmapLunar1(float floor)
	{
		ConfigSetupFirstPart();
		cfg.Dimensions = new Vector3(1500f, cfg.Dimensions.y, 1500f);
		ConfigSelectPerlinNoiseHeightmap_Flattish(floor);
		ConfigSelectMaterial();
		cfg.SquareCallback = SquareCallbackWrapper1;
		MakeFromHeightmapLevelConfiguration();

		SprinkleCratersOn();
	}

	static void SprinkleCratersOn()
	{
		// Places five craters 140 apart on a line through the origin, turned by a random yaw,
		// spanning -280 to 280 with radii of 50 to 70.
		float angle = Random.Range(0, 360);

		Transform parent = new GameObject("parent").transform;

		for (int i = -2; i <= 2; i++)
		{
			Vector3 pos = Vector3.right * 140f * i;
			pos = Quaternion.Euler(0f, angle, 0f) * pos;

			CraterShrinkWrapper.SprinkleOneCraterHere(new CraterSpecification { parent = parent, position = pos, radius = Random.Range(50f, 70f) });
		}
	}
}
