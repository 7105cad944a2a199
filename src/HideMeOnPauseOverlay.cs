/*
 * Gives a GameObject this marker component, adding it only when none is present.
 */
using UnityEngine;

public class HideMeOnPauseOverlay : MonoBehaviour {
	public static HideMeOnPauseOverlay AttachOnlyOne(GameObject go)
	{
		HideMeOnPauseOverlay hopo = go.GetComponent<HideMeOnPauseOverlay>();
		if (!hopo)
		{
			hopo = go.AddComponent<HideMeOnPauseOverlay>();
		}
		return hopo;
	}
}
