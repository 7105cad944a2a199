/*
 * Turns a hole texture into objects on a loaded field mesh. Start waits for t2d, then sorts each
 * pixel by a coarse colour code. For red, cyan and green pixels it queues a tee, a player spawn or
 * a tree at the matching point on the ground. The queue is shuffled and run, and a missing tee or
 * spawn is logged as an error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class level_texture_driven_golf : MonoBehaviour
{
	public Texture2D t2d;
	public System.Func<GameObject> GetRandomTree;

	public Mesh FieldMesh;
	public Material GolfballMaterial;
	public PhysicMaterial GolfballPhysicMaterial;

	/// <summary>
	/// Maps a 0 to 1 channel to 0, 1 or 2: 0.3 gives 0, 0.5 gives 1 and 1.0 gives 2.
	/// </summary>
	public static int ChannelLevel(float channel)
	{
		return (int)(channel * 2.99f);
	}

	public static string ColorCode(Color c)
	{
		return string.Format("{0}{1}{2}", ChannelLevel(c.r), ChannelLevel(c.g), ChannelLevel(c.b));
	}

	void Awake()
	{
		FieldMesh = Instantiate(Resources.Load<GameObject>("Golf/Hole"), transform).GetComponentInChildren<MeshFilter>().sharedMesh;
	}

	IEnumerator Start()
	{
		while ( ! t2d)
		{
			yield return null;
		}

		var actions = new List<System.Action>();
		bool MadePlayerSpawn = false;
		bool MadeATee = false;

		var ExtantTreeLocations = new List<Vector3>();
		for (int j = 0; j < t2d.height; j++)
		{
			for (int i = 0; i < t2d.width; i++)
			{
				Color c = t2d.GetPixel(i, j);
				Vector3 place = Vector3.zero;

				// A matching pixel's action runs at once, logging the pixel and queueing the real
				// work with its ground position.
				System.Action<Vector3> action = null;
				if (ColorCode(c) == "200")
				{
					action = (Vector3 pos) =>
					{
						Debug.Log("Red at " + i + "," + j);
						actions.Add(() =>
						{
							// Tee
							var width = 5f;
							var tee = GameObject.CreatePrimitive(PrimitiveType.Cube);
							tee.transform.SetParent(transform);
							tee.transform.position = pos;
							tee.transform.localScale = new Vector3(1f, width, 1f);

							var teeheight = 8f;
							// The ball point sits (5 + 8) / 2 = 6.5 above the centre of the 5-tall
							// cube, which is 4 above its top.
							var teePos = pos + Vector3.up * (width + teeheight) / 2f;
							var special = GuestSceneGolfBallSpawnPoint.Create(teePos);
							special.transform.SetParent(transform);

							MadeATee = true;
						});
					};
				}

				if (ColorCode(c) == "022")
				{
					action = (Vector3 pos) =>
					{
						Debug.Log("Cyan at " + i + "," + j);

						actions.Add(() =>
						{
							// Spawn
							pos += Vector3.up * 2.0f;
							var sp = GuestScenePlayerSpawnPoint.Create(pos, 0f);
							sp.OverrideNormalSpawn = true;

							MadePlayerSpawn = true;
						});
					};
				}

				if (ColorCode(c) == "020")
				{
					action = (Vector3 pos) =>
					{
						Debug.Log("Green at " + i + "," + j);

						actions.Add(() =>
						{
							// A tree closer than 15 units to one already placed is skipped, so a
							// patch of green pixels yields spread-out trees.
							foreach (var et in ExtantTreeLocations)
							{
								var len = Vector3.Distance(et, pos);
								if (len < 15f)
								{
									return;
								}
							}

							ExtantTreeLocations.Add(pos);

							GameObject tree = null;
							if (GetRandomTree != null)
							{
								tree = GetRandomTree();
							}
							else
							{
								tree = GameObject.CreatePrimitive(PrimitiveType.Sphere);
								tree.transform.localScale = new Vector3(3f, 1f, 3f);
							}
							tree.transform.SetParent(transform);
							tree.transform.position = pos;
						});
					};
				}

				if (action != null)
				{
					place = new Vector3();
					// Centres the texture on the mesh and scales pixels to the mesh's extent: with
					// width 64 and extent 200, pixel 0 lands at x -100. The mesh's Y extent sets
					// the Z scale.
					place.x = (i - t2d.width / 2) * FieldMesh.bounds.size.x / t2d.width;
					place.z = (j - t2d.height / 2) * FieldMesh.bounds.size.y / t2d.height;

					// Put it on the heightmap
					RaycastHit hit;
					Ray ray = new Ray(place + Vector3.up * 100f, Vector3.down);
					if (Physics.Raycast(ray, out hit, 500f))
					{
						place = hit.point;
					}

					action(place);
				}
			}
		}

		// Shuffle the actions, so that the player cannot get clues from the ordering
		for (int i = 0; i < actions.Count; i++)
		{
			int j = UnityEngine.Random.Range(i, actions.Count);
			System.Action temp = actions[i];
			actions[i] = actions[j];
			actions[j] = temp;
		}

		foreach (var a in actions)
		{
			a();
		}

		if ( ! MadeATee)
		{
			Debug.LogError(GetType() + ".Start(): Failed to make a tee!");
		}

		if ( ! MadePlayerSpawn)
		{
			Debug.LogError(GetType() + ".Start(): Failed to make a player spawn!");
		}
	}
}
