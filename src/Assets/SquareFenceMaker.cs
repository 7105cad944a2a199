using UnityEngine;

public class SquareFenceMaker : MonoBehaviour {
	public GameObject Fence_40_prefab;  // Each square side is made up of two fence prefabs that are 40 units long
	public GameObject Fence_40_Gapped_prefab;  // Each square side is made up of two fence prefabs that are 40 units long
	public GameObject FrncePost_prefab;

	const int numSegments = 2;
	const float size = 40;

	public int NumberToGapRandomly = 20;

	// Requires:
	// 		Ungapped instance of Fence_40_prefab
	// 		A prefab that must be inserted every once in a while
	// Counters are passed BY REFERENCE
	GameObject GetPrefab(ref int counter, int which)
	{
		GameObject prefab = Fence_40_prefab;
		if (counter == which) {
			prefab = Fence_40_Gapped_prefab;
		}
		counter++;
		return prefab;
	}

	void Start ()
	{
		// The prefab is 40x5 units in size

		int whereShouldTheGappedSectionGo = Random.Range(0, NumberToGapRandomly);
		int counter = 0;

		GameObject entireFence = new GameObject("TheFence");

		// Place the fences
		for (int i = -numSegments; i <= numSegments; i++) {
			// North
			{
				Vector3 pos = new Vector3(i * size, 0f, 100f);
				GameObject prefab = GetPrefab(ref counter, whereShouldTheGappedSectionGo);
				GameObject fence = Instantiate(prefab);
				fence.transform.SetParent(entireFence.transform);
				fence.transform.position = pos;
			}

			// South
			{
				Vector3 pos = new Vector3(i * size, 0f, -100f);
				GameObject prefab = GetPrefab(ref counter, whereShouldTheGappedSectionGo);
				GameObject fence = Instantiate(prefab);
				fence.transform.SetParent(entireFence.transform);
				fence.transform.position = pos;
				fence.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			}

			// East
			{
				Vector3 pos = new Vector3(100, 0f, i * size);
				GameObject prefab = GetPrefab(ref counter, whereShouldTheGappedSectionGo);
				GameObject fence = Instantiate(prefab);
				fence.transform.SetParent(entireFence.transform);
				fence.transform.position = pos;
				fence.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			}

			// West
			{
				Vector3 pos = new Vector3(-100, 0f, i * size);
				GameObject prefab = GetPrefab(ref counter, whereShouldTheGappedSectionGo);
				GameObject fence = Instantiate(prefab);
				fence.transform.SetParent(entireFence.transform);
				fence.transform.position = pos;
				fence.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
			}

		}


		// Corner posts
		for (int i = 0; i <= numSegments; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				for (int sign = -1; sign <= 1; sign += 2)
				{
					Vector3 pos = Quaternion.Euler(0f, j * 90, 0f) * new Vector3((i + 0.5f) * size * sign, 0f, 100f);
					GameObject post = Instantiate(FrncePost_prefab);
					post.transform.SetParent(entireFence.transform);
					post.transform.position = pos;
				}
			}
		}
	}
}
