using UnityEngine;

public class HUD_FUEL : HUD_ROOT
{

	Texture2D t2d_dial_gauge_plate;
	Texture2D t2d_dial_gauge_needle;
	Texture2D t2d_low_fuel_light;

	/// <summary>
	/// The needle sweeps 270 degrees: zero2one 0 gives -135 and 1 gives 135, before the plate
	/// offset below.
	/// </summary>
	const float minAngle = -135f;
	const float maxAngle = 135f;

	public float zero2one;

	public const float WarningUpperFraction = 0.33333f; //1f / 3f;
	public const float WarningLowerFraction = 0.16667f; //0.5f * WarningUpperFraction;

	bool fingerDown;
	bool fingerDownNext;
	int fingerId;
	float beganTouchTime;
	bool jettison;
	const float JettisonHoldTime = 0.5f;

	public static HUD_FUEL Create(int ij)
	{
		GameObject go = new GameObject("HUD_FUEL.Create(" + ij + ");");
		HUD_FUEL result = go.AddComponent<HUD_FUEL>();
		result.ij = ij;
		result.t2d_dial_gauge_plate = Resources.Load<Texture2D>("Textures/instruments/fuel_plate");
		result.t2d_dial_gauge_needle = Resources.Load<Texture2D>("Textures/instruments/needle2c");
		result.t2d_low_fuel_light = Resources.Load<Texture2D>("Textures/instruments/low_fuel_light");
		result.r_Gauge = HUD.r_Gauge(ij);
		result.r_Caption = HUD.r_Caption(ij);
		return result;
	}

	private void OnGUI()
	{
		bool flash = true;

		// Yellow below a third of a tank. Below a sixth it turns red and blinks.
		if (zero2one < WarningUpperFraction)
		{
			GUI.color = Color.yellow;
			if (zero2one < WarningLowerFraction)
			{
				GUI.color = Color.red;
				// True for the upper half of each third of a second, so the light blinks three
				// times a second.
				flash = (Time.time * 3f) - Mathf.Floor(Time.time * 3f) > 0.5f;
			}
			if (flash)
			{
				GUI.DrawTexture(
					r_Gauge,
					t2d_low_fuel_light
				);
			}
		}

		GUI.color = Color.white;
		GUI.DrawTexture(r_Gauge, t2d_dial_gauge_plate);

        // For example, 0.5 gives 0, which the offset turns into -45. Values outside 0..1 pin at
        // the dial ends.
        float a = minAngle + (this.zero2one * 270.0f);
        if (a < minAngle)
        {
            a = minAngle;
        }
        if (a > maxAngle)
        {
            a = maxAngle;
        }
		a -= 45; // dial gauge plate is oriented nailed down as it were

		// Reset before rotating so this rotation does not stack on another gauge's. Reset after so
		// the caption draws upright.
		GUI.matrix = Matrix4x4.identity;
		GUIUtility.RotateAroundPivot(a, r_Gauge.center);
		GUI.depth = -1;
		GUI.DrawTexture(r_Gauge, t2d_dial_gauge_needle);
		GUI.matrix = Matrix4x4.identity;


		GUI.Label(r_Caption, "FUEL", OurStyles.LABELCJ(7));

		OnGUI_Jettison();
	}

	private void Update()
	{
		// Cleared every frame, so the warning label shows only on frames where JettisonFuel
		// returned true.
		jettison = false;

		// The entire fuel gauge hud element is a touch rectangle.
		bool fingerDownNext = false;

		// Get pixels
		Rect pixelSpace = r_Entire;

		MicroTouch[] microTouches = MicroTouch.GatherMicroTouches();
		foreach (MicroTouch touch in microTouches)
		{
			// Get Unity-style rectangle, with inverted y
			Vector2 flipPosition = new Vector2(touch.position.x, Screen.height - touch.position.y);
			
			// Is it the tapping touch?
			if (pixelSpace.Contains(flipPosition))
			{
				// Only a new touch inside the gauge starts tracking, and only when no finger is
				// tracked already. Other fingers are ignored.
				if (!fingerDown && touch.phase == TouchPhase.Began)
				{
					beganTouchTime = Time.time;
					fingerDown = true;
					fingerDownNext = true;
					fingerId = touch.fingerId;
				}
			}


			// Once tracked, the finger keeps the press alive even after sliding off the gauge.
			if (fingerDown)
			{
				if (touch.fingerId == fingerId)
				{
					if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
					{
						// The finger was lifted; this identifier is no longer valid.
					}
					else
					{
						fingerDownNext = true;
					}
				}
			}
		}

		// Check for a tap-up event
		if (fingerDown && (!fingerDownNext) && ((Time.time - beganTouchTime) < JettisonHoldTime) && Game1.pt1c)
		{
			// This a single tap; fill the tank
			// (Report this to PlayerType1Controller)
			Game1.pt1c.TappedOnFuelGageQuickly();
		}

		// Update status
		this.fingerDown = fingerDownNext;

		// Jettison notifications starting at 0.5 second hold
		if (fingerDown)
		{
			// Holding for 0.5 s or longer calls JettisonFuel on every frame of the hold. Releasing
			// sooner counts as a tap instead.
			if ((Time.time - beganTouchTime) < JettisonHoldTime)
			{
				// No action yet
			}
			else
			{
				// Try to jettison now and repeatedly as spec'd
				jettison = Game1.JettisonFuel();
			}
		}
	}

	private void OnGUI_Jettison()
	{
		if (jettison)
		{
			Rect r = MR.SR(0.3f, 0f, 0.4f, 0.05f);
			// Places the label just under the gauge and its caption.
			r.y = r_Entire.yMax;
			GUI.color = (((Time.time*3f) % 1f) < 0.5f) ? Color.yellow : Color.red;
			GUI.Label(r, "FUEL JETTISON!", OurStyles.LABELCJ(10));
		}
	}
}
