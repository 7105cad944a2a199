/*
 * Lays a 300-unit grass plane and ten towers from the TreeTowers collection. Each tower is
 * randomly turned and scaled, set on the ground plane within 150 units of the origin, and given
 * world-space UVs.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class level_tree_towers : MonoBehaviour
{
	public GameObjectCollection gocSpawnables;

	void Awake ()
	{
		gocSpawnables = Resources.Load<GameObjectCollection>("GOCs/TreeTowers");
		Instantiate(Resources.Load<GameObject>("Scenes/SiteMarkers"));
	}

	void Start ()
	{
		float length = 300.0f;

		MakeTerrainHelpers.MakeGrassPlane(transform, new Vector3(length, 1f, length));

		// Sprinkle some towers
		for (int i = 0; i < 10; i++)
		{
			// Zeroing y of a point in the unit ball leaves a point in the unit disc.
			Vector3 pos = Random.insideUnitSphere;
			pos.y = 0f; // Exclude above field
			pos *= length / 2f;   // expand to the field
			GameObject tower = Instantiate(gocSpawnables.PickNextShuffled());
			tower.transform.position = pos;
			tower.transform.rotation = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
			tower.transform.localScale = Vector3.one * Random.Range(0.8f, 1.7f);
			SetUVToWorld.AddToAllMeshRenderersWithMeshFilters(tower);
		}
	}
}
