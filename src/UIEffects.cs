using UnityEngine;

public static class UIEffects
{
	public static void Wiggle(Rect r)
	{
		GUIUtility.RotateAroundPivot(Mathf.Sin(Time.time * 6f) * 3f, r.center);
	}
}
