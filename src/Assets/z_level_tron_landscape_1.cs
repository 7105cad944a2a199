using UnityEngine;

public class level_tron_landscape_1 : MonoBehaviour
{
	void Awake()
	{
		GenericSiteSpawner.CreateLandingsAndFuel();
	}
}
