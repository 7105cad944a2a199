using System;
using UnityEngine;

// An arrow on the screen that points, seen from above with the player's heading up, from origin to goal; distance under it.
public class DirectionalSpatialArrowIndicator : MonoBehaviour
{
	Vector3 screenFraction;
	Func<float> headingDeg;
	Func<Vector3> origin, goal;
	Func<Color> color;

	public static DirectionalSpatialArrowIndicator Create(Vector3 screenFraction, Func<float> headingDeg, Func<Vector3> origin, Func<Vector3> goal, Func<Color> color)
	{
		var dsai = new GameObject("DirectionalSpatialArrowIndicator.Create();").AddComponent<DirectionalSpatialArrowIndicator>();
		dsai.screenFraction = screenFraction;
		dsai.headingDeg = headingDeg;
		dsai.origin = origin;
		dsai.goal = goal;
		dsai.color = color;
		return dsai;
	}

	void OnGUI()
	{
		Color c = color();
		if (c.a <= 0f) return;
		Vector3 delta = goal() - origin();
		float angle = Mathf.Atan2(delta.x, delta.z) * Mathf.Rad2Deg + headingDeg();
		float s = MR.MINAXIS * 0.12f;
		Rect r = new Rect(0, 0, s, s);
		r.center = new Vector2(Screen.width * screenFraction.x, Screen.height * screenFraction.y);
		GUI.color = c;
		Matrix4x4 m = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle, r.center);
		GUI.DrawTexture(r, LAZY.t2d_control_up_arrow);
		GUI.matrix = m;
		delta.y = 0f;
		r.y += s;
		r.height = s * 0.4f;
		GUI.Label(r, string.Format("{0}m", (int)delta.magnitude), OurStyles.LABELCJ(12));
		GUI.color = Color.white;
	}
}
