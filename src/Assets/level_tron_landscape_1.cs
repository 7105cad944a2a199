/*
 * Instantiates the level prefab and, in jetpack mode only, creates landing sites and fuel.
 */
using UnityEngine;

public class level_tron_landscape_1 : MonoBehaviour
{
	void Awake()
	{
		Instantiate(Resources.Load<GameObject>("Scenes/level_tron_landscape_1"));
		if (HighLevelGameModeUtility.IsJetpack()) {
			GenericSiteSpawner.CreateLandingsAndFuel();
		}
	}
}
