/*
 * Power dial: the needle turns from -135 degrees at `zero2one` 0 to 135 degrees at 1, with a
 * "POWER" caption.
 */
using UnityEngine;

public class HUD_POWER : HUD_ROOT
{

	Texture2D t2d_dial_gauge_plate;
	Texture2D t2d_dial_gauge_needle;

	const float minAngle = -135f;
	const float maxAngle = 135f;

	public float zero2one;

	public static HUD_POWER Create(int ij)
	{
		GameObject go = new GameObject("HUD_POWER.Create(" + ij + ");");
		HUD_POWER result = go.AddComponent<HUD_POWER>();
		result.ij = ij;
		result.t2d_dial_gauge_plate = Resources.Load<Texture2D>("Textures/instruments/power_plate");
		result.t2d_dial_gauge_needle = Resources.Load<Texture2D>("Textures/instruments/needle2c");
		result.r_Gauge = HUD.r_Gauge(ij);
		result.r_Caption = HUD.r_Caption(ij);
		return result;
	}

	private void OnGUI()
	{
		GUI.DrawTexture(r_Gauge, t2d_dial_gauge_plate);
        // For example, 0.5 gives 0 degrees. This angle is not clamped, so values outside 0..1 turn
        // the needle past the dial ends.
        float a = minAngle + (this.zero2one * 270.0f);
		// Resetting the matrix before and after keeps this rotation from affecting other GUI
		// drawing.
		GUI.matrix = Matrix4x4.identity;
		GUIUtility.RotateAroundPivot(a, r_Gauge.center);
		GUI.depth = -1;
		GUI.DrawTexture(r_Gauge, t2d_dial_gauge_needle);
		GUI.matrix = Matrix4x4.identity;

		GUI.Label(r_Caption, "POWER", OurStyles.LABELCJ(7));
	}
}
