/*
 * Handles the player craft's collisions, covering landing detection, interactable contacts,
 * damage, death and slow repair. OnCollisionEnter checks each contact, marking the craft landed
 * when it is hit from beneath, calling OnEnter on interactables, and killing the player at once on
 * deadly surfaces. For other contacts it works out damage from the impact speed along the contact
 * normal. OnCollisionStay forwards every contact to OnStaying, and OnCollisionExit clears landed.
 * Update repairs the accumulated damage once enough time has passed since the last hit, and
 * PulseRedDamage reads the same value through a lambda.
 */
using UnityEngine;


public class PlayerType1Colliders : MonoBehaviour
{
	private PlayerType1EngineManager p1em;
	private PlayerType1Controller pt1c;
	private PlayerType1SoundPack soundPack;
	private PulseRedDamage pulseRed;

	void Start ()
	{
		p1em = GetComponent<PlayerType1EngineManager> ();
		pt1c = GetComponent<PlayerType1Controller> ();
		soundPack = pt1c.soundPack;

		// The lambda reads PlayersCurrentAccumulatedDamage each time it is called, so the pulse
		// follows damage and repair live.
		PulseRedDamage.Create (() => Game1.DamageConfig.GetFractionOfHealth (PlayersCurrentAccumulatedDamage));
	}

	void Update ()
	{
		UpdateRepairDamage ();
	}

	void UpdateRepairDamage ()
	{
		// When damage is off, neither the timer nor repair advances.
		if (!Game1.DamageConfig.CanTakeDamage ()) {
			return;
		}

		TimeSinceDamageTaken += Time.deltaTime;

		// Repair starts only after the configured delay since the last hit, and the result is
		// clamped so it never goes below zero.
		if (TimeSinceDamageTaken > Game1.DamageConfig.TimeBeforeHealingBegins
		    	&& PlayersCurrentAccumulatedDamage > 0f) {
			PlayersCurrentAccumulatedDamage -= Game1.DamageConfig.RateOfRepair * Time.deltaTime;
			if (PlayersCurrentAccumulatedDamage < 0f) {
				PlayersCurrentAccumulatedDamage = 0f;
			}
		}
	}

	void OnCollisionStay (Collision collision)
	{
		foreach (ContactPoint cp in collision.contacts) {
			// This runs once per contact point, so an interactable touched at several points gets
			// OnStaying several times in one physics step.
			PlayerInteractable pui = cp.otherCollider.GetComponent<PlayerInteractable> ();
			if (!pui) {
				pui = cp.otherCollider.GetComponentInParent<PlayerInteractable> ();
			}
			if (pui) {
				pui.OnStaying ();
			}
		}
	}

	void OnCollisionExit (Collision collision)
	{
		pt1c.landed = false;
	}

	private float PlayersCurrentAccumulatedDamage;
	private float TimeSinceDamageTaken;

	private void TrackAppliedDamage (float damageDelta)
	{
		// Truncation means a hit worth less than 1 damage, such as 0.7, is not counted as a bump
		// or reported to scoring.
		int d = (int)damageDelta;
		if (d > 0) {
			// Record stats for scoring.
			STATE.MissionBumps++;
			STATE.MissionDamage += d;
			ScoreAdvanceTable.ReportTakingDamage ();
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		if (!enabled) {
			return;
		}
		float totalDamage = 0f;
		float maxImpactSpeed = 0f;

		foreach (ContactPoint contact in collision.contacts) {
			Vector3 relativePoint = contact.point - transform.position;
			if (relativePoint.y < 0) {
				// This counts as landing when the point lies in a cone under the centre. For
				// example, (0.3, -1, 0.2) gives 0.5 < 1, so it is landed.
				if (Mathf.Abs (relativePoint.x) + Mathf.Abs (relativePoint.z) < Mathf.Abs (relativePoint.y)) {
					pt1c.landed = true;
					EngineStop es = contact.otherCollider.GetComponent<EngineStop> ();
					if (es) {
						p1em.DisableAltitudeHold ();
					}
				}
			}

			PlayerInteractable pui = contact.otherCollider.GetComponent<PlayerInteractable> ();
			if (!pui) {
				pui = contact.otherCollider.GetComponentInParent<PlayerInteractable> ();
			}
			if (pui) {
				pui.OnEnter (collision, contact);
			}

			DamageProperties dp = contact.otherCollider.GetComponent<DamageProperties> ();

			// A deadly contact disables this component and the collider, attaches a demise effect
			// by type, sets damage to the maximum, and returns without looking at the other
			// contacts. An unknown type falls back to shaking and logs an error.
			if (dp && dp.Deadly) {
				AUDIO.PlayDeathDeadly ();
				soundPack.as_EngineRumble.Stop ();
				pt1c.sff.target = null;
				enabled = false;
				GetComponent<Collider> ().enabled = false;
				switch (dp.Deadliness) {
				case DeadlinessType.SINK:
					PlayerType1DemiseSinkIntoLava.Attach (gameObject);
					break;
				case DeadlinessType.SHAKING:
				default:
					if (dp.Deadliness != DeadlinessType.SHAKING) {
						Debug.LogError (GetType () + " - Unhandled dying type! --> " + dp.Deadliness);
					}
					PlayerType1DemiseShaking.Attach (gameObject);
					break;
				case DeadlinessType.FIRE:
					PlayerType1DemiseBurstIntoFlames.Attach (gameObject);
					break;
				}
				PlayersCurrentAccumulatedDamage = Game1.DamageConfig.MaximumDamageBeforeDeath;
				TrackAppliedDamage (Game1.DamageConfig.MaximumDamageBeforeDeath);
				return; // Player is destined to disappear in the next frame.
			}

			// Only the speed along the normal counts, so glancing contacts do little damage.
			float impactSpeed = Mathf.Abs (Vector3.Dot (collision.relativeVelocity, contact.normal));
			if (maxImpactSpeed < impactSpeed) {
				maxImpactSpeed = impactSpeed;
			}
			float effectiveDamage = 0f;
			
			// The pre-adjustment is added before the threshold test, so it can push a soft hit
			// over the threshold. The multiplier is applied after the base damage.
			if (dp) {
				impactSpeed += dp.DamageAdditivePreadjust;
			}
			if (impactSpeed >= Game1.DamageConfig.DamageThreshold) {
				effectiveDamage = Game1.DamageConfig.DamageSensitivityMultiplier * impactSpeed;
			}
			if (dp) {
				effectiveDamage *= dp.DamageMultiplier;
			}
			// Only the largest single-contact damage is kept, not the sum of all contacts.
			if (effectiveDamage > totalDamage) {
				totalDamage = effectiveDamage;
			}
		}

		if (maxImpactSpeed > 0f) {
			AUDIO.PlayBump (maxImpactSpeed);
		}

		if (totalDamage > 0f) {
			float d = 0f;
			
			// Otherwise damage acts as a high-water mark. From 10, a hit of 15 adds 5 and leaves
			// 15, while a later hit of 8 changes nothing and records 0.
			if (Game1.DamageConfig.ConsiderAllDamage) {
				d = totalDamage;
				PlayersCurrentAccumulatedDamage += totalDamage;
			} else {
				if (totalDamage > PlayersCurrentAccumulatedDamage) {
					d = totalDamage - PlayersCurrentAccumulatedDamage;
					PlayersCurrentAccumulatedDamage = totalDamage;
				}
			}
			
			TrackAppliedDamage (d);
			
			if (Game1.DamageConfig.CheckIfThisDamageIsFatal (PlayersCurrentAccumulatedDamage)) {
				AUDIO.PlayDeathDeadly ();
				PlayerType1DemiseFadeOut.Attach (gameObject);
				enabled = false;
			}
			
			// Any damaging hit restarts the delay before repair can begin.
			TimeSinceDamageTaken = 0f;
		}
	}

	void OnGUI ()
	{
		int d = (int)PlayersCurrentAccumulatedDamage;
		if (d > 0) {
			Rect r = MR.SR (0.15f, 0.01f, 0.1f, 0.05f);
			r = HUD.r_Caption (0);
			r.y += r.height;
			r.width *= 3;
			r.height *= 2;
		}
	}
}
