/*
 * A landing pad that, on the player's first contact, measures horizontal offset and contact
 * speeds, awards fuel and points scaled down by contact speed, and shows the results as timed
 * on-screen lines. OnEnter trips the pad and starts ProcessLandingHere. That coroutine logs the
 * values, runs DisplayLandingInformation to completion, and then polls until the player is more
 * than 50 units away horizontally before resetting the pad. The tripped flag blocks repeat awards
 * and swaps renderer materials, and OnEnable clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ScoreSensitiveLandingPad : PlayerInteractable
{
	bool	_tripped;
	bool	tripped
	{
		get { return _tripped; }
		// Each assignment also repaints every listed renderer: MaterialOff while tripped,
		// MaterialOn otherwise.
		set
		{
			_tripped = value;
			foreach (var r in RenderersToChange)
			{
				r.material = tripped ? MaterialOff : MaterialOn;
			}
		}
	}
	public Material MaterialOn;
	public Material	MaterialOff;
	public Renderer[] RenderersToChange;
	
	void InternalReset()
	{
		tripped = false;
	}
	void OnEnable()
	{
		InternalReset();
	}

	int	pointsAward;
	float	distance;
	float	normalSpeed, lateralSpeed;
	Vector3	lateralDistance;
	float	fuelAward;

	public override bool OnEnter(Collision collision, ContactPoint cp)
	{
		// Once tripped, further contacts do nothing until the reset.
		if (tripped)
		{
			return false;
		}
		if (Game1.pt1c)
		{
			tripped = true;
			Vector3 prv = collision.relativeVelocity;
			lateralDistance = Game1.pt1c.transform.position - transform.position;
			// Flattening the offset to the horizontal plane keeps height above the pad out of the
			// distance.
			lateralDistance.y = 0f;
			distance = lateralDistance.magnitude;
			normalSpeed = Vector3.Dot(prv, cp.normal);
			lateralSpeed = 0f;
			// What remains of the squared relative speed after removing the normal component is
			// the lateral part; a zero or negative remainder leaves lateralSpeed at 0 instead of
			// taking Sqrt of it.
			float horizontalSpeedSquared = prv.sqrMagnitude - normalSpeed * normalSpeed;
			if (horizontalSpeedSquared > 0f)
			{
				lateralSpeed = Mathf.Sqrt(horizontalSpeedSquared);
			}
			
			// For example, normalSpeed 2 gives 1/(1+1) = 0.5, which means 50 points and half of
			// MaxFuelQuantity; a contact speed of 0 gives 100 points and a full tank.
			fuelAward = 1f / (1f + normalSpeed * 0.5f);
			pointsAward = (int)(fuelAward * 100f);
			fuelAward *= Game1.FuelConfig.MaxFuelQuantity;

			StartCoroutine(Game1.pt1c.AwardFuelCoRo(fuelAward, 1f));
			StartCoroutine(ProcessLandingHere());
		}
		else
		{
			Debug.LogError(GetType() + ".OnStaying(): there is no player!");
		}
		return false;
	}
	
	IEnumerator ProcessLandingHere()
	{
		Debug.Log(GetType() + ".ProcessLandingHere(): distance is " + distance);
		Debug.Log(GetType() + ".ProcessLandingHere(): normalSpeed is " + normalSpeed);
		Debug.Log(GetType() + ".ProcessLandingHere(): lateralSpeed is " + lateralSpeed);
		Debug.Log(GetType() + ".ProcessLandingHere(): fuelAward is " + fuelAward);
		yield return StartCoroutine(DisplayLandingInformation());
		StartCoroutine(AutomaticResetOnPlayerDistance());
	}
	
	List<string> ToDisplay;
	float ytop = 0.2f;
	float yspacing = 0.06f;
	const float timeGap = 0.2f;
	
	IEnumerator DisplayLandingInformation()
	{
		ToDisplay = new List<string>();
		ToDisplay.Add("LANDED!");
		yield return new WaitForSeconds(timeGap);
		ToDisplay.Add(string.Format("Points Awarded: {0}", pointsAward));
		// The points are added to the mission score at the moment their line appears.
		STATE.AddMissionScore(pointsAward);
		yield return new WaitForSeconds(timeGap);
		ToDisplay.Add(string.Format("Distance: {0:0.0}m", distance));
		yield return new WaitForSeconds(timeGap);
		ToDisplay.Add(string.Format("Contact Speed: {0:0.0}m/s", normalSpeed));
		yield return new WaitForSeconds(timeGap);
		ToDisplay.Add(string.Format("Lateral Speed: {0:0.0}m/s", lateralSpeed));
		yield return new WaitForSeconds(timeGap);
		ToDisplay.Add(string.Format("Fuel Awarded: {0:0.0}kg", fuelAward));
		// The finished list stays visible for 2 seconds, and clearing it hides the display in
		// OnGUI.
		yield return new WaitForSeconds(2f);
		ToDisplay = null;
	}
	
	IEnumerator AutomaticResetOnPlayerDistance()
	{
		while (true)
		{
			if (Game1.pt1c)
			{
				Vector3 lateralDistance = Game1.pt1c.transform.position - transform.position;
				lateralDistance.y = 0f;
				float distance = lateralDistance.magnitude;
				if (distance > 50f)
				{
					InternalReset();
					yield break;
				}
			}
			// Polls at a random 0.5 to 1.5 second interval instead of every frame.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
		}
	}
	
	void OnGUI()
	{
		if (ToDisplay == null)
		{
			return;
		}
		for (int i = 0; i < ToDisplay.Count; i++)
		{
			// Line i is placed yspacing lower than the one before, e.g. the sixth line at 0.2 + 5
			// × 0.06 = 0.5.
			Rect r = MR.SR(timeGap, ytop + i * yspacing, 0.6f, 0.08f);
			GUI.Label(r, ToDisplay[i], OurStyles.LABELCJ(14));
		}
	}
}
