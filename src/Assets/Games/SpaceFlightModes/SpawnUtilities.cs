using UnityEngine;

public static class SpawnUtilities
{
	const float FirstLift = 1f;
	const float MaximumLift = 2000f;

	public static bool ProgressiveLiftAndCastDown(ref Vector3 pos)
	{
		Vector3 groundNormal;
		return ProgressiveLiftAndCastDown(ref pos, out groundNormal);
	}

	// lift the cast origin ever higher until a downward ray finds the ground nearest above or below pos
	public static bool ProgressiveLiftAndCastDown(ref Vector3 pos, out Vector3 groundNormal)
	{
		groundNormal = Vector3.up;
		for (float lift = FirstLift; lift <= MaximumLift; lift *= 2f)
		{
			RaycastHit rch;
			if (Physics.Raycast(new Ray(pos + Vector3.up * lift, Vector3.down), out rch, lift * 2f))
			{
				pos = rch.point;
				groundNormal = rch.normal;
				return true;
			}
		}
		return false;
	}
}
