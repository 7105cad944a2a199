using UnityEngine;

// on the root of Prefabs/LandingTorus1/LandingTorus1_prefab: tints the torus by sensor state
public class LandingTorusStateIndicator : MonoBehaviour, ISensorStateIndicator
{
	public Color ReadyColor = Color.yellow;
	public Color CapturedColor = Color.green;

	public void SetState(SpaceFlightLandingSensorState state)
	{
		Color c = state == SpaceFlightLandingSensorState.CAPTURED ? CapturedColor : ReadyColor;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			r.material.color = c;
		}
	}
}
