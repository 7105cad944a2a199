/*
 * Temperature dial whose `Update` also writes `HUD.ShakingOffset`, which the gauge rectangle
 * getters and the backdrop add each frame. The offset is zero until `zero2one` reaches 0.92 and is
 * then a random jitter. `OnGUI` draws a warning light, the plate, a small fast spinner, the needle
 * and a "TEMP" caption.
 */
using UnityEngine;

public class HUD_TEMP : HUD_ROOT
{

	Texture2D t2d_dial_gauge_plate;
	Texture2D t2d_dial_gauge_needle;
	Texture2D t2d_high_temp_light;
	Texture2D t2d_dial_spinner;

	const float minAngle = -135f;
	const float maxAngle = 135f;

	public float zero2one;

	public const float WarningLowerFraction = 0.85f;
	public const float WarningUpperFraction = 0.92f;

	public int yarg; // N.B. not used as a gauge value

	public static HUD_TEMP Create(int ij)
	{
		GameObject go = new GameObject("HUD_TEMP.Create(" + ij + ");");
		HUD_TEMP result = go.AddComponent<HUD_TEMP>();
		result.ij = ij;
		result.t2d_dial_gauge_plate = Resources.Load<Texture2D>("Textures/instruments/temp_plate");
		result.t2d_dial_gauge_needle = Resources.Load<Texture2D>("Textures/instruments/needle2c");
		result.t2d_high_temp_light = Resources.Load<Texture2D>("Textures/instruments/high_temp_light");
		result.t2d_dial_spinner = Resources.Load<Texture2D>("Textures/instruments/spinner");
		result.r_Gauge = HUD.r_Gauge(ij);
		result.r_Caption = HUD.r_Caption(ij);
		return result;
	}

	private void Update()
	{
		// Pre-compute a shake offset that will be applied to both gauge and caption
		HUD.ShakingOffset = Vector2.zero;
		if (zero2one >= WarningUpperFraction)
		{
			// For example, 0.96 gives 0.04/0.08 = 0.5, which is capped at 0.25 and then scaled by
			// `GaugeCaption`, giving 6.25 pixels when the caption is 25. The cap takes effect from
			// 0.94 upward.
			float magnitude = ((zero2one - WarningUpperFraction) / (1f - WarningUpperFraction));
			if (magnitude >= 0.25f)
			{
				magnitude = 0.25f;
			}
			magnitude *= HUD.GaugeCaption;
			// A fresh random direction each frame makes the shake a jitter rather than a drift.
			float angle = Random.Range(0f, 2f * Mathf.PI);
			if (zero2one >= 0.93f)
			{
				yarg = 0;
			}
			HUD.ShakingOffset = new Vector2(
				Mathf.Sin(angle) * magnitude,
				Mathf.Cos(angle) * magnitude);
		}
	}

	private void OnGUI()
	{

		// The caller promises to constrain zero2one to 0 .. 1 inclusively.
		float a = 0f;

		bool flash = true;

		// Above 0.85 the light is steady yellow. Above 0.92 it turns red and flashes three times a
		// second, lit for half of each cycle.
		if (zero2one > WarningLowerFraction)
		{
			GUI.color = Color.yellow;
			if (zero2one > WarningUpperFraction)
			{
				GUI.color = Color.red;
				flash = (Time.time * 3f) - Mathf.Floor(Time.time * 3f) > 0.5f;
			}
			if (flash)
			{
				GUI.DrawTexture(
					r_Gauge,
					t2d_high_temp_light
				);
			}
		}

		GUI.color = Color.white;
		GUI.DrawTexture(r_Gauge, t2d_dial_gauge_plate);

		// The spinner makes 50 full turns over 0..1, so a change of 0.01 turns it 180 degrees.
		a = zero2one * 360f * 50f;
		Rect rSpinner = r_Gauge;
		rSpinner.size /= 4f;
		// The spinner is a quarter of the gauge size and sits one spinner height along +y from the
		// gauge centre, which is downward in GUI coordinates.
		rSpinner.center = r_Gauge.center + Vector2.up * (rSpinner.height * 1f);
		GUI.matrix = Matrix4x4.identity;
		GUIUtility.RotateAroundPivot(a, rSpinner.center);
		GUI.DrawTexture(rSpinner, t2d_dial_spinner);
		GUI.matrix = Matrix4x4.identity;

        a = minAngle + (zero2one * 270f);
        if (a < minAngle)
        {
            a = minAngle;
        }
        if (a > maxAngle)
        {
            a = maxAngle;
        }
		// After this shift, 0 points at -180 degrees and 1 points at 90 degrees.
		a -= 45f; // dial gauge plate is oriented nailed down as it were

		GUI.matrix = Matrix4x4.identity;
		GUIUtility.RotateAroundPivot(a, r_Gauge.center);
		GUI.depth = -1;
		GUI.DrawTexture(r_Gauge, t2d_dial_gauge_needle);
		GUI.matrix = Matrix4x4.identity;


		GUI.Label(r_Caption, "TEMP", OurStyles.LABELCJ(7));
	}
}
