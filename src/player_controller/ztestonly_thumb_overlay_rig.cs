using UnityEngine;

// Joystick triggers stand for thumbs on the virtual sticks: each trigger pull puts that thumb down or lifts it.
public static class ztestonly_thumb_overlay_rig
{
	public static bool LeftActive;
	public static bool RightActive;

	public static void UpdateFromUnityInput(ref bool prevLeft, ref bool prevRight)
	{
		bool left = Input.GetAxis("Joy9") > 0.5f;
		bool right = Input.GetAxis("Joy10") > 0.5f;
		if (left && !prevLeft) LeftActive = !LeftActive;
		if (right && !prevRight) RightActive = !RightActive;
		prevLeft = left;
		prevRight = right;
	}
}
