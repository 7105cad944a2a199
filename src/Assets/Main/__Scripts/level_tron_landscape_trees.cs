/*
 * Scatters a random number of tree prefabs around this object's position on the first frame,
 * skipping spots near any SiteMarker and dropping each tree onto whatever collider lies below it.
 */
using UnityEngine;

public class level_tron_landscape_trees : MonoBehaviour
{
	public GameObjectCollection gocTrees;

void Start ()
	{
		SiteMarker[] asm = GameObject.FindObjectsOfType<SiteMarker>();

		// Range with int arguments excludes the max, so this makes 10 to 24 attempts, and rejected
		// spots are not retried.
		int n = UnityEngine.Random.Range(10, 25);
		float spread = 190;

		const float CLOSEOUT = 5;

		for (int i = 0; i < n; i++)
		{
			Vector3 v3 = transform.position + new Vector3(UnityEngine.Random.Range(-spread, spread), 250, UnityEngine.Random.Range(-spread, spread));

			bool bDoIt = true;

			// Search all active markers
			foreach (SiteMarker sm in asm)
			{
				// Manhattan distance on the ground plane only; height is ignored.
				float fL1 = Mathf.Abs(v3.x - sm.transform.position.x) + Mathf.Abs(v3.z - sm.transform.position.z);

				if (fL1 < CLOSEOUT)
				{
					bDoIt = false;
					break;
				}
			}

			if (bDoIt)
			{
				Ray ray = new Ray(v3,  Vector3.down);

				RaycastHit rch;

				if (Physics.Raycast(ray, out rch, 500))
				{
					v3 = rch.point;

					GameObject go = GameObject.Instantiate(gocTrees.PickRandom());
					go.transform.SetParent(transform);
					go.transform.position = v3;
				}
			}
		}
	}
}
