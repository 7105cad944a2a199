/*
 * Runs a player-controlled thruster-craft flight scene in Unity. Start builds the ship, touch
 * pads, sensors and instruments, waits for a spawn point, places the rigidbody, and hands over
 * control only when an intro camera finishes and sets the ready flag. After that, each FixedUpdate
 * reads look input, turns touch and keyboard input into thrust and torque, adds wind and
 * turbulence, writes instrument strings and colors into Datasacks, and fades accumulated impact
 * damage. Impact callbacks add damage and may call YouAreDead, which disables the component and
 * leaves only LateUpdate running for the camera. Stability level, landing and user-intent changes
 * arrive as Datasack events hooked in OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class SpaceFlightTest1 : MonoBehaviour
{
	public GameObjectCollection PossiblePlayerShips;
	public SpaceFlightEngineAndAttitudeAudio sfeaaa;
	VAButton vableft, vabcenter, vabright;
	KeyboardKeycapDisplay kkdleft, kkdright;
	const float EngineOffRequired = .2f; // time required to remove power before engines turn off
	/// <summary>
	/// Seconds that a cut-engine request has lasted while the latch holds and vertical speed is
	/// near zero; reset to 0 whenever any of those conditions stops holding.
	/// </summary>
	float EngineOffTimer;

	Transform MoteCentroid;
	/// <summary>
	/// Set once by YouAreDead; it blocks repeated death handling and makes the impact callbacks and
	/// landing checks ignore later events.
	/// </summary>
	bool YouHaveDied;
	/// <summary>
	/// Set only when the intro camera finishes; FixedUpdate, OnImpactImpulse and the impact-sensor
	/// predicates all return early until then.
	/// </summary>
	bool ready;
	/// <summary>
	/// Last applied power after gravity scaling; the jet-blast callback set up in Start returns 30
	/// times this value.
	/// </summary>
	float indicatedPower;
	Rigidbody rb;
	public static float GravityMagnitude { get { return SpaceFlightGravitySetting.Current.GravityMagnitude; } }

	/// <summary>
	/// Rebuilds the three touch pads on each call (from Start and on every orientation change),
	/// destroying any old ones first so only one set exists. The arguments split the width into a
	/// left strip of width w, a center of 1 - 2w and a right strip; with w = .35 the center gets
	/// .30. When the horizontal axis is flipped, the side rectangles swap but keep their labels, so
	/// the pitch/roll pad moves to the right.
	/// </summary>
	void CreateVABS()
	{
		if ( vableft ) {
			Destroy( vableft );
		}
		if ( vabcenter ) {
			Destroy( vabcenter );
		}
		if ( vabright ) {
			Destroy( vabright );
		}

		float w = .35f;
		float y = .4f;
		float h = .6f;

		Rect rleft = MR.SR( 0, y, w, h );
		Rect rright = MR.SR( 1f - w, y, w, h );
		if ( SETTINGS.FlipHorizontalAxis ) {
			Rect temp = rleft;
			rleft = rright;
			rright = temp;
		}

		vableft = gameObject.AddComponent<VAButton>();
		vableft.r_downable = rleft;
		vableft.doClamp = true;
		vableft.doNormalize = false;
		vableft.label = "pitch/\nroll";

		vabcenter = gameObject.AddComponent<VAButton>();
		vabcenter.r_downable = MR.SR( w, y, 1f - w * 2f, h );
		vabcenter.doClamp = true;
		vabcenter.doNormalize = false;
		vabcenter.label = "hold to look";

		vabright = gameObject.AddComponent<VAButton>();
		vabright.r_downable = rright;
		vabright.doClamp = true;
		vabright.doNormalize = false;
		vabright.label = "power/\nyaw";

		// Keycap hints are attached only when a keyboard is present, and they are centered on the
		// pads' final rectangles so they follow a flipped layout.
		if ( configure.Instance.hasKB ) {
			if ( kkdleft ) {
				Destroy( kkdleft );
			}
			if ( kkdright ) {
				Destroy( kkdright );
			}
			kkdleft = KeyboardKeycapDisplay.Attach( gameObject, vableft.r_downable.center );
			kkdleft.SetLetters( "W", "A", "S", "D" );
			kkdleft.AddAxisLettering( 3, "ROLL" );
			kkdleft.AddAxisLettering( 0, "PITCH" );

			kkdright = KeyboardKeycapDisplay.Attach( gameObject, vabright.r_downable.center );
			kkdright.SetArrowGlyph( LAZY.t2d_control_up_arrow );
			kkdright.AddAxisLettering( 1, "YAW" );
			kkdright.AddAxisLettering( 0, "POWER" );
		}
	}


	/// <summary>
	/// Clears the pad labels ten seconds later, except in tutorial mode where they stay. Each pad
	/// is checked inside the delayed callback because a later CreateVABS may have destroyed it in
	/// the meantime.
	/// </summary>
	void InitiateLabelHidingTimer()
	{
		if (DSM.GameWasStartedInTutorialMode.bValue) {
			return;
		}
		CallAfterDelay.Create( 10f, ( ) => {
			if ( vableft ) {
				vableft.label = string.Empty;
			}
			if ( vabright ) {
				vabright.label = string.Empty;
			}
			if ( vabcenter ) {
				vabcenter.label = string.Empty;
			}
		} );
	}
	/// <summary>
	/// Handles death only once. Disabling the component stops FixedUpdate and so all flight input
	/// and forcing, but a per-update callback keeps calling LateUpdate so the camera still follows
	/// the rigidbody. It then notifies audio, counts the death, records the result, flags the
	/// interruption and starts the fade-out.
	/// </summary>
	void YouAreDead( )
	{
		if ( YouHaveDied ) {
			return;
		}
		YouHaveDied = true;
		enabled = false; // stop the input processing.
		CallEveryUpdate.Create( ( ) => { LateUpdate(); } ); // a little latecomer still helps with the flight model
		sfeaaa.YouAreDead();
		AUDIO.PlayDeathDeadly();
		Statistics.SpaceFlightModeDeathCounter++;

		DSM.SpaceFlightZeroLandingGameResult.Value = "Death";
		DSM.SpaceFlightNotifyMissionInterrupted.Poke();
		PlayerType1DemiseFadeOut.Attach( gameObject );
	}


	/// <summary>
	/// Center of mass used for the STBY level, in the rigidbody's local space.
	/// </summary>
	Vector3 OriginalCage4CenterOfMass { get { return new Vector3( 0, .35f, .09f ); } }
	/// <summary>
	/// Maps the stability level to a center of mass: STBY uses the original offset, LOW the origin,
	/// and MED and HIGH move it down to y = -.25 and -.5. Values not listed leave it at zero. The
	/// method runs from Start and on every level change, and returns early if the rigidbody does
	/// not exist yet.
	/// </summary>
	void SetCenterOfMass( Datasack ds )
	{
		if ( !rb ) {
			return;
		}
		Vector3 com = Vector3.zero;

		switch ( (SpaceFlightStabilityAugmentationType)ds.iValue ) {
			case SpaceFlightStabilityAugmentationType.STBY:
				com = OriginalCage4CenterOfMass;
				break;
			case SpaceFlightStabilityAugmentationType.LOW:
				com = new Vector3( 0, 0, 0 );
				break;
			case SpaceFlightStabilityAugmentationType.MED:
				com = new Vector3( 0, -.25f, 0 );
				break;
			case SpaceFlightStabilityAugmentationType.HIGH:
				com = new Vector3( 0, -.5f, 0 );
				break;
		}
		rb.transform.Translate( Vector3.up * .005f );
		rb.centerOfMass = com;
	}

	/// <summary>
	/// Assigned in Start before ready can become true, so UpdateFlightControls, which runs only
	/// after ready, finds it set.
	/// </summary>
	public static SpaceFlightFuelConsumer FuelConsumer { get; private set; }

	/// <summary>
	/// Loads the ship list and a fresh instance of the engine audio prefab from Resources, so both
	/// exist before Start picks a ship.
	/// </summary>
	void Awake()
	{
		PossiblePlayerShips = Resources.Load<GameObjectCollection>( "SpaceFlightTest1/PossiblePlayerShips" );
		sfeaaa = Instantiate( Resources.Load<SpaceFlightEngineAndAttitudeAudio>( "SpaceFlightTest1/sfeaaa" ) );
	}

	IEnumerator Start()
	{
		// The int overload of Random.Range excludes its upper bound, so the heading is a whole
		// degree from 0 to 359.
		Game1.WindHeading = UnityEngine.Random.Range( 0, 360 );
		DSM.SpaceFlightPowerLevel.fValue = 0;
		DSM.SpaceFlightEnginePSLevel.fValue = 0;

		Game1.StartMissionTimers();
		cam = Camera.main;
		FocusWatchPauseOnDeviceOnly.Create();

		Escape esc = gameObject.AddComponent<Escape>();
		esc.NeedConfirmation = true;
		esc.NeedPauseOverlay = true;
		// Escaping flags the mission as interrupted and ends it as abandoned.
		esc.OnEscape = ( ) => {
			DSM.SpaceFlightNotifyMissionInterrupted.Poke();
			Game1.GameOver( MissionStatusType.Abandoned );
		};
		results.EnableNextButton = false;

		yield return null;

		CreateVABS();
		// On each orientation change the pads are rebuilt for the new screen shape, and their
		// labels show again for another ten seconds.
		OrientationChangeSensor.Create( transform, ( ) => {
			CreateVABS();
			InitiateLabelHidingTimer();
		} );

		Physics.gravity = Vector3.down * GravityMagnitude;

		GameObject player = new GameObject( "SpaceFlightPlayer" );
		STATE.ThePlayer = player;



		CommonStatisticsAccumulator.Attach();

		GameObject visible = null;
		// The stored selection is passed through ConstrainIndex and written back before it is used
		// to index GameObjects.
		DSM.SpaceFlightSelectedPlayerShip.iValue = PossiblePlayerShips.ConstrainIndex(DSM.SpaceFlightSelectedPlayerShip.iValue);
		{
			GameObject model = PossiblePlayerShips.GameObjects[DSM.SpaceFlightSelectedPlayerShip.iValue];
			visible = Instantiate( model );
		}

		visible.transform.SetParent( player.transform );
		GameObject nozzle = new GameObject( "Nozzle" );
		nozzle.transform.SetParent( player.transform );
		nozzle.transform.localRotation = Quaternion.Euler( 90, 0, 0 );
		nozzle.transform.localPosition = new Vector3( 0, 0, .5f );

		// The first callback follows thrust each frame as 30 times the applied power; the second
		// always returns 8.
		jetblast_feeler.Attach( nozzle.transform, ( ) => {
			return 30f * indicatedPower;
		}, ( ) => { return 8; } );


		// If the model has no child named CameraSwivel, Find returns null and the next line
		// throws. The swivel moves to the player root with identity rotation, so UpdateLookAround
		// alone sets its rotation.
		CameraSwivel = visible.transform.Find( "CameraSwivel" );
		CameraSwivel.SetParent( player.transform );
		CameraSwivel.localRotation = Quaternion.identity;

		// Returns null while the level has no spawn points, so this retries once per frame. The
		// first call that finds spawns also creates the landing sensors, and the loop then ends.
		Transform spawn = null;
		while ( spawn == null ) {
			yield return null;
			spawn = ProcessPlayerSpawnsAndObjectives( player );
		}


		// A point ten units ahead of the player anchors the motes, which are given the rigidbody
		// velocity, or zero before it exists.
		MoteCentroid = new GameObject( "MoteCentroid" ).transform;
		MoteCentroid.SetParent( player.transform );
		MoteCentroid.localPosition = Vector3.forward * 10;
		MoteSystem.Create( MoteCentroid, ( ) => { return rb ? rb.velocity : Vector3.zero; }, .3f, 2f );

		Debug.Log( "Choosing spawn named " + spawn.name );
		// Drops the spawn onto the ground. The ray starts 20 units above and reaches 100 down; on
		// a hit the player sits 2 above the hit point, otherwise the raw spawn position is used.
		// For a spawn at y = 5 over ground at y = 3, pos ends at y = 5.
		Ray ray = new Ray( spawn.position + Vector3.up * 20, Vector3.down );
		Vector3 pos = spawn.position;
		RaycastHit rch;
		if ( Physics.Raycast( ray, out rch, 100 ) ) {
			pos = rch.point + Vector3.up * 2;
		}
		player.transform.SetPositionAndRotation( pos, spawn.rotation );
		// The rigidbody is added only after positioning. Drag starts at zero and
		// UpdateStabilityAugmentation later sets it for each level.
		rb = player.AddComponent<Rigidbody>();
		rb.angularDrag = 0;
		rb.drag = 0;

		SetCenterOfMass( DSM.SpaceFlightStabilityAugmentationLevel);

		// Impulses are passed on only after the intro has finished and before death.
		GenericImpactSensor.Attach( rb, OnImpactImpulse, () => {
			if ( !ready ) {
				return false;
			}
			if ( YouHaveDied ) {
				return false;
			}
			return true;
		}, false );

		// When this sensor fires, the player records 100 damage and dies; its predicate always
		// allows it, even before ready.
		DamagePropertyImpactSensor.Attach( rb, ( ) => {
			TrackAppliedDamage( 100 );
			YouAreDead();
		}, ( ) => {
			return true;
		} );
		BumpNoiseImpactSensor.Attach( rb, ( ) => {
			if ( !ready ) {
				return false;
			}
			return true;
		} );
		FuelConsumer = SpaceFlightFuelConsumer.Attach( gameObject );

		GameObject instrumentR1 = GameObject.Find( "InstrumentR1" );
		if ( instrumentR1 ) {
			SpaceFlightAttitudeIndicator2.Create( rb, instrumentR1.transform );
		}
		GameObject instrumentR2 = GameObject.Find( "InstrumentR2" );
		if ( instrumentR2 ) {
			SpaceFlightFineLateralMotionIndicator1.Create( rb, instrumentR2.transform );
		}
		GameObject instrumentR3 = GameObject.Find( "InstrumentR3" );
		if ( instrumentR3 ) {
			SpaceFlightPowerIndicator2.Create( instrumentR3.transform );
		}

		GameObject instrumentL1 = GameObject.Find( "InstrumentL1" );
		if ( instrumentL1 ) {
			SpaceFlightVelocityReadout1.Create( instrumentL1.transform );
		}
		// Fuel gauges and the fuel HUD are built only when the fuel config uses fuel; the HUD
		// reports NORMAL whenever there is no consumer.
		if ( SpaceFlightFuelConfig.Current.DoesUseFuel() ) {
			GameObject instrumentL2 = GameObject.Find( "InstrumentL2" );
			if ( instrumentL2 ) {
				SpaceFlightFuelIndicator1.Create( instrumentL2.transform, FuelConsumer );
			}
			SpaceFlightFuelHUD.Create( () => {
				SpaceFlightFuelState state = SpaceFlightFuelState.NORMAL;
				if ( FuelConsumer ) {
					FuelConsumer.GetFuelLevelAndState( out state );
				}
				return state;
			} );
		}


		// Every flight starts with the engine unlatched.
		DSM.SpaceFlightEngineOnLatch.bValue = false;
		SpaceFlightRadarAltimeter.Create( rb );
		SpaceFlightHUD2.Create( rb );

		// The follow camera rides on the main camera, and LateUpdate drives it from the rigidbody.
		fpsf = FPSFollow.Attach( cam.gameObject, null );
		fpsf.enabled = true;
		DisableRenderersWhenPlayerNear.PlayerTransform = player.transform;

		yield return null;
		LoadingOverlay.SetActive( false );

		// Runs when the intro camera ends and is the only place ready is set, so flight, impacts
		// and instruments start here. Mission timers restart, but MissionBasesTotal is saved and
		// restored around the call so the base count survives. In tutorial mode the scene changes
		// at once to the next tutorial step.
		void OnFinishedIntroCamera( )
		{
			ready = true;
			STATE.PlayerTransform = player.transform;

			if ( !SpaceFlightMissionManager.I.IsMissionActive() ) {
				var sm = SlidingMessage.Create( "FLY AWAY TO START MISSION" );
				sm.SetDwellTime( 5f );
			}

			var n = STATE.MissionBasesTotal;
			Game1.StartMissionTimers();
			STATE.MissionBasesTotal = n;

			SpaceFlightRadar1.SupplyPlayerTransform( CameraSwivel, cam );
			InitiateLabelHidingTimer();

			DSEnableShadowsOnLight.Create();

			if(DSM.GameWasStartedInTutorialMode.bValue) {
				STATE.GotoScene("SpaceFlightNextStepTutorial", true, false);
			}
		}
		DSEnableShadowsOnLight.Create();
		IntroductoryCamera.Create( ( ) => { return cam.gameObject.transform; }, OnFinishedIntroCamera );
		PulseRedDamage.Create( ( ) => { return RedFraction; } );
		SpaceFlightDarkNightMode.ConditionallyAttach( player.transform );
	}

	/// <summary>
	/// The thrust fraction treated as hover. With the MAXIMUM finger-down mode it is 1; otherwise
	/// it is 1 divided by the control margin. A margin of 2 gives .5, and UpdateFlightControls
	/// multiplies by gravity and the margin again, so the upward force equals GravityMagnitude,
	/// which balances gravity for a body of mass 1.
	/// </summary>
	float NeutralVerticalThrust { get {
			if ( SpaceFlightEngineMode.Current.FingerDown == SpaceFlightEngineMode.FingerDownBehavior.MAXIMUM ) {
				return 1;
			} else {
				return 1f / SpaceFlightControlMargin.CurrentControlMargin;
			}
		} }
	/// <summary>
	/// Raises a key axis by 2 per second, capped at 1, and returns it, so a held key goes from 0 to
	/// full in half a second.
	/// </summary>
	float RampUp( ref float x )
	{
		x += 2 * Time.deltaTime;
		if ( x > 1 ) x = 1;
		return x;
	}
	/// <summary>
	/// Lowers a key axis by 1 per second down to the floor. With a floor of .25, a key held at 1
	/// falls back to .25 in .75 s after release, and the next press ramps from there.
	/// </summary>
	void RampDown( ref float x, float minimum = 0 )
	{
		x -= 1 * Time.deltaTime;
		if ( x < minimum ) x = minimum;
	}
	/// <summary>
	/// The engine may unlatch only while vertical speed is under .1.
	/// </summary>
	bool MeetingEngineUnlatchRequirements( )
	{
		return Mathf.Abs(rb.velocity.y) < .1f;
	}
	const float pitchAuthority = 1f;
	const float rollAuthority = 1f;
	const float yawAuthority = 1f;
	/// <summary>
	/// Turns pad and key input into force and torque each physics step. The order matters: pads are
	/// read first, keys override them, latching and the engine-off timer adjust power, the fuel
	/// consumer may cut it, filters and stability augmentation reshape the axes, and only then are
	/// forces applied.
	/// </summary>
	void UpdateFlightControls( )
	{
		RampDown( ref KeyPitch, .25f );
		RampDown( ref KeyPower, NeutralVerticalThrust );
		RampDown( ref KeyRoll, .25f );
		RampDown( ref KeyYaw, .25f );

		float pitch = 0;
		float power = 0;
		float roll = 0;
		float yaw = 0;

		if ( vableft.fingerDown ) {
			roll = -vableft.outputRaw.x;
			pitch = vableft.outputRaw.y;
		}
		// The right pad's vertical value is filtered and offset by the hover thrust, so a centered
		// finger hovers and pulling down lowers thrust.
		if ( vabright.fingerDown ) {
			power = vabright.outputRaw.y;
			power = ControlLawFunctions.ApplyFilter( power, DSM.Settings.PowerControlFilter.iValue );
			power += NeutralVerticalThrust;

			yaw = vabright.outputRaw.x;
			// Yaw has a .35 dead zone on each side, and the rest is rescaled to reach ±1 at full
			// deflection; for x = .675, yaw = (.675 - .35) / .65 = .5.
			float zone = .35f;
			if ( yaw < 0 ) {
				if ( yaw > -zone ) {
					yaw = 0;
				} else {
					yaw = ( yaw + zone ) / ( 1f - zone );
				}
			}
			else {
				if ( yaw < zone ) {
					yaw = 0;
				} else {
					yaw = ( yaw - zone ) / ( 1f - zone );
				}
			}
		}
		// Keys override the pads. When opposite keys are both held, the later check wins: right
		// over left, down over up, D over A, S over W.
		if ( Input.GetKey( KeyCode.Space ) ) {
			power = NeutralVerticalThrust;
		}
		if ( Input.GetKey( KeyCode.LeftArrow ) ) {
			yaw = -RampUp( ref KeyYaw );
		}
		if ( Input.GetKey( KeyCode.RightArrow ) ) {
			yaw = RampUp( ref KeyYaw );
		}
		if ( Input.GetKey( KeyCode.UpArrow ) ) {
			power = RampUp( ref KeyPower );
		}
		if ( Input.GetKey( KeyCode.DownArrow ) ) {
			power = -RampUp( ref KeyPower );
		}

		if ( Input.GetKey( KeyCode.A ) ) {
			roll = RampUp( ref KeyRoll );
		}
		if ( Input.GetKey( KeyCode.D ) ) {
			roll = -RampUp( ref KeyRoll );
		}
		if ( Input.GetKey( KeyCode.W ) ) {
			pitch = RampUp( ref KeyPitch );
		}
		if ( Input.GetKey( KeyCode.S ) ) {
			pitch = -RampUp( ref KeyPitch );
		}

		// With latching on, any positive power sets the latch, after which zero power becomes
		// hover thrust so the craft holds without input. Turning latching off clears the latch at
		// once.
		if ( DSM.SpaceFlightEngineOnLatch.bValue ) {
			if ( !SpaceFlightEngineMode.Current.Latching ) {
				DSM.SpaceFlightEngineOnLatch.bValue = false;
			}
			if ( power == 0 ) {
				power = NeutralVerticalThrust;
			}
		} else if ( power > 0 && SpaceFlightEngineMode.Current.Latching ) {
			DSM.SpaceFlightEngineOnLatch.bValue = true;
		}

		// Negative power only requests an engine cut. While latched and nearly still vertically,
		// it must last EngineOffRequired seconds (ten 0.02 s steps reach .2) before the latch
		// clears; otherwise the timer resets. Negative values are then clamped to 0, so thrust
		// never points down the body axis.
		if ( power < 0 ) {
			if ( DSM.SpaceFlightEngineOnLatch.bValue && MeetingEngineUnlatchRequirements() ) {
				EngineOffTimer += Time.deltaTime;
				if ( EngineOffTimer >= EngineOffRequired ) {
					DSM.SpaceFlightEngineOnLatch.bValue = false;
				}
			} else {
				EngineOffTimer = 0;
			}
			if ( power < 0 ) {
				power = 0;
			}
		} else {
			EngineOffTimer = 0;
		}

		if ( power > 1 ) {
			power = 1; // no full throttle override
		}
		float displayedPower = power;
		bool kaput=false;
		// The consumer returns the applied power, a displayed value and a kaput flag. While kaput,
		// attitude input is zeroed and FuelKaputTimer grows; UpdateInstrumentReadouts uses it to
		// end the game once the craft is also nearly still.
		power = FuelConsumer.CheckWeHaveFuel( power, out displayedPower, out kaput );
		if ( kaput ) {
			pitch = 0;
			roll = 0;
			yaw = 0;
			FuelKaputTimer += Time.deltaTime;
		} else {
			FuelKaputTimer = 0;
		}
		fpsf.NotifyCurrentPower( displayedPower );
		DSM.SpaceFlightPowerLevel.fValue = displayedPower;
		DSM.SpaceFlightEnginePSLevel.fValue = displayedPower;

		pitch = ControlLawFunctions.ApplyFilter(pitch, DSM.Settings.CyclicControlFilter.iValue );
		if ( SETTINGS.InvertPitchAxis ) {
			pitch = -pitch;
		}
		roll = ControlLawFunctions.ApplyFilter(roll, DSM.Settings.CyclicControlFilter.iValue);
		yaw = ControlLawFunctions.ApplyFilter(yaw, DSM.Settings.YawControlFilter.iValue );

		// Stability augmentation may overwrite pitch and roll and change drag; power and yaw pass
		// through unchanged.
		UpdateStabilityAugmentation( ref roll, ref pitch, ref power, ref yaw );

		sfeaaa.Pompit( displayedPower, roll, pitch, yaw );
		// Force is power times gravity times the control margin along the body's up axis. Only its
		// upward world component is reduced by the ceiling attenuation, so horizontal thrust is
		// unaffected.
		power *= GravityMagnitude;
		Vector3 f = rb.transform.up * power * SpaceFlightControlMargin.CurrentControlMargin;
		if ( f.y > 0 ) {
			f.y *= 1f - ServiceCeiling.EngineAttenuation;
		}
		rb.AddForce( f );
		rb.AddTorque( rb.transform.up * yaw * yawAuthority );
		rb.AddTorque( rb.transform.right * pitch * pitchAuthority );
		rb.AddTorque( rb.transform.forward * roll * rollAuthority );
		// Stored after gravity scaling for the jet-blast callback.
		indicatedPower = power;
	}

	const float FuelKaputTimerLimit = 3f;
	float FuelKaputTimer;
	float KeyPitch;
	float KeyPower;
	float KeyRoll;
	float KeyYaw;
	const float RampUpDownTime = 1f;
	/// <summary>
	/// Besides formatting readouts, it ends the game for fuel exhaustion once FuelKaputTimer has
	/// reached 3 s while speed squared is under .05. Any faster motion resets the timer, so a
	/// coasting craft is not ended mid-flight.
	/// </summary>
	void UpdateInstrumentReadouts( )
	{
		Vector3 vel = rb.velocity;
		float velSqrMagnitude = vel.sqrMagnitude;
		if ( velSqrMagnitude < .05f ) {
			if ( FuelKaputTimer >= FuelKaputTimerLimit ) {
				Game1.GameOver( MissionStatusType.FuelExhausted );
			}
		} else {
			FuelKaputTimer = 0;
		}
		// vel stays flattened from here on, so the warnings below use horizontal speed.
		vel.y = 0;
		float velxz = vel.magnitude;
		string vxText = velxz.ToString( "0.0" );
		string vyText = rb.velocity.y.ToString( "0.0" );

		DSM.SpaceFlightVelocityX.Value = vxText;
		DSM.SpaceFlightVelocityY.Value = vyText;

		// At a horizontal speed of 5, radar altitudes between 0 and 15 warn. A horizontal speed of
		// 2 or more inside that band keeps the Vx readout yellow.
		float heightAlarmThreshold = ( 10f + vel.magnitude ); // when to warn of being too close to ground
		bool warnVx = DSM.SpaceFlightRadarAltitude.fValue > 0 && DSM.SpaceFlightRadarAltitude.fValue < heightAlarmThreshold;
		bool foreverWarnVx = warnVx && vel.magnitude >= 2;
		const float fbrate = 6;

		// Alternates red and yellow six times a second. Inside the warning band it is used for
		// sink rates beyond 3, and sink rates from 1.5 to 3 show plain yellow.
		Color kc = ( ( Time.time * fbrate % 1f ) < .5f ) ? Color.red : Color.yellow;
		Color vyColor = Color.green;
		if ( warnVx ) {
			if ( rb.velocity.y < -1.5f ) {
				vyColor = Color.yellow;
			}
			if ( rb.velocity.y < -3f ) {
				vyColor = kc;
			}
		}

		DSM.SpaceFlightVxColor.colorValue = foreverWarnVx ? Color.yellow : Color.green;
		DSM.SpaceFlightVyColor.colorValue = vyColor;
		DSM.SpaceFlightAltColor.colorValue = warnVx ? Color.yellow : Color.green;
		string altitudeText = null;
		// With an invalid altimeter the altitude reads OFF in yellow, overriding the color set
		// just above.
		if ( DSM.SpaceFlightRadarAltitudeValid.bValue ) {
			altitudeText = DSM.SpaceFlightRadarAltitude.fValue.ToString( "0" );
		} else {
			DSM.SpaceFlightAltColor.colorValue = Color.yellow;
			altitudeText = "OFF";
		}
		DSM.SpaceFlightRadarAltimeterString.Value = altitudeText;
	}


	/// <summary>
	/// Pushes velocity toward the current wind with a force proportional to the difference, so the
	/// craft drifts until it moves with the wind; nothing is applied in calm.
	/// </summary>
	void UpdateWindEffect( )
	{
		if ( SETTINGS.WindStrength != WeatherWindStrength.CALM ) {
			Vector3 d = Game1.CurrentWind - rb.velocity;
			rb.AddForce( d * WindEffectivenessConstant );
		}
	}
	const float WindEffectivenessConstant = .006f;
	/// <summary>
	/// Turbulence is skipped while the turbulence index is 0.
	/// </summary>
	void UpdateTurbulenceDisplacement( )
	{
		if ( SETTINGS.CurrentTurbulenceIndex != 0 ) {
			rb.AddForce( Game1.CurrentTurbulenceDisplacement * TurbulenceDisplacementConstant );
		}
	}
	const float TurbulenceDisplacementConstant = .2f;
	void UpdateTurbulenceAttitude( )
	{
		if ( SETTINGS.CurrentTurbulenceIndex != 0 ) {
			rb.AddTorque( Game1.CurrentTurbulenceAttitude * TurbulenceAttitudeConstant );
		}
	}
	const float TurbulenceAttitudeConstant = .03f;

	FPSFollow fpsf;
	Camera cam;
	Transform CameraSwivel;
	/// <summary>
	/// Nothing runs until the intro camera sets ready. The rigidbody is woken each step so a
	/// resting craft still responds to forces.
	/// </summary>
	void FixedUpdate()
	{
		if ( !ready ) {
			return;
		}
		if ( rb.IsSleeping() ) {
			rb.WakeUp();
		}
		UpdateLookAround();
		UpdateFlightControls();
		UpdateWindEffect();
		UpdateTurbulenceDisplacement();
		UpdateTurbulenceAttitude();
		UpdateInstrumentReadouts();
		UpdateFadeImpactDamage();
	}
	/// <summary>
	/// Keeps running after death through the per-update callback. fpsf stays null until Start
	/// attaches it, hence the check.
	/// </summary>
	void LateUpdate()
	{
		if ( fpsf ) {
			fpsf.MyUpdateCameraPhysics( rb );

			fpsf.MyUpdatePositionAndRotation( CameraSwivel, 0, 0 );
		}
	}

	bool ApproachCamEnabled;
	const float ApproachCamDownAngle = 0;
	/// <summary>
	/// Landing turns the approach camera off and, when fuel is used and refueling applies at a base
	/// or anywhere, creates a refueler.
	/// </summary>
	void NotifyPlayerLanded( Datasack ds )
	{
		ApproachCamEnabled = false;

		if ( SpaceFlightFuelConfig.Current.DoesUseFuel() && SpaceFlightFuelConfig.Current.RefuelFullyAtBaseOrAnywhere() ) {
			SpaceFlightRefueler.Create();
		}
	}
	float ApproachCameraSlewer;
	/// <summary>
	/// Only the skip-tutorial intent is handled; it loads the new-game scene.
	/// </summary>
	void OnUserIntent( Datasack ds )
	{
		switch ( ds.Value ) {
			case "ButtonSkipTutorial": STATE.GotoScene( "jetpack_newgame", false, false ); break;
		}
	}

	/// <summary>
	/// Paired with OnDisable. Because YouAreDead disables the component, death also unhooks these
	/// three events.
	/// </summary>
	void OnEnable()
	{
		DSM.UserIntent.OnChanged += OnUserIntent;
		DSM.SpaceFlightNotifyPlayerLanded.OnChanged += NotifyPlayerLanded;
		DSM.SpaceFlightStabilityAugmentationLevel.OnChanged += SetCenterOfMass;
	}
	void OnDisable()
	{
		DSM.UserIntent.OnChanged -= OnUserIntent;
		DSM.SpaceFlightNotifyPlayerLanded.OnChanged -= NotifyPlayerLanded;
		DSM.SpaceFlightStabilityAugmentationLevel.OnChanged -= SetCenterOfMass;
	}

	const float LookBackRate = 2f;
	/// <summary>
	/// Eased look offset, turned into degrees by multiplying with LateralLook and VerticalLook.
	/// </summary>
	Vector2 LookAroundCurrent;
	const float LateralLook = 150f;
	const float VerticalLook = 70f;
	const float LookAroundSnappiness = 10f;
	const int CameraLookFilter = 1;

	/// <summary>
	/// While the center pad is held, the offset eases toward the filtered finger position by 10
	/// times deltaTime per step, with the vertical axis inverted. On release it decays toward
	/// center at LookBackRate. A release under .35 s after the press counts as a tap and toggles
	/// the approach camera, whose slewed down angle is added to the vertical look.
	/// </summary>
	void UpdateLookAround( )
	{
		if ( vabcenter.fingerDown ) {
			LookingFingerDownTime += Time.deltaTime;
			float x = vabcenter.outputRaw.x;
			float y = -vabcenter.outputRaw.y;
			x = ControlLawFunctions.ApplyFilter( x, CameraLookFilter );
			y = ControlLawFunctions.ApplyFilter( y, CameraLookFilter );
			float frac = LookAroundSnappiness * Time.deltaTime;
			LookAroundCurrent.x = Mathf.Lerp( LookAroundCurrent.x, x, frac );
			LookAroundCurrent.y = Mathf.Lerp( LookAroundCurrent.y, y, frac );
			LookPreviousFingerDown = true;
		} else {
			if ( LookPreviousFingerDown && LookingFingerDownTime < TimeConsideredTap ) {
				ApproachCamEnabled = !ApproachCamEnabled;
			}
			LookPreviousFingerDown = false;
			LookingFingerDownTime = 0;
			LookAroundCurrent -= LookAroundCurrent * LookBackRate * Time.deltaTime;
		}
		float downangle = ApproachCamEnabled ? ApproachCamDownAngle : 0;
		ApproachCameraSlewer = Mathf.Lerp( ApproachCameraSlewer, downangle, LookAroundSnappiness * Time.deltaTime );
		CameraSwivel.localRotation = Quaternion.Euler( LookAroundCurrent.y * VerticalLook + ApproachCameraSlewer, LookAroundCurrent.x * LateralLook, 0 );
		DSM.SpaceFlightApproachCameraAngleDown.fValue = downangle;
	}

	const float TimeConsideredTap = .35f;
	float LookingFingerDownTime;
	bool LookPreviousFingerDown;

	public static bool EnableDamageDebugging;
	float ImpulseDamageAccumulator;
	const float ImpulseDamageFadeRate = 2f;
	const float ImpulseDamageScale = 10f;
	/// <summary>
	/// Only the integer part counts. Values below 1 add nothing; otherwise there is one bump plus
	/// that much damage, so 12.7 adds 12.
	/// </summary>
	void TrackAppliedDamage( float damageDelta )
	{
		int idd = (int)damageDelta;
		if ( idd > 0 ) {
			STATE.MissionBumps++;
			STATE.MissionDamage += idd;
			ScoreAdvanceTable.ReportTakingDamage();
		}
	}
	float RedFraction;
	float ImpulseDamageCooldown;
	const float ImpulseDamageCooldownInterval = 2f;
	/// <summary>
	/// Clears the debug messages when the cooldown runs out. The accumulator decays by twice its
	/// value per second (1.0 loses .04 in a 0.02 s step) and snaps to zero below .01. RedFraction,
	/// the accumulator divided by the death impulse value, drives the red pulse.
	/// </summary>
	void UpdateFadeImpactDamage( )
	{
		float dt = Time.deltaTime;
		if ( ImpulseDamageCooldown > 0 ) {
			ImpulseDamageCooldown -= dt;
			if ( ImpulseDamageCooldown <= 0 ) {
				if ( smDebug1 ) {
					Destroy( smDebug1.gameObject );
				}
				smDebug1 = null;
				if ( smDebug2 ) {
					Destroy( smDebug2.gameObject );
				}
				smDebug2 = null;
				impactList = null;
			}
		}
		ImpulseDamageAccumulator -= ImpulseDamageAccumulator * ImpulseDamageFadeRate * dt;
		if ( ImpulseDamageAccumulator < .01f ) {
			ImpulseDamageAccumulator = 0;
		}
		RedFraction = ImpulseDamageAccumulator / SpaceFlightDamageConfig.Current.DeathImpulseValue;
	}
	SlidingMessage smDebug1, smDebug2;
	string impactList;
	/// <summary>
	/// Two independent death paths. The first: the body's up.y is below AngularTiltLimit at impact,
	/// when that limit is positive. The second: the accumulated impulse exceeds DeathImpulseValue.
	/// Impulses below DamageImpulseValue do nothing.
	/// </summary>
	void OnImpactImpulse( Vector3 ImpulseV3 )
	{
		if ( !ready ) {
			return;
		}
		if ( YouHaveDied ) {
			return;
		}
		bool died = false;

		SpaceFlightDamageConfig conf = SpaceFlightDamageConfig.Current;
		if ( conf.AngularTiltLimit > 0 ) {
			Vector3 up = rb.transform.up;
			if ( up.y < conf.AngularTiltLimit ) {
				died = true;
				TrackAppliedDamage( ( 1f - up.y ) * 100f );
			}
		}
		if ( conf.DeathImpulseValue > 0 ) {
			float valueDelta = ImpulseV3.magnitude;
			// Debug text gathers impulse magnitudes into one list while its message exists, and
			// starts over once the message is gone or the cooldown has cleared it.
			if ( EnableDamageDebugging ) {
				string impulseText = valueDelta.ToString( "0.0" );
				if ( !smDebug2 ) {
					impactList = null;
				}
				if ( impactList == null ) {
					impactList = impulseText;
				} else {
					impactList = impactList + ", " + impulseText;
				}
				if ( smDebug2 ) {
					smDebug2.SetMessage( impactList );
				} else {
					smDebug2 = SlidingMessage.Create( "Damage:" + impactList );
				}
			}

			// With a threshold of 2 and an impulse of 2.5, the excess .5 records 1 + 5 = 6 damage
			// and adds .5 to the accumulator, and the cooldown restarts.
			if ( valueDelta >= conf.DamageImpulseValue ) {
				valueDelta -= conf.DamageImpulseValue;
				TrackAppliedDamage( 1f + valueDelta * ImpulseDamageScale );
				ImpulseDamageCooldown = ImpulseDamageCooldownInterval;
				ImpulseDamageAccumulator += valueDelta;
				if ( EnableDamageDebugging ) {
					string strTotal = "Total Damage:" + ImpulseDamageAccumulator.ToString( "0.0" );
					if ( smDebug1 ) {
						smDebug1.SetMessage( strTotal );
					} else {
						smDebug1 = SlidingMessage.Create( strTotal );
					}
					smDebug1.SetDwellTime( ImpulseDamageCooldownInterval );
				}
				if ( ImpulseDamageAccumulator > conf.DeathImpulseValue ) {
					died = true;
				}
			}
		}
		if ( died ) {
			YouAreDead();
		}
	}

	/// <summary>
	/// A spawn without properties allows a player.
	/// </summary>
	bool CanPlacePlayerHere( Transform tr )
	{
		SpaceFlightSpawnPointProperties sfspp = tr.GetComponent<SpaceFlightSpawnPointProperties>();
		if ( sfspp && sfspp.DisallowPlayerHere ) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// A spawn without properties allows a base.
	/// </summary>
	bool CanPlaceBaseHere( Transform tr )
	{
		SpaceFlightSpawnPointProperties sfspp = tr.GetComponent<SpaceFlightSpawnPointProperties>();
		if ( sfspp && sfspp.DisallowBaseHere ) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Picks a player spawn, orients it by the level's SpawnPreferenceStrategy, and creates landing
	/// sensors at every spawn allowed to hold a base. The player stays inactive while this happens.
	/// If no spawns exist, it returns null and the player remains inactive until a later call
	/// succeeds.
	/// </summary>
	Transform ProcessPlayerSpawnsAndObjectives( GameObject player )
	{
		player.SetActive( false ); // so placing the player won't prematurely arrive
		Transform result = null;
		Transform[] spawns = SpaceFlightPlayerSpawnFinder.FindPlayerSpawns( false );
		if ( spawns.Length == 0 ) {
			return null;
		}
		// Random picks stop at the first allowed spawn; after 1024 misses the last pick is kept.
		const int SEARCH_RETRIES = 1024;
		for ( int retries = 0; retries < SEARCH_RETRIES; retries++ ) {
			int whichplayerspawn = UnityEngine.Random.Range( 0, spawns.Length );
			result = spawns[whichplayerspawn];
			if ( CanPlacePlayerHere( result ) ) {
				break;
			}
		}
		SpawnPreferenceStrategy sfsp = FindObjectOfType<SpawnPreferenceStrategy>();
		if ( sfsp ) {
			// HIGHEST1 replaces the random pick with the highest allowed spawn and faces it toward
			// the world origin: atan2(x, z) is the heading from the origin to the spawn, and
			// adding 180 turns it around. A spawn at x = 10, z = 0 gets 270. The rotation is
			// written onto the spawn transform, which Start copies to the player.
			if ( sfsp.selection.strategy == SelectionStrategy.Strategy.HIGHEST1 ) {
				float highest = 0;
				int whichhighest = -1;
				for ( int i = 0; i < spawns.Length; i++ ) {
					SpaceFlightSpawnPointProperties sfspp = spawns[i].GetComponent<SpaceFlightSpawnPointProperties>();
					if ( sfspp && sfspp.DisallowPlayerHere ) {
						continue;
					}
					if ( whichhighest == -1 ||
						spawns[i].position.y > highest ) {
						whichhighest = i;
						highest = spawns[i].position.y;
					}
				}
				Transform nresult = spawns[whichhighest];
				float angle = 360f / ( 2f * Mathf.PI ) * Mathf.Atan2( nresult.position.x, nresult.position.z );
				angle += 180f;
				nresult.rotation = Quaternion.Euler( 0, angle, 0 );
				result = nresult;
			}
			if ( sfsp.orientation.strategy == OrientationStrategy.Strategy.RANDOM ) {
				result.rotation = Quaternion.Euler( 0, UnityEngine.Random.Range( 0f, 360f ), 0 );
			}
			// NEAREST faces the chosen spawn toward the horizontally closest other spawn, plus a
			// random offset of up to 30 degrees either way. With a single spawn, no rotation is
			// set.
			if ( sfsp.orientation.strategy == OrientationStrategy.Strategy.NEAREST ) {
				int closest = -1;
				float mindist = 0;
				for ( int i = 0; i < spawns.Length; i++ ) {
					Transform tr = spawns[i];
					if ( tr != result ) {
						Vector3 toother = tr.position - result.position;
						toother.y = 0;
						float dist = toother.magnitude;
						if ( closest == -1 || dist < mindist ) {
							closest = i;
							mindist = dist;
						}
					}
				}
				if ( closest >= 0 && closest < spawns.Length ) {
					Transform nresult = spawns[closest];
					Vector3 lookv = nresult.position - result.position;
					float angle = 360f / ( 2f * Mathf.PI ) * Mathf.Atan2( lookv.x, lookv.z );
					angle += UnityEngine.Random.Range( -30, 30f );

					result.rotation = Quaternion.Euler( 0, angle, 0 );
				}
			}
		}
		for ( int i = 0; i < spawns.Length; i++ ) {
			Transform tr = spawns[i];
			IExplicitEmplacementMarker iexr = tr.GetComponent<IExplicitEmplacementMarker>();
			if ( iexr != null ) {
				iexr.Emplace();
			}
			if ( CanPlaceBaseHere( tr ) ) {
				// Each sensor tests a point 1.5 units below the player along its up axis, and a
				// landing counts only while alive and moving at under .1 (speed squared under
				// .01).
				SpaceFlightLandingSensor sfls = SpaceFlightLandingSensor.Create( tr.position, ( ) => {
					return player.transform.position + player.transform.up * ( -1.5f );
				}, () => {
					if ( YouHaveDied ) {
						return false;
					}
					if ( rb.velocity.sqrMagnitude < .01f ) {
						return true;
					}
					return false;
				} );
				if ( sfls ) {
					sfls.name += " - " + tr.name;
				}
			}
		}
		player.SetActive( true ); // needed so that player can arrive at these

		return result;
	}
	/// <summary>
	/// Gives no help to an inverted craft. STBY and LOW only zero the drag, and an unknown level is
	/// reset to MED and skipped for this step. MED and HIGH set drag and, once the nose or right
	/// wing's world y exceeds .5, replace pitch or roll with a correction that rises from .1 at .5
	/// to .5 at .6 and beyond. For forw.y = .55, parvalue is .5 and pitch becomes ±.3, with the
	/// sign taken from forw.y.
	/// </summary>
	void UpdateStabilityAugmentation( ref float roll, ref float pitch, ref float power, ref float yaw )
	{
		Vector3 forw = rb.transform.forward;
		Vector3 right = rb.transform.right;

		if ( rb.transform.up.y < 0 ) {
			// on its back, why deal with this? so people can struggle.
			return;
		}

		SpaceFlightStabilityAugmentationType levelauto =
			(SpaceFlightStabilityAugmentationType)DSM.SpaceFlightStabilityAugmentationLevel.iValue;
		float autoStart = 0;
		float autoFull = 0;
		switch ( levelauto ) {
			default:
				DSM.SpaceFlightStabilityAugmentationLevel.iValue = (int)SpaceFlightStabilityAugmentationType.MED;
				return;
			case SpaceFlightStabilityAugmentationType.STBY:
				rb.angularDrag = 0;
				rb.drag = 0;
				return;
			case SpaceFlightStabilityAugmentationType.LOW:
				rb.angularDrag = 0;
				rb.drag = 0;
				return;
			case SpaceFlightStabilityAugmentationType.MED:
				rb.angularDrag = .5f;
				rb.drag = .02f;
				autoStart = .5f;
				autoFull = .6f;
				break;
			case SpaceFlightStabilityAugmentationType.HIGH:
				rb.angularDrag = .5f;
				rb.drag = .02f;
				autoStart = .5f;
				autoFull = .6f;
				break;
		}

		if ( Mathf.Abs( forw.y ) > autoStart ) {
			float polarity = Mathf.Sign(forw.y);
			pitch = polarity * .1f;

			float parvalue = ( Mathf.Abs( forw.y ) - autoStart ) / ( autoFull - autoStart );
			pitch = polarity * Mathf.Lerp( .1f, .5f, parvalue );
		}
		if ( Mathf.Abs( right.y ) > autoStart ) {
			float polarity = -Mathf.Sign(right.y);
			roll = polarity * .1f;

			float parvalue = ( Mathf.Abs( right.y ) - autoStart ) / ( autoFull - autoStart );
			roll = polarity * Mathf.Lerp( .1f, .5f, parvalue );
		}
	}
}
