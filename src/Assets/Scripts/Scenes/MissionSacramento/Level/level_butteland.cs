/*
 * Loads the butte prefab and waits until the ButteParent child count stops changing. It then puts
 * a site marker on each butte and spawns the landings and fuel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class level_butteland : MonoBehaviour {

	public Transform ButteParent;

	void Awake ()
	{
		ButteParent = Instantiate (Resources.Load<GameObject> ("Scenes/level_butteland")).transform.Find ("ButteParent");
	}

	// Use this for initialization
	IEnumerator Start ()
	{
		int childCount = -1;
		TreeSpawnSettings.MinDensity = 1f;
		TreeSpawnSettings.MaxDensity = 2f;
		yield return null;
		// The loop ends only when the count is nonzero and equals the count from the previous
		// frame.
		while (ButteParent.childCount == 0 || ButteParent.childCount != childCount) {
			childCount = ButteParent.childCount;
			yield return null;
		}
		for (int j = 0; j < ButteParent.childCount; ++j) {
			var c = ButteParent.GetChild (j);
			var sm = SiteMarker.Create (c.position);
			sm.transform.SetParent (c);
		}
		SETTINGS.SetTypicallyUsefulBaseCount (10, -1);
		SETTINGS.SetFreestyleBaseCountIfFreestyle ();
		GenericSiteSpawner.CreateLandingsAndFuel ();
	}
}
