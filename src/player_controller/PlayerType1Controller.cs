/*
 * Builds and flies the player's hovering craft. The static Create factory assembles a physics
 * capsule, visible geometry, engine particles, a shadow, camera rigs, a touch toggle and HUD
 * gauges, then calls ManualStart to wire the input sources and the engine manager. Each physics
 * step, FixedUpdate reads the two virtual stick buttons, tilts a gimbal that aims the thrust,
 * applies yaw torques, ramps thrust toward the engine manager's throttle, burns fuel, and drives
 * the gauges and warning sounds. Update handles camera toggling and the sink-rate warning, and
 * LateUpdate places the first-person camera after physics has run. Fuel lives in
 * CurrentFuelQuantity, which the award, refuel and jettison methods change from outside.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerType1Controller : MonoBehaviour
{
	public PlayerType1SoundPack soundPack { get; private set; }
	const float sinkrateCooldown = 5f;
	float sinkrateHeat;
	/// <summary>
	/// Plays the sink-rate warning when the craft descends faster than 10 units per second, at most
	/// once per sinkrateCooldown seconds while the descent continues. When damage is off the method
	/// returns early, so the cooldown does not count down during that time either.
	/// </summary>
	void UpdateSinkrateAudio()
	{
		if(false == Game1.DamageConfig.CanTakeDamage())	return;
		if(sinkrateHeat>0) sinkrateHeat -= Time.deltaTime;
		if(rb.velocity.y<-10 && sinkrateHeat<=0)
		{
			sinkrateHeat = sinkrateCooldown;
			AUDIO.PlaySinkrateWarning();
		}
	}

	/// <summary>
	/// ThrusterMax is gravity's magnitude times the control margin. For example, gravity 9.81 and a
	/// margin of 1.5 give 14.715. Acceleration and deceleration also equal ThrusterMax, so thrust
	/// can slew from zero to full in one second.
	/// </summary>
	float ControlMargin { get { return Game1.Difficulty.EffectiveControlMargin; } }
	float ThrusterAcceleration { get { return ThrusterMax; } }
	float ThrusterDeceleration { get { return ThrusterMax; } }
	float LevelThrust { get { return Physics.gravity.magnitude; } }
	float ThrusterMax { get { return LevelThrust * ControlMargin; } }

	/// <summary>
	/// ThrusterFraction is ThrusterOutput divided by ThrusterMax, from 0 to 1. It sets the
	/// jet-blast length and the thrust-proportional fuel burn.
	/// </summary>
	float ThrusterFraction;
	float ThrusterOutput;
	float ForwardAirspeed;

	/// <summary>
	/// Forward airspeed between 8 and 20 maps linearly onto 0 to 1 before it is scaled by 1.2 for
	/// yaw coupling; speeds above 20 are not capped.
	/// </summary>
	const float AirspeedMinimumForYawCoupling = 8f;
	const float AirspeedMaximumForYawCoupling = 20f;
	const float TranslateToYawCouplingRate = 1.2f;
	const float MaxPitchAngle = 60f;
	const float MaxRollAngle = 60f;
	const float DampedSnappiness = 1f;
	/// <summary>
	/// Lags finalRollAngle at DampedSnappiness per second. It feeds the first-person camera roll
	/// and the engine manager's tilt magnitude.
	/// </summary>
	float DampedRollAngle;

	float PitchAngle;

	/// <summary>
	/// RollFractionForFPS also serves as the roll deadband for the airspeed-to-yaw coupling in
	/// FixedUpdate.
	/// </summary>
	const float PitchFractionForFPS = 0.25f;
	const float RollFractionForFPS = 0.25f;
	const float PitchFractionFor3rdPerson = 0.3f;
	const float RollFractionFor3rdPerson = 0.3f;
	float CurrentFuelQuantity;

	Transform trGimbal;
	Transform trVisible;
	ParticleSystem ps;
	Light glowLight;
	PlayerType1EngineManager p1em;

	CamGroundAvoidance cga;
	public SmoothFollowCS sff { get; private set; }
	FPSFollow fpsf;
	CamLookingDown cld;
	Rigidbody rb;
	Rect r_toggleCamera;
	TouchReleaseButton trb_toggleCamera;
	Camera cam;
	public void StopAllMotion()
	{
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
	}
	/// <summary>
	/// Returns a point two units ahead of the craft along its facing.
	/// </summary>
	public Vector3 GetAttentionPoint()
	{
		return transform.position + transform.forward*2f;
	}
	Transform MoteCentroid;
	/// <summary>
	/// Order matters: the rigidbody, particle system, cameras and button must exist before
	/// ManualStart, because its closures and attachments use them. X and Z rotation are frozen so
	/// the body stays upright. Visible tilt comes only from the gimbal and model rotations set each
	/// step.
	/// </summary>
	public static PlayerType1Controller Create()
	{
		var pt1c = GameObject.CreatePrimitive(PrimitiveType.Capsule).AddComponent<PlayerType1Controller>();
		// The capsule keeps its collider but loses its renderer, so trVisible supplies the look
		// while the capsule does the colliding.
		Destroy( pt1c.GetComponent<Renderer>() );

		pt1c.rb = pt1c.gameObject.AddComponent<Rigidbody>();
		pt1c.rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		pt1c.rb.angularDrag = 10f;
		pt1c.rb.drag = 0.2f;

		var lookAtPoint = new GameObject("LookAtPoint");
		lookAtPoint.transform.SetParent(pt1c.transform);
		// The follow camera targets this point two units below the craft's centre.
		lookAtPoint.transform.localPosition = Vector3.down*2f;

		var trGimbal = new GameObject("Gimbal").transform;
		trGimbal.SetParent(pt1c.transform);
		pt1c.trGimbal = trGimbal;

		var trVisible = PlayerType1GeometryFactory.CreateGeometryFuncs[SETTINGS.playerShipType](SETTINGS.playerShipBodyTexture).transform;
		trVisible.SetParent(pt1c.transform);

		// Only the capsule should collide, so the generated model's collider is removed.
		Destroy( trVisible.GetComponent<Collider>() );
		pt1c.trVisible = trVisible;

		var engineAttachPoint = new GameObject("EngineAttachPoint");
		engineAttachPoint.transform.SetParent(trVisible);
		engineAttachPoint.transform.localPosition = Vector3.down*1;

		var goPrefab = Resources.Load<GameObject>("Prefabs/engine2local");
		var engineBlast = GameObject.Instantiate(goPrefab);
		var ps = engineBlast.transform.GetChild(0).GetComponent<ParticleSystem>();
		ps.transform.SetParent(engineAttachPoint.transform);
		ps.transform.localPosition = Vector3.zero;
		ps.transform.localPosition = Vector3.up*0.5f + Vector3.back*0.25f;
		pt1c.ps = ps;
		// Emission starts off and is only enabled in FixedUpdate when the engine manager reports a
		// throttle setting.
		var psem_off = ps.emission;
		psem_off.enabled = false;

		var pfShadowProjector = Resources.Load<GameObject>("Prefabs/BlobShadowProjector/BlobShadowProjector");
		var shadowGO = GameObject.Instantiate(pfShadowProjector);
		shadowGO.transform.SetParent(pt1c.transform);
		shadowGO.transform.localPosition = Vector3.down*0.6f;

		pt1c.glowLight = null;

		var goMoteCentroid = new GameObject("MoteCentroid");
		var trMoteCentroid = goMoteCentroid.transform;
		pt1c.MoteCentroid = trMoteCentroid;
		{
			trMoteCentroid.SetParent(pt1c.transform);
			// The velocity lambda checks that the controller and its rigidbody still exist,
			// returning zero after either is destroyed.
			MoteSystem.Create(trMoteCentroid, ()=>(pt1c ? (pt1c.rb ? pt1c.rb.velocity : Vector3.zero) : Vector3.zero), 1f, 1f);
		}

		pt1c.cam = Camera.main;

		var sff = pt1c.cam.gameObject.AddComponent<SmoothFollowCS>();
		pt1c.sff = sff;
		sff.target = lookAtPoint.transform;
		sff.heightDamping = 20f;
		sff.distance = 15f;
		// The follow camera is driven in the fixed step so it moves in lockstep with the physics
		// body.
		sff.UseFixed = true;
		sff.UseUpdate = false;
		{
			// accumulateOffset is shared by both closures. The ground-avoidance callback eases it
			// toward the reported offset at 20 per second and raises the follow height by it,
			// while GetDistance shortens the follow distance by the same amount.
			float height = sff.height;
			float accumulateOffset = 0f;
			sff.GetDistance = ()=>(MR.LS?10:15) - accumulateOffset;
			pt1c.cga = CamGroundAvoidance.Attach(pt1c.cam.gameObject, (o)=>{
				accumulateOffset = Mathf.Lerp( accumulateOffset, o, 20f*Time.deltaTime);
				sff.height = height + accumulateOffset;
			});
		}

		var fpsPrefab = Resources.Load<GameObject>("");
		var fpsf = FPSFollow.Attach(pt1c.cam.gameObject, fpsPrefab);
		pt1c.fpsf = fpsf;
		fpsf.enabled = false;

		pt1c.cld = CamLookingDown.Create();
		pt1c.cld.SetEnab(false);

		// The rectangle is read through a lambda so the button sees the value that
		// OnGUI_ToggleCamera recomputes each GUI pass.
		pt1c.trb_toggleCamera = TouchReleaseButton.Create(pt1c.gameObject, ()=>pt1c.r_toggleCamera, ()=>{
			AUDIO.PlayAccept();
			pt1c.ToggleFirstPersonCamera();
		});

		pt1c.CreateFlightInstruments();

		// The craft starts 10 units up and is then moved to the next player spawn point.
		pt1c.transform.position = Vector3.up * 10f;
		Game1.PlayerSpawns.MoveMeToNextPoint(pt1c.transform);

		// if we're in a guest scene, find the spawnpoint for guest ships, teleport this ship to one, and destroy that spawnpoint.
		GuestScenePlayerSpawnPoint[] gsa = Object.FindObjectsOfType<GuestScenePlayerSpawnPoint>();
		if(gsa!=null && gsa.Length>0)
		{
			// Random.Range with int arguments excludes the upper bound, so any index of the array
			// can be chosen.
			GuestScenePlayerSpawnPoint tgtGuestSpawnPoint = gsa[Random.Range(0, gsa.Length)];
			tgtGuestSpawnPoint.TeleportPlayerHere(pt1c);
			Destroy(tgtGuestSpawnPoint);
		}

		pt1c.ManualStart();
		pt1c.gameObject.AddComponent<PlayerType1Colliders>();

		if(SETTINGS.CreateApproachCamera)
		{
			ApproachCamera.Create();
		}
		
		// The whole hierarchy goes on the "player" layer, which the first-person view culls. The
		// shadow is then put back on layer 0 so it stays visible in that view.
		MyLayers.SetLayerRecursively(pt1c.gameObject, "player");
		MyLayers.SetLayerRecursively(shadowGO, 0);
		return pt1c;
	}
	/// <summary>
	/// Uses the right stick unless horizontal axes are flipped. When yaw is disabled, only the x
	/// axis of the shared button is zeroed, so power on the same stick's y axis keeps its value.
	/// </summary>
	public VAButton VABYAW
	{
		get
		{
			var mybab = SETTINGS.FlipHorizontalAxis ? _vableft : _vabright;
			if(Game1.DisableYaw)
			{
				mybab.output.x = 0f;
				mybab.outputRaw.x = 0f;
			}
			return mybab;
		}
	}
	public VAButton VABROLL
	{
		get
		{
			var mybab = SETTINGS.FlipHorizontalAxis ? _vabright : _vableft;
			if(Game1.DisableRoll)
			{
				mybab.output.x = 0f;
				mybab.outputRaw.x = 0f;
			}
			return mybab;
		}
	}
	/// <summary>
	/// A disabled power axis is forced to -1, the bottom of the stick, rather than to the centre.
	/// </summary>
	public VAButton VABPOWER
	{
		get
		{
			var mybab = SETTINGS.FlipVerticalAxis ? _vableft : _vabright;
			if(Game1.DisablePower)
			{
				mybab.output.y = -1f;
				mybab.outputRaw.y = -1f;
			}
			return mybab;
		}
	}
	public VAButton VABPITCH
	{
		get
		{
			var mybab = SETTINGS.FlipVerticalAxis ? _vabright : _vableft;
			if(Game1.DisablePitch)
			{
				mybab.output.y = 0f;
				mybab.outputRaw.y = 0f;
			}
			return mybab;
		}
	}
	public VAButton _vableft;
	public VAButton _vabright;

	KeyboardKeycapDisplay kkdleft;
	KeyboardKeycapDisplay kkdright;
	/// <summary>
	/// Builds a stick caption. For example, the left stick with no flips calls GetLabels(false,
	/// false) and gets "PITCH / ROLL", while the right stick gets "POWER / YAW".
	/// </summary>
	string GetLabels(bool antiV, bool antiH)
	{
		return (antiV?"POWER":"PITCH") + " / " + (antiH?"YAW":"ROLL");
	}
	/// <summary>
	/// Called again whenever the screen orientation changes, so any previous buttons and keycap
	/// displays are destroyed before new ones are added. Each stick covers half the screen width
	/// and three quarters of its height, starting a quarter of the height in.
	/// </summary>
	void CreateVabs()
	{
		if(_vableft)
		{
			Destroy(_vableft);
		}
		if(_vabright)
		{
			Destroy(_vabright);
		}

		float sw = Screen.width * 0.5f;
		float sh = Screen.height * 0.75f;

		_vableft = gameObject.AddComponent<VAButton>();
		HideMeOnPauseOverlay.AttachOnlyOne(_vableft.gameObject);
		_vableft.r_downable = new Rect(0f, Screen.height - sh, sw, sh);
		_vableft.GetLabel = ()=>GetLabels(SETTINGS.FlipVerticalAxis,SETTINGS.FlipHorizontalAxis);
		_vableft.doClamp = true;
		_vableft.doNormalize = false;

		_vabright = gameObject.AddComponent<VAButton>();
		HideMeOnPauseOverlay.AttachOnlyOne(_vabright.gameObject);
		_vabright.r_downable = new Rect(Screen.width - sw, Screen.height - sh, sw, sh);
		_vabright.GetLabel = ()=>GetLabels(!SETTINGS.FlipVerticalAxis, !SETTINGS.FlipHorizontalAxis);
		_vabright.doClamp = true;
		_vabright.doNormalize = false;

		if(UnitySingleton<configure>.Instance.hasKB)
		{
			if(kkdleft)	Destroy(kkdleft);
			if(kkdright)	Destroy(kkdright);

			kkdleft = KeyboardKeycapDisplay.Attach(gameObject, _vableft.r_downable.center);
			kkdleft.SetLetters (new string[]{"W","A","S","D"});
			kkdleft.AddAxisLettering (3, "ROLL");
			kkdleft.AddAxisLettering (0, "PITCH");

			kkdright = KeyboardKeycapDisplay.Attach(gameObject, _vabright.r_downable.center);
			kkdright.SetArrowGlyph(LAZY.t2d_control_up_arrow);
			kkdright.AddAxisLettering (1, "YAW");
			kkdright.AddAxisLettering (0, "POWER");
		}
	}

	/// <summary>
	/// The engine rumble starts looping at zero volume; FixedUpdate sets its volume and pitch from
	/// the thrust output.
	/// </summary>
	void ManualStart()
	{
		name = "PlayerType1Controller";
		soundPack = PlayerType1SoundPack.Create();
		soundPack.as_EngineRumble.loop = true;
		soundPack.as_EngineRumble.volume = 0f;
		soundPack.as_EngineRumble.Play();

		CreateVabs();
		// Orientation changes rebuild both the stick buttons and the gauges, since their
		// rectangles depend on screen size.
		OrientationChangeSensor.Create(transform, ()=>{ CreateVabs(); CreateFlightInstruments(); } );

		// add the jet blast feeler to the ps object, not the transform, so it changes with it.
		jetblast_feeler.Attach(ps.transform, ()=>ThrusterOutput, ()=>{
			// The blast length runs from 3 at zero thrust to 6 at full thrust.
			return 3f + 3f * ThrusterFraction;
		} );


		if(UnitySingleton<configure>.Instance.CanUseKeyboardOrJoystick)
		{
			// A settings flag chooses between fixed WASD and arrow keys or named Unity input axes
			// for driving the two virtual sticks.
			if(DSM.SettingsJamKeyboardVsJoystick.bValue)
			{
				var bak1 = gameObject.AddComponent<KeyboardJam1>();
				HideMeOnPauseOverlay.AttachOnlyOne(bak1.gameObject);
				bak1.vabToJamFunc=()=>_vableft;
				bak1.labelText = "W\nA S D";
				bak1.keycode_up=KeyCode.W;
				bak1.keycode_down=KeyCode.S;
				bak1.keycode_left=KeyCode.A;
				bak1.keycode_right=KeyCode.D;

				var bak2 = gameObject.AddComponent<KeyboardJam1>();
				HideMeOnPauseOverlay.AttachOnlyOne(bak2.gameObject);
				bak2.vabToJamFunc=()=>_vabright;
				bak2.labelText = "cursor\nkeys /\nrshift";
				bak2.keycode_up=KeyCode.UpArrow;
				bak2.keycode_down=KeyCode.DownArrow;
				bak2.keycode_left=KeyCode.LeftArrow;
				bak2.keycode_right=KeyCode.RightArrow;
				bak2.keycode_center= KeyCode.RightShift;
			}
			else
			{
				var script1drive = gameObject.AddComponent<UnityInputJam1>();
				HideMeOnPauseOverlay.AttachOnlyOne(script1drive.gameObject);
				script1drive.vabToJamFunc=()=>_vableft;
				script1drive.Horizontal = "Horizontal";
				script1drive.Vertical = "Vertical";

				var script2drive = gameObject.AddComponent<UnityInputJam1>();
				HideMeOnPauseOverlay.AttachOnlyOne(script2drive.gameObject);
				script2drive.vabToJamFunc=()=>_vabright;
				script2drive.Horizontal = "Joy3";
				script2drive.Vertical = "Joy4";

				if(DSM.SettingsEnableThumbOverlayRig.bValue)
				{
					// These locals live on inside the per-frame closure, which passes them by
					// reference so trigger state carries across frames.
					bool PrevLeftTrigger = false;
					bool PrevRightTrigger = false;

					var tortest = ThumbOverlayRig.Create();
					tortest.GetAlphaLeft = ()=>ztestonly_thumb_overlay_rig.LeftActive?1f:0;
					tortest.GetAlphaRight = ()=>ztestonly_thumb_overlay_rig.RightActive?1f:0;
					tortest.GetPositionLeft = ()=>_vableft.GetFingerCenter();
					tortest.GetPositionRight = ()=>_vabright.GetFingerCenter();

					script1drive.ExplicitlySuppliedFingerDown = ()=>ztestonly_thumb_overlay_rig.LeftActive;
					script2drive.ExplicitlySuppliedFingerDown = ()=>ztestonly_thumb_overlay_rig.RightActive;
					CallEveryUpdate.Create(()=>{
						ztestonly_thumb_overlay_rig.UpdateFromUnityInput(ref PrevLeftTrigger, ref PrevRightTrigger);
					});
				}
			}
		}

		// The engine manager reads three values through lambdas: whether the power stick is held,
		// its raw y, and the tilt magnitude. For example, a roll of 30 and a pitch of 40 give 50.
		p1em = PlayerType1EngineManager.Attach(this.gameObject, ()=>VABPOWER.fingerDown, ()=>VABPOWER.outputRaw.y, ()=>Mathf.Sqrt(DampedRollAngle * DampedRollAngle + PitchAngle * PitchAngle));

		SetFullFuel();
		UpdateEnforceFirstThirdPersonAvailability();
	}
	public void SetFullFuel()
	{
		CurrentFuelQuantity = Game1.FuelConfig.MaxFuelQuantity;
	}
	/// <summary>
	/// Adds fuel and clamps at capacity, returning true once the tank is full. For example, with a
	/// capacity of 100, current 95 plus 10 becomes 100 and returns true. Negative amounts are not
	/// clamped at zero.
	/// </summary>
	public bool AwardFuel(float amount)
	{
		float cff = CurrentFuelQuantity + amount;
		bool retval = false;
		if( cff >= Game1.FuelConfig.MaxFuelQuantity )
		{
			retval = true;
			cff = Game1.FuelConfig.MaxFuelQuantity;
		}
		CurrentFuelQuantity = cff;
		return retval;
	}
	/// <summary>
	/// Spreads the award over awardTime at amount/awardTime per second and stops early once the
	/// tank fills. The final call adds whatever frame timing left over. For example, 30 over 2
	/// seconds gives 15 per second. When awardTime is zero, the loop never runs and the whole
	/// amount arrives at once.
	/// </summary>
	public IEnumerator AwardFuelCoRo(float amount, float awardTime)
	{
		float amountAwarded = 0;
		for(float t=0f;t<awardTime;t += Time.deltaTime)
		{
			float amountPart = amount * Time.deltaTime / awardTime;
			amountAwarded += amountPart;
			if( AwardFuel(amountPart) ) yield break;
			yield return null;
		}
		AwardFuel(amount - amountAwarded);
	}

	float PersistentTorque;
	const float TorqueSnappiness = 2f;
	const float TorqueMultiplier = 60f;
	const float TorqueReducer = 30f;
	const float YawDeadbandMinimum = 0.5f;
	const float YawReductionAmount = 0.5f;
	const float LeanToYawCouplingMinimum = 0.25f;

	/// <summary>
	/// Pushes the airborne craft toward the wind's velocity with force proportional to the
	/// difference. For example, a wind of 5 on x with the craft at rest gives a force of 0.25.
	/// </summary>
	void UpdateWindEffect()
	{
		if(!landed)
		{
			Vector3 forceRelativeToShip = Game1.CurrentWind - rb.velocity;
			forceRelativeToShip *= WindEffectivenessConstant;
			rb.AddForce(forceRelativeToShip);
		}
	}
	const float WindEffectivenessConstant = 0.05f;
	void UpdateTurbulenceEffect()
	{
		if(!landed)
		{
			Vector3 pushForce = Game1.CurrentTurbulenceDisplacement;
			rb.AddForce(pushForce);
		}
	}
	/// <summary>
	/// Cleared in FixedUpdate as soon as the speed exceeds 0.1 while landed; while it is set, pitch
	/// and roll input are zeroed.
	/// </summary>
	public bool landed;

	/// <summary>
	/// Counts how long the craft has sat nearly still with an empty tank. It resets whenever fuel
	/// is above zero.
	/// </summary>
	float ImmobileWithZeroFuelTime;
	const float SqrMinimumMotion = 0.1f;

	public float GetPlayerFacing()
	{
		return transform.eulerAngles.y;
	}
	public float GetPlayerFuelFraction()
	{
		return CurrentFuelQuantity / Game1.FuelConfig.MaxFuelQuantity;
	}

	void FixedUpdate()
	{
		MoteCentroid.localPosition = SETTINGS.FirstPersonCameraEnabled ? Vector3.forward * 10f : Vector3.zero;

		// Wakes the body if it has gone to sleep, so it keeps being simulated each step.
		if( rb.IsSleeping())
		{
			rb.WakeUp();
		}
		if(landed)
		if(rb.velocity.magnitude > SqrMinimumMotion)
		{
			landed = false;
		}
		{
			// With an empty tank, altitude hold is turned off and both sticks are released. A
			// squared speed under 0.1 (speed below about 0.32) held for more than one second ends
			// the game.
			if(CurrentFuelQuantity <= 0)
			{
				p1em.DisableAltitudeHold();
				_vableft.fingerDown = false;
				_vabright.fingerDown = false;

				if(rb.velocity.sqrMagnitude < SqrMinimumMotion )
				{
					ImmobileWithZeroFuelTime += Time.deltaTime;
					const float TimeToConsiderImmobile = 1f;
					if(ImmobileWithZeroFuelTime > TimeToConsiderImmobile)
					{
						Game1.GameOver(MissionStatusType.FuelExhausted);
					}
				}
			}
			else ImmobileWithZeroFuelTime = 0f;

			// pitch
			float cyclic_y_output = VABPITCH.output.y;
			// Pitch input is inverted if set, filtered, given the forward trim only while a finger
			// is down, and zeroed when landed. It then becomes degrees, for example 0.5 times 60
			// gives 30.
			if(SETTINGS.InvertPitchAxis) cyclic_y_output = -cyclic_y_output;
			cyclic_y_output = ControlLawFunctions.ApplyFilter(cyclic_y_output, DSM.Settings.CyclicControlFilter.iValue);
			if(VABPITCH.fingerDown) cyclic_y_output += SETTINGS.NeutralPitchForwardTrim;
			if(landed)
			{
				cyclic_y_output = 0f;
			}
			PitchAngle = MaxPitchAngle * cyclic_y_output;

			// roll
			float cyclic_x_output = VABROLL.output.x;
			cyclic_x_output = ControlLawFunctions.ApplyFilter(cyclic_x_output, DSM.Settings.CyclicControlFilter.iValue);
			if(landed)
			{
				cyclic_x_output = 0f;
			}
			float finalRollAngle = -MaxRollAngle * cyclic_x_output;

			// The gimbal carries the full tilt and aims the thrust, while the visible model shows
			// only 30 percent of it. For example, a pitch of 30 shows as 9 degrees.
			trGimbal.localRotation = Quaternion.Euler(PitchAngle, 0f, finalRollAngle);
			trVisible.localRotation = Quaternion.Euler(PitchAngle*PitchFractionFor3rdPerson, 0f, finalRollAngle*RollFractionFor3rdPerson);

			Vector3 airVelocity = rb.velocity;
			airVelocity.y = 0f;
			Vector3 ap2d = transform.forward;
			ap2d.y = 0f;
			// Forward airspeed is the horizontal velocity projected onto the horizontal facing; it
			// is negative when moving backward, so its absolute value is used.
			ForwardAirspeed = Vector3.Dot(airVelocity, ap2d);
			float abs_ForwardAirspeed = Mathf.Abs(ForwardAirspeed);

			float roll_relative_to_wind_control_setting = VABROLL.output.x;
			// Roll within 0.25 of centre gives no coupling, and the rest is rescaled so 0.25 to 1
			// maps onto 0 to 1. For example, 0.625 becomes (0.625 - 0.25) / 0.75 = 0.5.
			if( Mathf.Abs(roll_relative_to_wind_control_setting) > RollFractionForFPS)
			{
				roll_relative_to_wind_control_setting = (roll_relative_to_wind_control_setting - Mathf.Sign(roll_relative_to_wind_control_setting) * RollFractionForFPS) / (1f - RollFractionForFPS);
			}
			else
			{
				roll_relative_to_wind_control_setting = 0f;
			}

			float yawofforwardair = 0f;
			// Banking at speed adds yaw torque. For example, at speed 14 the factor is (14 - 8) /
			// 12 = 0.5, times 1.2 gives 0.6, and times a roll setting of 0.5 gives a torque of
			// 0.3.
			if(abs_ForwardAirspeed > AirspeedMinimumForYawCoupling)
			{
				yawofforwardair = (abs_ForwardAirspeed - AirspeedMinimumForYawCoupling) / (AirspeedMaximumForYawCoupling - AirspeedMinimumForYawCoupling);
			}
			yawofforwardair *= TranslateToYawCouplingRate;

			yawofforwardair *= roll_relative_to_wind_control_setting;

			rb.AddTorque(Vector3.up * yawofforwardair);

			DampedRollAngle = Mathf.Lerp(DampedRollAngle, finalRollAngle, Time.deltaTime * DampedSnappiness);

			// Yaw has a 0.5 deadband rescaled to 0 to 1, so 0.75 becomes 0.5. Torque is divided
			// down by the current spin: 0.5 times 60 at 0.1 rad/s gives 30 / (1 + 3) = 7.5.
			// PersistentTorque then eases toward that value at 2 per second.
			if(Mathf.Abs(VABYAW.output.x) >= 0.5)
			{
				float deadbandYaw = (VABYAW.output.x - 0.5f*Mathf.Sign(VABYAW.output.x)) / 0.5f;
				deadbandYaw = ControlLawFunctions.ApplyFilter(deadbandYaw, DSM.Settings.YawControlFilter.iValue);
				float applyTorque = deadbandYaw * TorqueMultiplier / (1f + Mathf.Abs(rb.angularVelocity.y) * TorqueReducer);
				PersistentTorque = Mathf.Lerp(PersistentTorque, applyTorque, TorqueSnappiness * Time.deltaTime);
				rb.AddTorque(Vector3.up * PersistentTorque);
			}
			else
			{
				// Without yaw input, the stored torque decays. Any spin above 0.3 rad/s is opposed
				// by a torque of twice the spin rate.
				PersistentTorque = Mathf.Lerp(PersistentTorque, 0f, TorqueSnappiness * Time.deltaTime);

				//kill rotation in yaw dof when no input
				if(Mathf.Abs(rb.angularVelocity.y) > 0.3f)
				{
					float deYawTorque = rb.angularVelocity.y * 2f;
					rb.AddTorque(Vector3.down * deYawTorque);
				}
			}

			// engine control
			float ThrottleVirtualSetting = 0f, fscaling = 0f;
			// When the engine manager reports no setting, emission goes off and fscaling stays 0,
			// so thrust ramps down. Otherwise the setting maps -1, 0 and 1 onto 0, level-flight
			// fraction and full thrust. For example, a margin of 2 gives a level fraction of 0.5,
			// so a setting of 0.5 gives 0.75 and -0.5 gives 0.25.
			if(p1em.GetThrottleSetting(out ThrottleVirtualSetting))
			{
				float fractionForLevelFlight = LevelThrust / ThrusterMax;

				if(ThrottleVirtualSetting > 0f)
				{
					fscaling = fractionForLevelFlight + ThrottleVirtualSetting * (1f - fractionForLevelFlight);
				}
				else
				{
					fscaling = (1f + ThrottleVirtualSetting) * fractionForLevelFlight;
				}

				var psem = ps.emission;
				psem.enabled = true;
				var rot = psem.rateOverTime;
				rot.constant = 600f*fscaling;
				psem.rateOverTime = rot;
				// Skipped while glowLight is null; Create leaves it null.
				if(glowLight)
				{
					glowLight.range = 2f + 7f * fscaling;
					glowLight.enabled = fscaling > SqrMinimumMotion;
					glowLight.color = new Color( 
						                   0.8f+0.2f*Mathf.Sin(Time.time * 16f), 
						                   0.8f+0.2f*Mathf.Sin(Time.time * 25f), 
						                   0.5f+0.3f*Mathf.Sin(Time.time * 3f));
				}
			}
			else
			{
				var psem = ps.emission;
				psem.enabled = false;
				if(glowLight)
				{
					glowLight.enabled = false;
				}
			}

			// Output moves toward ThrusterMax times fscaling at ThrusterMax per second and is
			// clamped so it never overshoots. For example, with a maximum of 15 and fscaling 0.5,
			// it reaches 7.5 from zero in half a second.
			if(fscaling > ThrusterOutput / ThrusterMax)
			{
				ThrusterOutput += ThrusterAcceleration * Time.fixedDeltaTime;
				if(ThrusterOutput >= ThrusterMax*fscaling) ThrusterOutput = ThrusterMax*fscaling;
			}
			else
			{
				ThrusterOutput -= ThrusterDeceleration * Time.fixedDeltaTime;
				if(ThrusterOutput <= ThrusterMax*fscaling) ThrusterOutput = ThrusterMax*fscaling;
			}

			ThrusterFraction = ThrusterOutput / ThrusterMax;

			fpsf.NotifyCurrentPower(ThrottleVirtualSetting * 2f);

			// Each step burns idle fuel plus fuel proportional to thrust, and both add to the
			// mission total. fuelPre makes the exhausted message appear only on the step that
			// crosses to empty.
			float fuelPre = CurrentFuelQuantity;
			{
				float iburn = Game1.FuelConfig.IdleFuelUse * Time.deltaTime;
				CurrentFuelQuantity -= iburn;
				STATE.MissionFuelBurn += iburn;
			}
			{
				float ta = ThrusterFraction * Game1.FuelConfig.FuelBurnRate * Time.fixedDeltaTime;
				CurrentFuelQuantity -= ta;
				STATE.MissionFuelBurn += ta;
			}

			if(CurrentFuelQuantity < 0f)
			{
				CurrentFuelQuantity = 0f;
				if(fuelPre > 0f)
				{
					var sm = SlidingMessage.CreateBad("FUEL EXHAUSTED!");
					sm.SetDwellTime(3.5f);
				}
			}

			UpdateWindEffect();
			UpdateTurbulenceEffect();

			// Rumble volume is 0.3 times the thrust fraction, cut by up to 70 percent by engine
			// attenuation. Pitch runs from 0.2 to 6.7 and is floored at 0.1.
			soundPack.as_EngineRumble.volume = SETTINGS.ENGVolume * (0.3f * ThrusterOutput) / ThrusterMax * (1f - ServiceCeiling.EngineAttenuation * 0.7f);
			float pitchOfEngine = 0.2f + 6.5f * ThrusterOutput / ThrusterMax;
			if(pitchOfEngine<SqrMinimumMotion)pitchOfEngine = SqrMinimumMotion;
			soundPack.as_EngineRumble.pitch = pitchOfEngine;

			// Attenuation at 1 removes all thrust. Temperature eases toward the squared thrust
			// fraction at a quarter per second. Above 0.92 it scales force down linearly to zero
			// at 1, so 0.96 halves the force.
			float ForceActive = ThrusterOutput * (1f - ServiceCeiling.EngineAttenuation);
			bool IsOvertemping = false;
			if(SETTINGS.EnableEngineTemperature)
			{
				float TUTemp = ThrusterOutput / ThrusterMax;
				TUTemp *= TUTemp;
				float TempTransitionFraction = Time.deltaTime * 0.25f;
				hud_temp.zero2one = Mathf.Lerp(hud_temp.zero2one, TUTemp, TempTransitionFraction);
				float OvertempThreshold = 0.92f;
				if(hud_temp.zero2one>=OvertempThreshold)
				{
					IsOvertemping = true;
					float fa = (hud_temp.zero2one - OvertempThreshold)/(1f-OvertempThreshold);
					ForceActive *= (1f-fa);
				}
			}
			UpdateOvertempWarning(IsOvertemping);
			// Thrust points along the gimbal's up axis after the body's yaw, so tilting the gimbal
			// turns part of the lift into horizontal push.
			rb.AddForce(transform.localRotation * trGimbal.localRotation * Vector3.up * ForceActive);

			// The vertical-speed gauge is scaled so that a speed of -25 reads -1.
			hud_vsi.one2one = rb.velocity.y * 0.04f;
			hud_power.zero2one = ThrusterOutput / ThrusterMax;
			hud_fuel.zero2one = CurrentFuelQuantity/Game1.FuelConfig.MaxFuelQuantity;
			UpdateFuelStateWarnings(hud_fuel.zero2one);
		}

		// After forces are applied, rotation is reset to yaw only, which keeps the body level
		// whatever torques acted.
		float retainYRotation = rb.rotation.eulerAngles.y;
		rb.MoveRotation(Quaternion.Euler(0f, retainYRotation, 0f));

		// Camera components are re-enabled or disabled every step to match the current view
		// setting.
		CameraControls();
	}
	public void ResetPlayerImmobileWithZeroFuelTimeTimer()
	{
		ImmobileWithZeroFuelTime = 0;
	}
	/// <summary>
	/// Refills the tank at capacity divided by the refuel time, with the time floored at one
	/// second. For example, 100 over 4 seconds gives 25 per second.
	/// </summary>
	float RefuelingRate { get { float tt = Game1.FuelConfig.TimeToFullyRefuel; if(tt < 1f) tt = 1f; return Game1.FuelConfig.MaxFuelQuantity / tt; } }
	/// <summary>
	/// Adds one frame's share of fuel without exceeding capacity. It returns true while more than
	/// one unit was missing before this step.
	/// </summary>
	public bool Refuel()
	{
		float remaining = Game1.FuelConfig.MaxFuelQuantity - CurrentFuelQuantity;
		float increment = RefuelingRate*Time.deltaTime;
		if(increment >= remaining) increment = remaining;
		CurrentFuelQuantity += increment;
		if(CurrentFuelQuantity > Game1.FuelConfig.MaxFuelQuantity)
		{
			CurrentFuelQuantity = Game1.FuelConfig.MaxFuelQuantity;
		}
		float fuelToCompleteRefuel = 1f;
		return remaining > fuelToCompleteRefuel;
	}
	float JettisonRate { get { return Game1.FuelConfig.MaxFuelQuantity / JettisonTime; } }
	const float JettisonTime = 5f;
	/// <summary>
	/// Dumps fuel at a full tank per 5 seconds but never below a reserve of one-sixth of capacity,
	/// returning false at or below that reserve. For example, a capacity of 100 with 50 held is
	/// 33.3 above the reserve; at 20 per second and a step of 0.02, it dumps 0.4 and returns true.
	/// </summary>
	public bool Jettison()
	{
		float cfq = CurrentFuelQuantity;
		cfq -= Game1.FuelConfig.MaxFuelQuantity * 0.16667f;
	
		if(cfq <= 0)
		{
			return false;
		}
		float increment = JettisonRate * Time.deltaTime;
		if(increment >= cfq) increment = cfq;
		CurrentFuelQuantity -= increment;
		return increment > SqrMinimumMotion;
	}
	bool usefps
	{
		get
		{
			return SETTINGS.FirstPersonCameraEnabled;
		}
	}
	/// <summary>
	/// First person hides the "player" layer through the culling mask, while third person sets a
	/// mask covering layers 0 to 15. Third-person use is reported on every call.
	/// </summary>
	void CameraControls()
	{
		bool usethirdperson = !usefps;
		sff.enabled = usethirdperson;
		cga.enabled = usethirdperson;
		fpsf.enabled = usefps;
		cld.SetEnab(usefps);
		if(usefps)
		{
			cam.cullingMask = ~(1 << (LayerMask.NameToLayer("player")));
		}
		if(usethirdperson)
		{
			cam.cullingMask = 65535;
			ScoreAdvanceTable.ReportUsingThirdPersonCamera();
		}
	}
	float PersistentFPSPitch;
	const float PitchSnappiness = 2f;
	/// <summary>
	/// Runs after physics so the first-person camera follows the integrated pose. Pitch is smoothed
	/// at 2 per second, and the camera gets 25 percent of the pitch and of the damped roll.
	/// </summary>
	void LateUpdate()
	{
		if(usefps)
		{
			float fpsPitch = (PitchAngle * PitchFractionForFPS);
			PersistentFPSPitch = Mathf.Lerp(PersistentFPSPitch, fpsPitch, PitchSnappiness*Time.deltaTime);
			fpsf.MyUpdateCameraPhysics(rb);
			fpsf.MyUpdatePositionAndRotation(transform, PersistentFPSPitch, DampedRollAngle * RollFractionForFPS);
			cld.MyUpdate(transform, PersistentFPSPitch);
		}
	}

	/// <summary>
	/// Flips the shared view setting; switching to third person recomputes the follow camera at
	/// once.
	/// </summary>
	void ToggleFirstPersonCamera()
	{
		SETTINGS.FirstPersonCameraEnabled = !SETTINGS.FirstPersonCameraEnabled;

		if( false == SETTINGS.FirstPersonCameraEnabled ) // we've switched to third person
		{
			sff.Calculate(true);
		}
	}
	/// <summary>
	/// Toggles only when the requested mode differs from the current one.
	/// </summary>
	void SetFirstPersonCamera(bool onoff)
	{
		if( onoff != SETTINGS.FirstPersonCameraEnabled )
		{
			ToggleFirstPersonCamera();
		}
	}
	/// <summary>
	/// Places the camera for the current mode on demand, using the stored smoothed pitch without
	/// advancing it.
	/// </summary>
	public void UpdateCamera()
	{
		if(SETTINGS.FirstPersonCameraEnabled)
		{
			fpsf.MyUpdateCameraPhysics(rb);
			fpsf.MyUpdatePositionAndRotation(transform, PersistentFPSPitch, DampedRollAngle * RollFractionForFPS);
			cld.MyUpdate(transform, PersistentFPSPitch);
		}
		else
		{
			sff.Calculate(true);
		}
	}
	/// <summary>
	/// If third person is unavailable, first person is forced; if first person is unavailable,
	/// third person is forced. If neither is available, the second check wins and third person
	/// results.
	/// </summary>
	void UpdateEnforceFirstThirdPersonAvailability()
	{
		if(Game1.Cameramode.ThirdPersonAvailable == false)
		{
			SetFirstPersonCamera(true);	
		}
		if(Game1.Cameramode.FirstPersonAvailable == false)
		{
			SetFirstPersonCamera(false);	
		}
	}
	/// <summary>
	/// Publishes the player transform every frame, then handles the C key, the touch toggle, mode
	/// enforcement and the sink-rate warning.
	/// </summary>
	void Update()
	{
		STATE.PlayerTransform = transform;
		if(Input.GetKeyDown(KeyCode.C))
		{
			ToggleFirstPersonCamera();
		}

		trb_toggleCamera.ProcessTouches(MicroTouch.GatherMicroTouches());

		UpdateEnforceFirstThirdPersonAvailability();
		UpdateSinkrateAudio();
	}
	/// <summary>
	/// While a warning is sounding and not muted, a tap mutes it. Otherwise the tap flips whether
	/// the point-of-interest marker shows fuel when fuel is low.
	/// </summary>
	public void TappedOnFuelGageQuickly()
	{
		bool stateMuted = DSM.FuelWarningMuted.bValue;
		bool stateSearching = DSM.POIShowFuelWhenLow.bValue;
		if(CurrentFuelWarningLevel>0 && false==stateMuted)
		{
			DSM.FuelWarningMuted.bValue = true;
			SlidingMessage.Create("Fuel warning muted");
		}
		else
		if(!stateSearching)
		{
			DSM.POIShowFuelWhenLow.bValue = true;
			SlidingMessage.Create("POI marker shows fuel when low");
		}
		else
		{
			DSM.POIShowFuelWhenLow.bValue = false;
			SlidingMessage.Create("POI marker normal when fuel low");
		}
	}
	int CurrentFuelWarningLevel;
	/// <summary>
	/// Level 2 applies below the lower fraction and level 1 below the upper fraction. An empty tank
	/// and a tank above the upper fraction both give level 0. The mute is cleared whenever the
	/// level changes, so muting lasts only for the current level.
	/// </summary>
	void UpdateFuelStateWarnings(float fraction)
	{
		if(!soundPack) return;
		int PreviousFuelWarningLevel = CurrentFuelWarningLevel;
		CurrentFuelWarningLevel = 0;
		if(fraction>0)
		{
			if(fraction < HUD_FUEL.WarningLowerFraction)
			{
				CurrentFuelWarningLevel = 2;
			}
			else
			if(fraction < HUD_FUEL.WarningUpperFraction)
			{
				CurrentFuelWarningLevel = 1;
			}
		}
		if(POIFinder.instance)
		{
			POIFinder.instance.SearchingForFuel = (CurrentFuelWarningLevel!=0) && DSM.POIShowFuelWhenLow.bValue;
		}
		if(PreviousFuelWarningLevel != CurrentFuelWarningLevel)
		{
			DSM.FuelWarningMuted.bValue = false;
		}
		float muted = DSM.FuelWarningMuted.bValue ? 0f : 1f;
		if(CurrentFuelWarningLevel==2)
		{
			soundPack.as_Warning1.volume = muted * 0.3f * SETTINGS.SFXVolume;
			soundPack.as_Warning2.volume = 0f;
		}
		else
		if(CurrentFuelWarningLevel==1)
		{
			soundPack.as_Warning1.volume = 0f;
			soundPack.as_Warning2.volume = muted * 0.2f * SETTINGS.SFXVolume;
		}
		else
		{
			soundPack.as_Warning1.volume = 0f;
			soundPack.as_Warning2.volume = 0f;
		}
	}
	/// <summary>
	/// The overtemperature tone plays at half the effects volume while overheating, and is silent
	/// otherwise.
	/// </summary>
	void UpdateOvertempWarning(bool overtemping)
	{
		if(!soundPack) return;
		float onoff = overtemping ? 0.5f : 0f;
		soundPack.as_Warning3.volume = onoff * SETTINGS.SFXVolume;
	}
	/// <summary>
	/// The toggle rectangle is 8 percent of screen height tall and three times that wide, set 1
	/// percent in from the top-right corner. The same rectangle is the touch area, and it keeps its
	/// last value when this method is not called.
	/// </summary>
	void OnGUI_ToggleCamera()
	{
		float unscaledWidth = Screen.height * 0.08f;
		r_toggleCamera = new Rect(0,Screen.height*0.01f, unscaledWidth*3f,unscaledWidth);
		r_toggleCamera.x = Screen.width*0.99f - r_toggleCamera.width;
		string truthV = SETTINGS.FirstPersonCameraEnabled ? "View: FP" : "View: 3P";
		GUI.color = new Color(1,1,1,0.4f);
		GUI.Label(r_toggleCamera, truthV, OurStyles.BUTTONBASE(12));
		GUI.color = Color.white;
	}
	void OnGUI()
	{
		if(Game1.Cameramode.FirstPersonAvailable && Game1.Cameramode.ThirdPersonAvailable)
		{
			OnGUI_ToggleCamera();
		}
	}
	/// <summary>
	/// Silences the looping rumble so it does not keep playing while the component is disabled.
	/// </summary>
	void OnDisable()
	{
		if(soundPack) soundPack.as_EngineRumble.volume = 0f;
	}

	HUD_FUEL hud_fuel;
	HUD_TEMP hud_temp;
	HUD_VSI hud_vsi;
	HUD_POWER hud_power;
	HUD_Backdrop hud_backdrop;
	/// <summary>
	/// Rebuilt on orientation change, so old gauge objects are destroyed first. The gauge count is
	/// 2 plus one each for the temperature and fuel gauges. px advances by 10 only after gauges
	/// that will be shown, so a hidden temperature gauge shares its slot with the vertical-speed
	/// gauge.
	/// </summary>
	void CreateFlightInstruments()
	{
		int px = 0;
		bool UsingTempGauge = (Game1.Playmode.EnableFlightInstruments && SETTINGS.EnableEngineTemperature);
		bool UsingFuelGauge = (Game1.Playmode.EnableFlightInstruments && Game1.FuelConfig.ShowFuelGauge);

		int MaxGauges = 2; // power, vsi
		if(UsingTempGauge) MaxGauges++;
		if(UsingFuelGauge) MaxGauges++;
		HUD.SetGaugesAcross(MaxGauges);

		if(hud_power) Destroy(hud_power.gameObject);
		hud_power = HUD_POWER.Create(px);
		hud_power.transform.SetParent(transform);
		px += 10;

		if(hud_temp) Destroy(hud_temp.gameObject);
		hud_temp = HUD_TEMP.Create(px);
		hud_temp.transform.SetParent(transform);
		hud_temp.zero2one = 0f;
		if(UsingTempGauge)	px += 10;

		if(hud_vsi) Destroy(hud_vsi.gameObject);
		hud_vsi = HUD_VSI.Create(px);
		hud_vsi.transform.SetParent(transform);
		px += 10;

		if(hud_fuel) Destroy(hud_fuel.gameObject);
		hud_fuel = HUD_FUEL.Create(px);
		hud_fuel.transform.SetParent(transform);
		hud_fuel.zero2one = 1f;
		if(UsingFuelGauge)	px += 10;

		hud_power.enabled = Game1.Playmode.EnableFlightInstruments;
		hud_vsi.enabled = Game1.Playmode.EnableFlightInstruments;
		hud_fuel.enabled = UsingFuelGauge;
		hud_temp.enabled = UsingTempGauge;

		if(hud_backdrop) Destroy(hud_backdrop.gameObject);
		List<Rect> lr = new List<Rect>();
		if(hud_power.enabled) lr.Add(hud_power.r_Entire);
		if(hud_vsi.enabled) lr.Add(hud_vsi.r_Entire);
		if(hud_fuel.enabled) lr.Add(hud_fuel.r_Entire);
		if(hud_temp.enabled) lr.Add(hud_temp.r_Entire);
		// The backdrop spans the combined rectangle of the enabled gauges, widened on each side by
		// pad horizontally and pady vertically. It is skipped when no gauge is enabled.
		if(lr.Count > 0)
		{
			Rect rsuper = HUD.SuperRect( lr.ToArray() );
			float pad = MR.SR(0.01f).x;
			pad *= 2;
			float pady = MR.SR(0, 0.01f).y;
			rsuper.x -= pad;
			rsuper.y -= pady;
			rsuper.width += pad * 2;
			rsuper.height += pady * 2;
			hud_backdrop = HUD_Backdrop.Create(rsuper);
			hud_backdrop.transform.SetParent(transform);
			hud_backdrop.enabled = Game1.Playmode.EnableFlightInstruments;
		}
	}
}
