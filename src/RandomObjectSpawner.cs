/*
 * On Start, picks one collection at random and a count between MinimumCount and MaximumCount
 * inclusive, with extra rolls keeping the best or worst result. It then places that many objects
 * under this transform. The objects are spread along the local x axis and scattered randomly in z,
 * dropped onto whatever a downward raycast hits, and given a random yaw.
 */
using UnityEngine;

public class RandomObjectSpawner : MonoBehaviour {

	public Vector3 HalfArealLimit;
	/// <summary>
	/// Editor defaults: a 10×10 area and one to four objects, with one extra roll biasing toward
	/// more.
	/// </summary>
	void Reset()
	{
		HalfArealLimit = new Vector3(5.0f, 0.0f, 5.0f);
		MinimumCount = 1;
		MaximumCount = 4;
		ExtraCountRolls = 1;
	}

	public int MinimumCount;
	public int MaximumCount;
	public int ExtraCountRolls;


	public GameObjectCollection[] GOCs;


	void Start()
	{
		// Choose ONE of the defaults, and pick a count
		var goc = GOCs[Random.Range(0, GOCs.Length)];
		// Adding one makes MaximumCount reachable, since the integer overload excludes its upper
		// bound.
		int iCount = Random.Range(MinimumCount, MaximumCount + 1);


		// Look for extra count rolls
		if (ExtraCountRolls != 0) {
			// The magnitude is how many extra rolls to make. A positive value keeps the highest
			// count and a negative one the lowest. For example, with +1, rolls of 2 then 4 give 4.
			int iExtraCountRolls = Mathf.Abs(ExtraCountRolls);

			for (int ii = iExtraCountRolls; ii > 0; ii--) {
				int newICount = Random.Range(MinimumCount, MaximumCount + 1);


				if (ExtraCountRolls < 0) {
					if (newICount < iCount) {
						iCount = newICount;
					}
				}


				if (ExtraCountRolls > 0) {
					if (newICount > iCount) {
						iCount = newICount;
					}
				}
			}
		}


		for (int ii = 0; ii < iCount; ii++) {
			float lerper = Random.value; // Between 0 and 1
			// With several objects, x is spaced evenly edge to edge. For 3 objects with the
			// defaults, the values are 0, 0.5 and 1, giving x of -5, 0 and 5. A single object gets
			// a random x instead.
			if (iCount > 1) {
				lerper = (float) ii / (float) (iCount - 1);
			}
			float x = Mathf.Lerp(-HalfArealLimit.x, +HalfArealLimit.x, lerper);
			float z = Random.Range(-HalfArealLimit.z, +HalfArealLimit.z);
			Vector3 newPosition = new Vector3(x, 0.0f, z);


			newPosition = transform.rotation * newPosition;
			newPosition += transform.position;


			// Attempt to raycast down with this XZ to determine the collision height
			Ray r = new Ray(newPosition + (Vector3.up * 50.0f), Vector3.down);
			RaycastHit hitInfo;
			if (Physics.Raycast(r, out hitInfo, 100.0f)) {
				newPosition = hitInfo.point;
			}


			GameObject go = Instantiate(goc.PickNextShuffled(), transform);
			go.transform.position = newPosition;
			// The random yaw is applied on top of the prefab's own rotation rather than replacing
			// it.
			go.transform.rotation = Quaternion.Euler(0.0f, Random.Range(0.0f, 360.0f), 0.0f) * go.transform.rotation;
		}
	}
}
