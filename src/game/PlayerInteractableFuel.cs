/*
 * Implements a refuelling pad: each OnStaying call tries to refuel the player and, on success,
 * shows "FUELING..." for 0.1 seconds and updates the refuelling sound with the fuel fraction,
 * returning whether fuel was added.
 */
using UnityEngine;


public class PlayerInteractableFuel : PlayerInteractable
{
	private float fuelingAnnunciatorTimer;

	void Update ()
	{
		if (fuelingAnnunciatorTimer > 0) {
			fuelingAnnunciatorTimer -= Time.deltaTime;
		}
	}

	public override bool OnStaying ()
	{
		bool refueled = Game1.RefuelPlayer ();
		if (refueled) {
			fuelingAnnunciatorTimer = 0.1f;
			RefuelingSound.MyUpdate (Game1.GetPlayerFuelFraction ());
			return true;
		} else {
			return false;
		}
	}

	private void OnGUI ()
	{
		if (fuelingAnnunciatorTimer > 0) {
			Rect r = MR.SR (0.2f, 0.25f, 0.6f, 0.1f);
			GUI.color = Color.cyan;
			GUI.Label (r, "FUELING...", OurStyles.LABELCJ (32));
		}
	}
}
