using UnityEngine;

// A candidate spot for a base or a fuel pad; GenericSiteSpawner uses and removes them.
public class SiteMarker : MonoBehaviour
{
	public static SiteMarker Create(Vector3 position)
	{
		var sm = new GameObject("SiteMarker").AddComponent<SiteMarker>();
		sm.transform.position = position;
		return sm;
	}
}
