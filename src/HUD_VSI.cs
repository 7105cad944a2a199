/*
 * Vertical speed dial driven by `one2one`, with 0 pointing at -90 degrees. The needle moves 270
 * degrees per unit and saturates at ±0.5.
 */
using UnityEngine;

public class HUD_VSI : HUD_ROOT
{

	Texture2D t2d_dial_gauge_plate;
	Texture2D t2d_dial_gauge_needle;

	const float minAngle = -135f;
	const float maxAngle = 135f;

	public float one2one;

	public static HUD_VSI Create(int ij)
	{
		GameObject go = new GameObject("HUD_VSI.Create(" + ij + ");");
		HUD_VSI result = go.AddComponent<HUD_VSI>();
		result.ij = ij;
		result.t2d_dial_gauge_plate = Resources.Load<Texture2D>("Textures/instruments/vsi_plate");
		result.t2d_dial_gauge_needle = Resources.Load<Texture2D>("Textures/instruments/needle2c");
		result.r_Gauge = HUD.r_Gauge(ij);
		result.r_Caption = HUD.r_Caption(ij);
		return result;
	}

	private void OnGUI()
	{
		GUI.DrawTexture(r_Gauge, t2d_dial_gauge_plate);
        float a = (this.one2one * 270.0f);
        if (a < minAngle)
        {
            a = minAngle;
        }
        if (a > maxAngle)
        {
            a = maxAngle;
        }
		// For example, 0 gives -90, 0.5 gives 45, and -0.5 or less gives -225.
		a -= 90;
		GUI.matrix = Matrix4x4.identity;
		GUIUtility.RotateAroundPivot(a, r_Gauge.center);
		GUI.depth = -1;
		GUI.DrawTexture(r_Gauge, t2d_dial_gauge_needle);
		GUI.matrix = Matrix4x4.identity;

		GUI.Label(r_Caption, "V.S.I.", OurStyles.LABELCJ(7));
	}
}
