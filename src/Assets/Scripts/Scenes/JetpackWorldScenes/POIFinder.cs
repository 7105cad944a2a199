using UnityEngine;

// Point of interest: the base to capture next, the nearest fuel pad when searching for fuel, or a transform
// given from outside (the golf ball). Feeds Game1's directional goal and its colour (clear = nothing to show).
public class POIFinder : MonoBehaviour
{
	public static POIFinder instance;

	public bool SearchingForFuel;

	Transform tracked;
	Color trackedColor;
	Transform specified;
	Color specifiedColor;
	MarkerMustBeCaptured nextBase;

	public static POIFinder Create()
	{
		instance = new GameObject("POIFinder.Create();").AddComponent<POIFinder>();
		return instance;
	}

	public void SpecifyTrackedTargetTransform(Transform tr, Color color)
	{
		specified = tr;
		specifiedColor = color;
	}

	public Vector3? GetTrackedTargetPosition()
	{
		if (tracked) return tracked.position;
		return null;
	}

	Vector3 PlayerPosition { get { return STATE.PlayerTransform ? STATE.PlayerTransform.position : Vector3.zero; } }

	Transform NearestFuel()
	{
		Transform best = null;
		float bestSq = 0f;
		foreach (var f in FindObjectsOfType<PlayerInteractableFuel>())
		{
			float sq = (f.transform.position - PlayerPosition).sqrMagnitude;
			if (!best || sq < bestSq)
			{
				best = f.transform;
				bestSq = sq;
			}
		}
		return best;
	}

	MarkerMustBeCaptured NearestUncapturedBase()
	{
		MarkerMustBeCaptured best = null;
		float bestSq = 0f;
		foreach (var m in FindObjectsOfType<MarkerMustBeCaptured>())
		{
			if (m.HasBeenCaptured()) continue;
			float sq = (m.transform.position - PlayerPosition).sqrMagnitude;
			if (!best || sq < bestSq)
			{
				best = m;
				bestSq = sq;
			}
		}
		return best;
	}

	void Update()
	{
		if (!nextBase || nextBase.HasBeenCaptured())
		{
			nextBase = NearestUncapturedBase();
		}
		tracked = null;
		if (specified)
		{
			tracked = specified;
			trackedColor = specifiedColor;
		}
		else if (SearchingForFuel)
		{
			tracked = NearestFuel();
			trackedColor = Color.cyan;
		}
		if (!tracked && nextBase)
		{
			tracked = nextBase.transform;
			trackedColor = Color.green;
		}
		Game1.CurrentGoalColor = tracked ? trackedColor : new Color(0f, 0f, 0f, 0f);
		if (tracked) Game1.CurrentDirectionalGoal = tracked.position;
	}
}
