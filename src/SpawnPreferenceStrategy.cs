using UnityEngine;

// placed by a space flight content level; SpaceFlightTest1 finds it to choose and orient the player spawn
public class SpawnPreferenceStrategy : MonoBehaviour
{
	public SelectionStrategy selection;
	public OrientationStrategy orientation;

	public static SpawnPreferenceStrategy Create(SelectionStrategy selection, OrientationStrategy orientation)
	{
		SpawnPreferenceStrategy sps = new GameObject("SpawnPreferenceStrategy.Create();").AddComponent<SpawnPreferenceStrategy>();
		sps.selection = selection;
		sps.orientation = orientation;
		return sps;
	}
}
