/*
 * Implements a landing pad that the player captures by staying in contact with it until enough
 * time has built up, then scores the landing. OnEnter records the speed of the first impact.
 * OnStaying is called for each touching contact and adds elapsed time, measuring the flat distance
 * between the pad and the player at first and at final contact. When the requirement is met, it
 * adds mission scores, fills the score sign line by line on staggered delays, and swaps scene
 * objects. A marker added in Start reports the capture state, while Update and OnGUI share a short
 * timer that shows "CAPTURING..." as progress continues.
 */
using UnityEngine;


public class PlayerInteractableCapturable : PlayerInteractable
{
	public float CaptureRequirement = 1f;
	public float AmountCaptured;

	public System.Action OnCapture;

	public GameObject[] DeactivateOnCapture;
	public GameObject[] SetActiveOnCapture;

	private float captureAnnunciatorTimer;

	void Awake ()
	{
		// Objects meant to appear only after capture start hidden and are switched on again at
		// completion.
		foreach (GameObject go in SetActiveOnCapture) {
			go.SetActive (false);
		}
	}

	void Start ()
	{
		MarkerMustBeCaptured m = gameObject.AddComponent<MarkerMustBeCaptured> ();
		// The lambda reads the fields each time it is asked, so the marker follows live progress
		// instead of a snapshot.
		m.HasBeenCaptured = () => AmountCaptured >= CaptureRequirement;
	}

	void Update ()
	{
		if (captureAnnunciatorTimer > 0) {
			captureAnnunciatorTimer -= Time.deltaTime;
		}
	}

	public override bool OnEnter (Collision collision, ContactPoint cp)
	{
		// Impacted is never cleared here, so only the first contact's speed feeds the smoothness
		// score and later bounces cannot change it.
		if (!Impacted) {
			Impacted = true;
			InitialImpactSpeed = collision.relativeVelocity.magnitude;
		}

		return true;
	}

	private onesound osLanding;

	private float InitialContactDistanceFromZero;
	private float FinalRestingDistanceFromZero;

	private bool Impacted;
	private float InitialImpactSpeed;

	public override bool OnStaying ()
	{
		if (Game1.IsRefuelEverywhere ()) {
			Game1.RefuelPlayer ();
		}

		// osLanding is never reset, so the capture-start sound plays at most once for this pad.
		if (osLanding == null) {
			osLanding = AUDIO.PlayCaptureStart ();
		}

		LandingSiteScoreWorksheet.AttachOrGet (gameObject);

		// Refuelling, the sound and the worksheet above still run after capture, but scoring can
		// happen only once because this returns first.
		if (AmountCaptured >= CaptureRequirement) {
			return false;
		}

		// Runs on the first capturing call only, because AmountCaptured becomes nonzero right
		// after it.
		if (AmountCaptured == 0) {
			Vector3 d = transform.position - Game1.pt1c.transform.position;
			d.y = 0f;
			InitialContactDistanceFromZero = d.magnitude;
		}

		AmountCaptured += Time.deltaTime;

		// With CaptureRequirement 1 and 0.02 added per call, this branch runs 49 times and
		// completion comes on the 50th. Each of those calls keeps the label up for another 0.1
		// seconds.
		if (AmountCaptured < CaptureRequirement) {
			Game1.ResetPlayerImmobileWithZeroFuelTimeTimer ();
			captureAnnunciatorTimer = 0.1f;
		} else {

			AUDIO.PlayCaptureComplete ();

			OnCapture ();

			// Rows appear at 0.25, 0.5, 0.75… seconds, with each shown row pushing the next one
			// back by delayStep.
			float t = 0.25f;
			float delayStep = 0.25f;

			{
				Vector3 d = transform.position - Game1.pt1c.transform.position;
				d.y = 0f;
				FinalRestingDistanceFromZero = d.magnitude;
			}




			// The 3D sign is used only in first-person camera mode and only when its setting is
			// on. Otherwise the on-screen box is used.
			bool use3DScoreSign = false;

			if (SETTINGS.FirstPersonCameraEnabled) {
				use3DScoreSign = DSM.SettingsUse3DScoreSign.bValue;
			}

			if (use3DScoreSign) {
				Quaternion rot = Quaternion.Euler (0f, Game1.pt1c.GetPlayerFacing (), 0f);

				Vector3 down = transform.position;
				Vector3 straight = Game1.pt1c.transform.position;

				straight.y = down.y;
				// The sign is placed at the pad's height, 2 units ahead of the player along the
				// player's facing.
				straight += rot * Vector3.forward * 2f;

				ScoreReportingSignPost p = ScoreReportingSignPost.Create (straight);
				p.transform.rotation = rot;
			} else {
				ScoreReportingOnGUIBox.Create ();
			}

			// The sign text is cleared now so that the delayed callbacks below append to empty
			// fields.
			DSM.ScoreSign1_HEADER.Value = "Trip Results";
			DSM.ScoreSign1_FOOTER.Value = string.Empty;
			DSM.ScoreSign1_LEFT.Value = string.Empty;
			DSM.ScoreSign1_RIGHT.Value = string.Empty;

			{
				// Taking the larger distance means that sliding closer after touchdown cannot
				// improve accuracy.
				float dist = Mathf.Max (InitialContactDistanceFromZero, FinalRestingDistanceFromZero);
				int score = ScoreAdvanceTable.AccuracyDistanceToScore (dist);
				// The score is added at once. Only its display is delayed, so the footer callback
				// later reads the full total.
				STATE.AddMissionScore (score);
				CallAfterDelay.Create (t, () => {
					DSM.ScoreSign1_LEFT.Value += "Accuracy:\n";
					DSM.ScoreSign1_RIGHT.Value += "+" + score.ToString () + "\n";
				});
			}

			t += delayStep;

			{
				int score = ScoreAdvanceTable.SmoothnessSpeedToScore (InitialImpactSpeed);
				STATE.AddMissionScore (score);
				CallAfterDelay.Create (t, () => {
					DSM.ScoreSign1_LEFT.Value += "Smoothness:\n";
					DSM.ScoreSign1_RIGHT.Value += "+" + score.ToString () + "\n";
				});
			}

			t += delayStep;

			// When damage is enabled, this row always appears and advances t. The Manual Ctrl and
			// Cam. Bonus rows below appear and advance t only when earned, which leaves no blank
			// gaps.
			if (Game1.DamageConfig.CanTakeDamage ()) {
				int score;
				if (ScoreAdvanceTable.GotScoreForNoDamage (out score)) {
					STATE.AddMissionScore (score);
					CallAfterDelay.Create (t, () => {
						DSM.ScoreSign1_LEFT.Value += "No Damage:\n";
						DSM.ScoreSign1_RIGHT.Value += "+" + score.ToString () + "\n";
					});
				} else {
					CallAfterDelay.Create (t, () => {
						DSM.ScoreSign1_LEFT.Value += "<color=#ff4040>Took Damage</color>\n";
						DSM.ScoreSign1_RIGHT.Value += "<color=#ff4040>+0</color>\n";
					});
				}
				t += delayStep;
			}

			{
				int score;
				if (ScoreAdvanceTable.GotScoreForNoAltitudeHold (out score)) {
					STATE.AddMissionScore (score);
					CallAfterDelay.Create (t, () => {
						DSM.ScoreSign1_LEFT.Value += "Manual Ctrl:\n";
						DSM.ScoreSign1_RIGHT.Value += "+" + score.ToString () + "\n";
					});
					t += delayStep;
				}
			}

			{
				int score;
				if (ScoreAdvanceTable.GotScoreForNoThirdPerson (out score)) {
					STATE.AddMissionScore (score);
					CallAfterDelay.Create (t, () => {
						DSM.ScoreSign1_LEFT.Value += "Cam. Bonus:\n";
						DSM.ScoreSign1_RIGHT.Value += "+" + score.ToString () + "\n";
					});
					t += delayStep;
				}
			}

			CallAfterDelay.Create (t, () => {
				DSM.ScoreSign1_FOOTER.Value = "Score: " + STATE.MissionScore.ToString ();
			});
			t += delayStep;

			// This runs after all the bonus queries so that they reflect the leg that just ended.
			ScoreAdvanceTable.ResetBonusesForNextLegOfTravel ();

			foreach (GameObject g in DeactivateOnCapture) {
				g.SetActive (false);
			}

			foreach (GameObject g in SetActiveOnCapture) {
				g.SetActive (true);
			}
		}

		return true;
	}

	private void OnGUI ()
	{
		if (captureAnnunciatorTimer > 0) {
			Rect r = MR.SR (0.2f, 0.25f, 0.6f, 0.1f);
			GUI.color = Color.green;
			GUI.Label (r, "CAPTURING...", OurStyles.LABELCJ (32));
		}
	}
}
