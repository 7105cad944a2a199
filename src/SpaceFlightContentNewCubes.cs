/*
 * Generates a random level from prefab cubes. Awake loads the cube collections. Start picks a
 * collection in turn through a persistent counter, picks one of five cell layouts, and randomises
 * heights, holes and Perlin parameters. MakeTheLevel then places a cube on each kept cell and
 * gathers SiteMarkerEmpty transforms. It turns GoalCount + 1 of them into spawn points and adds a
 * ceiling and kill plane based on the height range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpaceFlightContentNewCubes : MonoBehaviour
{
	public class NewCubesLevelConfig
	{
		/// <summary>
		/// Copied to a list once in MakeTheLevel.
		/// </summary>
		public IEnumerable<v2i> CellIterator;

		public GameObjectCollection GOC;

		public float RandomHeight;

		public float ChanceOfHole;

		public float PerlinHeight;

		public Vector2 PerlinOffset;

		public Vector2 PerlinScale;

		public List<Transform> PotentialLandingSites;
	}

	public GameObjectCollection[] GOCs;

	private const float Variance = 4.5f;

	private IEnumerable<v2i> IterateHashSet(HashSet<v2i> h)
	{
		foreach (v2i cell in h)
		{
			yield return cell;
		}
	}

	private IEnumerable<v2i> SimpleGridAtXY(int x, int y, int xsz, int ysz)
	{
		for (int dy = 0; dy < ysz; dy++)
		{
			for (int dx = 0; dx < xsz; dx++)
			{
				yield return new v2i(x + dx, y + dy);
			}
		}
	}

	private void MakeTheLevel(NewCubesLevelConfig nclc)
	{
		// Both start at 0, so the recorded height range always includes 0.
		float minY = 0f;
		float maxY = 0f;
		Transform parent = new GameObject("TheLevel").transform;
		float masterScaling = nclc.GOC.MasterScaling;
		nclc.PotentialLandingSites = new List<Transform>();
		List<v2i> cells = new List<v2i>(nclc.CellIterator);
		foreach (v2i cell in cells)
		{
			// Each cell is skipped as a hole with probability ChanceOfHole; the default of 0 keeps
			// every cell.
			if (!(UnityEngine.Random.value < nclc.ChanceOfHole))
			{
				GameObject prefab = nclc.GOC.PickNextShuffled();
				GameObject cube = UnityEngine.Object.Instantiate(prefab, parent);
				int x = cell.x;
				int y = cell.y;
				float height = UnityEngine.Random.Range(0f, nclc.RandomHeight);
				float perlinX = cell.x * nclc.PerlinScale.x + nclc.PerlinOffset.x;
				float perlinY = cell.y * nclc.PerlinScale.y + nclc.PerlinOffset.y;
				float perlin = Mathf.PerlinNoise(perlinX, perlinY) * nclc.PerlinHeight;
				height += perlin;
				// Example: cell (3, -2) with MasterScaling 10 goes to x 30, z -20, at a height of
				// uniform [0, RandomHeight) plus Perlin × PerlinHeight.
				Vector3 position = new Vector3(x * masterScaling, height, y * masterScaling);
				cube.transform.position = position;
				if (position.y < minY)
				{
					minY = position.y;
				}
				if (position.y > maxY)
				{
					maxY = position.y;
				}
				int yaw = UnityEngine.Random.Range(0, 4) * 90;
				cube.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
				foreach (SiteMarkerEmpty marker in cube.GetComponentsInChildren<SiteMarkerEmpty>())
				{
					nclc.PotentialLandingSites.Add(marker.transform);
				}
			}
		}
		GameObject playerSpawns = new GameObject("PlayerSpawns");
		playerSpawns.transform.SetParent(parent);
		// Runs GoalCount + 1 times because of <=. Index 0 becomes the player spawn and the rest
		// become base sites. Sites are drawn without replacement, so running out logs an error and
		// leaves fewer spawns.
		for (int k = 0; k <= DSM.SpaceFlightGoalCount.iValue; k++)
		{
			if (nclc.PotentialLandingSites.Count < 1)
			{
				Debug.LogError(GetType() + ".MakeTheLevel(): unable to make enough landable sites.");
				break;
			}
			int index = UnityEngine.Random.Range(0, nclc.PotentialLandingSites.Count);
			Transform site = nclc.PotentialLandingSites[index];
			nclc.PotentialLandingSites.RemoveAt(index);
			GameObject spawn = new GameObject(k.ToString());
			spawn.transform.SetParent(playerSpawns.transform);
			spawn.transform.position = site.position;
			SpaceFlightSpawnPointProperties properties = spawn.AddComponent<SpaceFlightSpawnPointProperties>();
			properties.DisallowBaseHere = (k == 0);
			properties.DisallowPlayerHere = (k != 0);
		}
		// The integer Range gives 50 to 99 above the highest cube; the kill plane sits 50 below
		// the lowest.
		ServiceCeiling.Create(Vector3.up * (maxY + UnityEngine.Random.Range(50, 100)), parent, 50f);
		YKillPlane.Create(Vector3.up * (minY - 50f), parent);
		ApplySkybox.CreateAlternating();
		SpawnPreferenceStrategy.Create(new SelectionStrategy(SelectionStrategy.Strategy.RANDOM), new OrientationStrategy(OrientationStrategy.Strategy.NEAREST));
	}

	private void Awake()
	{
		GOCs = Resources.LoadAll<GameObjectCollection>("SpaceFlightContentNewCubes/");
	}

	private void Start()
	{
		NewCubesLevelConfig nclc = new NewCubesLevelConfig();
		int gocIndex = DSM.SpaceFlightNewCubeGOCChooser.iValue;
		// The stored counter advances so the next run uses the next collection; for example, 7
		// with 3 collections gives index 1.
		DSM.SpaceFlightNewCubeGOCChooser.iValue++;
		gocIndex %= GOCs.Length;
		nclc.GOC = GOCs[gocIndex];
		// Taking the minimum of two uniform draws biases the height toward low values.
		float height1 = UnityEngine.Random.Range(1f, 30f);
		float height2 = UnityEngine.Random.Range(1f, 30f);
		nclc.RandomHeight = Mathf.Min(height1, height2);
		// The layout counter advances on about 20% of runs, so a layout usually repeats.
		if (UnityEngine.Random.value > 0.8f)
		{
			DSM.SpaceFlightNewCubeTopoChooser.iValue++;
		}
		HashSet<v2i> cells = new HashSet<v2i>();
		switch (DSM.SpaceFlightNewCubeTopoChooser.iValue % 5)
		{
		default:
		{
			// Case 0 gives a roughly centred rectangle. Example: total 24 and xsz 8 give an 8×16
			// grid starting at (-4, -8).
			int total = UnityEngine.Random.Range(20, 28);
			int xsz = UnityEngine.Random.Range(5, 11);
			int ysz = total - xsz;
			foreach (v2i cell in SimpleGridAtXY(-xsz / 2, -ysz / 2, xsz, ysz))
			{
				cells.Add(cell);
			}
			break;
		}
		case 1:
		{
			// Two crossing strips, one transposed from the other, each with a random offset; the
			// HashSet drops their overlap.
			int total = UnityEngine.Random.Range(30, 45);
			int width = UnityEngine.Random.Range(3, 7);
			int length = total - width;
			foreach (v2i cell in SimpleGridAtXY(-UnityEngine.Random.Range(0, width), -UnityEngine.Random.Range(0, length), width, length))
			{
				cells.Add(cell);
			}
			foreach (v2i cell in SimpleGridAtXY(-UnityEngine.Random.Range(0, length), -UnityEngine.Random.Range(0, width), length, width))
			{
				cells.Add(cell);
			}
			break;
		}
		case 2:
		{
			// The draw count is scaled by 1/sparseness and each draw is kept with chance 1 −
			// sparseness. Example: 40 / 0.25 = 160 draws on a 12 × 13 grid. Neighbour additions
			// also advance l.
			float sparseness = UnityEngine.Random.Range(0.1f, 0.5f);
			int count = UnityEngine.Random.Range(30, 45);
			count = (int)(count / sparseness);
			int side = (int)Mathf.Sqrt(count);
			int x0 = -side / 2;
			int y0 = -(side + 1) / 2;
			for (int l = 0; l < count; l++)
			{
				if (UnityEngine.Random.value >= sparseness)
				{
					int x = UnityEngine.Random.Range(0, side);
					int y = UnityEngine.Random.Range(0, side + 1);
					v2i cell = new v2i(x0 + x, y0 + y);
					cells.Add(cell);
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						cell.x++;
						cells.Add(cell);
						l++;
					}
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						cell.y++;
						cells.Add(cell);
						l++;
					}
				}
			}
			break;
		}
		case 3:
		{
			// Points are scattered in a disc of radius 25 and truncated to integers; a uniform
			// distance makes the centre denser.
			float radius = UnityEngine.Random.Range(25f, 50f);
			radius = 25f;
			int count = UnityEngine.Random.Range(500, 1000);
			for (int n = 0; n < count; n++)
			{
				float yaw = UnityEngine.Random.Range(0f, 360f);
				float distance = UnityEngine.Random.Range(0f, radius);
				Vector3 point = Vector3.forward * distance;
				point = Quaternion.Euler(0f, yaw, 0f) * point;
				cells.Add(new v2i((int)point.x, (int)point.z));
			}
			break;
		}
		case 4:
		{
			// 15 to 24 random walks start inside a 20 × 21 grid, each lasting the minimum of two
			// draws in 3 to 7 steps.
			int walks = UnityEngine.Random.Range(15, 25);
			int xsz = 20;
			int ysz = xsz + 1;
			int x0 = -xsz / 2;
			int y0 = -ysz / 2;
			for (int i = 0; i < walks; i++)
			{
				int x = UnityEngine.Random.Range(0, xsz);
				int y = UnityEngine.Random.Range(0, ysz);
				v2i cell = new v2i(x0 + x, y0 + y);
				int steps1 = UnityEngine.Random.Range(3, 8);
				int steps2 = UnityEngine.Random.Range(3, 8);
				for (int steps = Mathf.Min(steps1, steps2); steps > 0; steps--)
				{
					cells.Add(cell);
					cell = cell.AtDir4(UnityEngine.Random.Range(0, 4), 1);
				}
			}
			break;
		}
		}
		nclc.CellIterator = IterateHashSet(cells);
		// Half of the levels get 10 to 25% holes, and the rest get none.
		if (UnityEngine.Random.value < 0.5f)
		{
			nclc.ChanceOfHole = UnityEngine.Random.Range(0.1f, 0.25f);
		}
		float perlinHeight1 = UnityEngine.Random.Range(10f, 200f);
		float perlinHeight2 = UnityEngine.Random.Range(10f, 200f);
		nclc.PerlinHeight = Mathf.Min(perlinHeight1, perlinHeight2);
		nclc.PerlinOffset = new Vector2(UnityEngine.Random.Range(0f, 99f), UnityEngine.Random.Range(0f, 99f));
		// Small scales of 0.01 to 0.05 sample the noise slowly across cells, which gives smooth
		// height changes.
		nclc.PerlinScale = new Vector2(UnityEngine.Random.Range(0.01f, 0.05f), UnityEngine.Random.Range(0.01f, 0.05f));
		MakeTheLevel(nclc);
	}
}
