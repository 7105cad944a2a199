using UnityEngine;
using System;

public class PlayerType1EngineManager : MonoBehaviour {

	Func<bool> GetFingerDown;
	Func<float> GetControlAxis;
	Func<float> GetAngleTiltedOffVertical;

	const float TiltCorrelatorScale = 0.65f;


	// Automatic modes
	public static bool AltitudeHoldEngaged;

	float CurrentNeutralPower;
	float ChangeNeutralPowerTimer;
	float InitialBlastoffTimer;
	float InitialBlastoffYGoal;

	public float[]
		VerticalScheduleDescent = new float[] { // [0] is velocity (negative is falling down), [1] is power to apply
			-3f, 1.0f,
			-2f, 0.5f,
			-1f, 0.2f,
		},
		VerticalScheduleClimb = new float[] { // [0] is velocity (positive is falling up), [1] is power to apply
			3f, -0.8f,
			2f, -0.5f,
			1f, -0.3f,
		}
		;


	public static PlayerType1EngineManager Attach(GameObject go, Func<bool> GetFingerDown, Func<float> GetControlAxis, Func<float> GetAngleTiltedOffVertical)
	{
		PlayerType1EngineManager pt1em = go.AddComponent<PlayerType1EngineManager>();
		pt1em.GetFingerDown = GetFingerDown;
		pt1em.GetControlAxis = GetControlAxis;
		pt1em.GetAngleTiltedOffVertical = GetAngleTiltedOffVertical;


		// Read in singleton info about manual mode
		Game1.InitializeAltitudeHoldAutomaticModeSettings();
		AltitudeHoldEngaged = SETTINGS.EnableAltitudeHoldAutomaticMode;


		// Try to find object where we force initial hold off
		var ffda = UnityEngine.Object.FindObjectOfType<ForceDisableAltitudeHoldInitially>();
		if (ffda) {
			AltitudeHoldEngaged = false;
		}


		return pt1em;
	}
	public void DisableAltitudeHold()
	{
		fingerDownTime = 0.0f;
		AltitudeHoldEngaged = false;
	}

	float fingerDownTime;
	bool prevFingerDown;
	float prevPowerLevel;
	public bool GetThrottleSetting(out float power)
	{
		fingerDownTime += Time.deltaTime;
		if (GetFingerDown() == false) {
			fingerDownTime = 0.0f;
		}


		power = GetControlAxis();


		// Intent to turn on the steady altitude automatic mode when you hold the finger down for half a second
		if (AltitudeHoldEngaged == false) {
			if (fingerDownTime >= 0.5f || (GetFingerDown() == true && prevFingerDown == false)) {
				AltitudeHoldEngaged = SETTINGS.EnableAltitudeHoldAutomaticMode;
				if (AltitudeHoldEngaged) {
					InitialBlastoffTimer = 2.0f;
					InitialBlastoffYGoal = transform.position.y + 1.0f;
				}
			}
		}
		if (AltitudeHoldEngaged)
		{
			ScoreAdvanceTable.ReportUsingAltitudeHold();
		}


		// Reset the state of automatic modes if you let off the throttle
		if (AltitudeHoldEngaged == true) {
			if ((GetFingerDown() == false) && (prevFingerDown == true)) {
				if (prevPowerLevel < -0.15f) {	// If this was a zero power input, continue unimpeded
					if (TimePlayerIsStationary > 0.25f) {
						AltitudeHoldEngaged = false;
					}
				}
			}
		}


		prevFingerDown = GetFingerDown();
		prevPowerLevel = power;
		if (GetFingerDown() == true) {


			power = ControlLawFunctions.ApplyFilter(power, DSM.Settings.PowerControlFilter.iValue);


			return true;
		}


		// If using some of the automatic modes, replace "power" with automatic values
		if (AltitudeHoldEngaged == true) {
			power = CurrentNeutralPower;
			power += Mathf.Sin(GetAngleTiltedOffVertical() * Mathf.Deg2Rad) * TiltCorrelatorScale;
			if (power > 1.0f) {
				power = 1.0f;
			}
			return true;
		}


		return false;
	}




	// Rigid body used for the few if's
	Rigidbody rb;
	void UpdateNeutralThrust()
	{
		// Certainly when starting automatic altitude hold, it yanks higher as if tired
		// Yes, I am aware the first part of this won't take if you turn on the mode and let off the throttle.
		if (InitialBlastoffTimer > 0f) {
			InitialBlastoffTimer -= Time.deltaTime;
			if (transform.position.y > InitialBlastoffYGoal) {
				InitialBlastoffTimer = 0f;
				CurrentNeutralPower = 0f;
				return;
			}
			CurrentNeutralPower = .2f;
			return;
		}


		if (ChangeNeutralPowerTimer > 0.0f) {
			ChangeNeutralPowerTimer -= Time.deltaTime;
		} else {
			ChangeNeutralPowerTimer = UnityEngine.Random.Range(0.4f, 0.8f);
			CurrentNeutralPower = 0.0f;


			for (int ii = 0; ii < VerticalScheduleDescent.Length; ii += 2) {
				float v = VerticalScheduleDescent[ii];
				if (rb.velocity.y < v) {
					CurrentNeutralPower = VerticalScheduleDescent[ii + 1];
					break;
				}
			}
			for (int ii = 0; ii < VerticalScheduleClimb.Length; ii += 2) {
				float v = VerticalScheduleClimb[ii];
				if (rb.velocity.y > v) {
					CurrentNeutralPower = VerticalScheduleClimb[ii + 1];
					CurrentNeutralPower /= Game1.Difficulty.GravityMultiplier;
					CurrentNeutralPower *= Game1.Difficulty.EffectiveControlMargin - 1f;
					break;
				}
			}
			


			if (CurrentNeutralPower == 0.0f) {
				CurrentNeutralPower = UnityEngine.Random.Range(-0.02f, 0.09f);
				if (rb.velocity.y > 0.0f) {
					CurrentNeutralPower = -CurrentNeutralPower;
				}
			}
		}
	}

	const float StationaryMovementThreshhold = 0.1f;
	float TimePlayerIsStationary;

	void Update()
	{
		if (!rb) {
			rb = Game1.pt1c.GetComponent<Rigidbody>();
			if (!rb) {
				return;
			}
		}


		if (Mathf.Abs(rb.velocity.sqrMagnitude) < StationaryMovementThreshhold) {
			TimePlayerIsStationary += Time.deltaTime;
		} else {
			TimePlayerIsStationary = 0.0f;
		}


		UpdateNeutralThrust();
	}
}
