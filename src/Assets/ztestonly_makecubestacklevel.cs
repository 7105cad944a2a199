/*
 * A test scene that loads the SiteMarkers prefab in Awake and then builds a MakeCubeStackLevel at
 * a fixed position in Start.
 */
using UnityEngine;

public class ztestonly_makecubestacklevel : MonoBehaviour
{
	void Awake ()
	{
		Instantiate(Resources.Load<GameObject>("Scenes/SiteMarkers"));
	}

	void Start ()
    {
        MakeCubeStackLevel.Create(new Vector3(300, 1, 400));
	}
}
