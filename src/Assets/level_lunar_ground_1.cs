/*
 * Lays out a lunar level. Awake instantiates the level and base-template prefabs and finds the
 * bound markers. Start places a row of craters across the bounds, each with a spawn point above
 * it, sometimes a copied base structure, and extras for the game mode. Craters are spaced by
 * keeping a list of earlier crater centres. The templates are hidden first and destroyed once
 * every copy is made.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class level_lunar_ground_1 : MonoBehaviour
{
	[Header("X/Z bounds of the ground.")]
	public GameObject LowerLeft;
	public GameObject UpperRight;

	const float MinRadius = 50;
	const float MaxRadius = 100;

	[Header("Caution: NOT the root!")]
	public GameObject Templates;

	/// <summary>
	/// Deactivates the whole template prefab, so the originals are not seen and their colliders do
	/// not catch the placement raycasts.
	/// </summary>
	void TurnOffBaseTemplates()
	{
		Templates.transform.root.gameObject.SetActive(false);
	}

	/// <summary>
	/// Copies every child of one random template branch under parent. The group is turned by one
	/// random angle and spread 1 to 1.5 times in X and Z about position. Each piece is dropped onto
	/// the ground below it and keeps its own rotation with the same turn added.
	/// </summary>
	void AddBaseTemplate(Transform parent, Vector3 position)
	{
		int which = UnityEngine.Random.Range(0, Templates.transform.childCount);
		Transform branch = Templates.transform.GetChild(which);
		branch.gameObject.SetActive(true);

		float scaleFactor = Random.Range(1f, 1.5f);
		float rotY = Random.Range(0f, 360f);
		foreach (Transform kid in branch)
		{
			Vector3 strutPos = kid.localPosition;
			strutPos = Quaternion.Euler(0f, rotY, 0f) * strutPos;
			strutPos.x *= scaleFactor;
			strutPos.z *= scaleFactor;

			Vector3 pos = position + strutPos;
			Ray ray = new Ray(pos + Vector3.up * 250f, Vector3.down);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 500f))
			{
				pos = hit.point;
			}

			var go = GameObject.Instantiate(kid.gameObject, parent);
			go.transform.localRotation = go.transform.localRotation * Quaternion.Euler(0f, rotY, 0f);
			go.transform.position = pos;
		}
	}

	void RemoveBaseTemplates()
	{
		Destroy(Templates.transform.root.gameObject);
	}

	void Awake()
	{
		var level = Instantiate(Resources.Load<GameObject>("Scenes/level_lunar_ground_1")).transform;
		level.name = "TheLevel";
		LowerLeft = level.Find("LowerLeft").gameObject;
		UpperRight = level.Find("UpperRight").gameObject;
		Templates = Instantiate(Resources.Load<GameObject>("Scenes/lunar_base_templates")).transform.GetChild(0).gameObject;
	}

	void Start()
	{
		TurnOffBaseTemplates();

		var parent = GameObject.Find("TheLevel");
		float baseChance = Random.value * 0.5f + 0.25f;  // In range [0.25f, 0.75f]

		Transform theSpawns = new GameObject("PlayerSpawns").transform;
		theSpawns.SetParent(parent.transform);

		int numSpawns = 10;
		numSpawns++;
		// Drawn from all 11 spawns before jetpack mode cuts the count to 5; it is only read in the
		// space-flight branches.
		int whichOneToUse = Random.Range(0, numSpawns);
		if (HighLevelGameModeUtility.IsJetpack()) {
			numSpawns = 5;
		}

		List<CraterLocation> locs = new List<CraterLocation>();

		// Insetting by MaxRadius keeps every crater centre at least the largest crater radius
		// inside the bounds.
		float extraRadius = MaxRadius;
		float xMin = LowerLeft.transform.position.x + extraRadius;
		float xMax = UpperRight.transform.position.x - extraRadius;

		float zMin = LowerLeft.transform.position.z + extraRadius;
		float zMax = UpperRight.transform.position.z - extraRadius;

		// Make the spawn locations and the craters
		for (int i = 0; i < numSpawns; i++)
		{
			// Spreads centres evenly in X: with 11 spawns, t runs 0, 0.1 … 1, so the first sits at
			// xMin and the last at xMax.
			float t = i / (float)(numSpawns - 1);
			float x = Mathf.Lerp(xMin, xMax, t);

			Vector3 cpos = new Vector3(x, 0, 0);
			// Tries up to 100 random Z values for one at least each earlier crater's outer radius
			// away in the XZ plane; if none is found, the last try is used.
			for (int j = 0; j < 100; j++)
			{
				cpos.z = Mathf.Lerp(zMin, zMax, Random.value);

				// Make sure it doesn't intersect any craters
				bool overlaps = false;
				foreach (var loc in locs)
				{
					Vector3 delta = loc.position - cpos;
					delta.y = 0f;
					if (delta.magnitude < loc.outerRadius)
					{
						overlaps = true;
					}
				}

				if (!overlaps)
				{
					break;
				}
			}

			// Make a crater
			CraterSpecification craterSpec = new CraterSpecification();
			craterSpec.parent = parent.transform;
			craterSpec.position = cpos;
			craterSpec.radius = Random.Range(MinRadius, MaxRadius);
			CraterShrinkWrapper.SprinkleOneCraterHere(craterSpec);
			// craterSpec.position now holds the ground point found by SprinkleOneCraterHere, and
			// 130 is the clearance later craters must keep from it.
			locs.Add(new CraterLocation(craterSpec.position, 130f));

			// Make the spawn above the crater
			Vector3 spawnPos = cpos;
			RaycastHit hit;
			Ray ray = new Ray(spawnPos + Vector3.up * 250f, Vector3.down);
			if (Physics.Raycast(ray, out hit, 500f))
			{
				spawnPos = hit.point;
				spawnPos += Vector3.up * 0.5f;
			}

			// In space flight the spawn at whichOneToUse gets a pedestal 3 units higher, and the
			// flags below mark it as the player's spot and every other spawn as a base spot.
			if (HighLevelGameModeUtility.IsSpaceFlight() && i == whichOneToUse)
			{
				spawnPos += Vector3.up * 3f;
				var pedestalGo = GameObject.Instantiate(Resources.Load<GameObject>("Models/starting_pedestal_2/starting_pedestal_2_prefab"));
				pedestalGo.transform.SetParent(parent.transform);
				pedestalGo.transform.position = spawnPos;
			}
			if (HighLevelGameModeUtility.IsJetpack())
			{
				// Make a structure
				var structure = GameObject.CreatePrimitive(PrimitiveType.Cube);
				structure.transform.SetParent(parent.transform);
				float height = Random.Range(2f, 5f);
				structure.transform.localScale = new Vector3(1f, height, 1f);
				structure.transform.position = spawnPos;
				spawnPos += Vector3.up * height;
			}

			// Actually make the spawn
			GameObject spawnPoint = new GameObject("spawn-" + i);
			spawnPoint.transform.position = spawnPos;
			spawnPoint.transform.SetParent(theSpawns);
			spawnPoint.transform.rotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
			spawnPoint.AddComponent<SpotMarkerGizmo>();
			spawnPoint.AddComponent<SiteMarker>();

			if (Random.value < baseChance)
			{
				AddBaseTemplate(parent.transform, spawnPos);
			}

			if (HighLevelGameModeUtility.IsSpaceFlight())
			{
				var opts = spawnPoint.AddComponent<SpaceFlightSpawnPointProperties>();
				opts.DisallowBaseHere = i == whichOneToUse;
				opts.DisallowPlayerHere = ! (i == whichOneToUse);
			}
		}

		if (HighLevelGameModeUtility.IsJetpack())
		{
			SETTINGS.SetTypicallyUsefulBaseCount(numSpawns, -1);
			SETTINGS.SetFreestyleBaseCountIfFreestyle();

			GenericSiteSpawner.CreateLandingsAndFuel();
		}

		// Runs after all copies are made, because AddBaseTemplate reads from the templates.
		RemoveBaseTemplates();
	}
}
