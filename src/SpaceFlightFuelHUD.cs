/*
 * Shows an animated fuel badge at the left edge of the screen. It slides in when the fuel state
 * rises above the last state the player acknowledged, and slides out when the player taps it or
 * the state falls. Create stores a state callback and loads the HUD scene. Update polls that
 * callback every frame, sets the static IsAcknowledged flag, chooses the animation frame and
 * handles taps, and OnGUI draws the badge.
 */
using System;
using UnityEngine;

public class SpaceFlightFuelHUD : MonoBehaviour {
	public	Texture2D[]		t2d_WarningLowFuel	;
	public	Texture2D[]		t2d_CriticalLowFuel	;
	public	Texture2D[]		t2d_FuelExhausted	;

	static	Func<SpaceFlightFuelState>		GetFuelState ;
	public	static bool	IsAcknowledged	;

	public	static	void				Create(
		Func<SpaceFlightFuelState>	GetFuelState
	)	{
		SpaceFlightFuelHUD.GetFuelState = GetFuelState;
		STATE.GotoScene( "SpaceFlightFuelHUD", true, false );
	}

	SpaceFlightFuelState	CurrentFuelState    ;
	SpaceFlightFuelState	AcknowledgedState   ;

	Rect			r_Draw {
		get	{
			// A square whose side is 12% of MR.MINAXIS, with its top at 25% of it, flush with the
			// left edge.
			float	r_Y = MR.MINAXIS * 0.25f	;
			float	r_H = MR.MINAXIS * 0.12f	;
			return	(
				new Rect(
					0f		,
					r_Y		,
					r_H		,
					r_H
				)
			)	;
		}
	}

	void		Awake	()	{
		t2d_WarningLowFuel	= Resources.LoadAll<Texture2D>( "SpaceFlightFuelHUD/WarningLowFuel" );
		t2d_CriticalLowFuel	= Resources.LoadAll<Texture2D>( "SpaceFlightFuelHUD/CriticalLowFuel" );
		t2d_FuelExhausted	= Resources.LoadAll<Texture2D>( "SpaceFlightFuelHUD/FuelExhausted" );
	}
	void		OnDisable	()	{
		// Update invokes the callback every frame, so Create must set it again before the HUD runs
		// after being disabled.
		GetFuelState = null;
	}
	void		Start	()	{
		AcknowledgedState = SpaceFlightFuelState.NORMAL	;
		CurrentFuelState  = SpaceFlightFuelState.NORMAL	;
		DisplayedAmount = 0f	;
	}

	float	DisplayedAmount	;
	const float DisplayedTransitionRate = 3.5f	;

	Texture2D	t2d	;

	void	Update	()	{
		CurrentFuelState = GetFuelState.Invoke();
		float	s = 0f	;
		IsAcknowledged = true	;
		// Cycles at three frames per second; the same index is used for all three arrays, so each
		// needs at least as many frames as t2d_FuelExhausted.
		int		i = (int)(Time.time * 3f) % t2d_FuelExhausted.Length;
		// Compares enum values: a higher state shows the badge and clears IsAcknowledged, while a
		// lower state lowers the acknowledged one so that a later rise shows the badge again.
		if	( CurrentFuelState > AcknowledgedState )	{	s = 1f	;	IsAcknowledged = false	;	}
		if	( CurrentFuelState < AcknowledgedState )	{	AcknowledgedState = CurrentFuelState	;	}
		// Moves 3.5 per second, so a full slide in or out takes about 0.29 seconds.
		if	( DisplayedAmount < s )	{	DisplayedAmount += DisplayedTransitionRate * Time.deltaTime	;	if	( DisplayedAmount >= 1f )	{	DisplayedAmount = 1f	;	}	}
		if	( DisplayedAmount > s )	{	DisplayedAmount -= DisplayedTransitionRate * Time.deltaTime	;	if	( DisplayedAmount <  0f )	{	DisplayedAmount = 0f	;	}	}

		switch	( CurrentFuelState )	{
		// NORMAL keeps the previous texture, so the badge still has an image while it slides out.
		case SpaceFlightFuelState.NORMAL	:	break											;
		case SpaceFlightFuelState.WARNING	:	t2d	= t2d_WarningLowFuel[i]						;	break	;
		case SpaceFlightFuelState.CRITICAL	:	t2d	= t2d_CriticalLowFuel[i]					;	break	;
		case SpaceFlightFuelState.EMPTY		:	t2d	= t2d_FuelExhausted[i]						;	break	;
		}
		MicroTouch[]
		microTouches = MicroTouch.GatherMicroTouches();
		foreach ( MicroTouch	mt in microTouches )	{
			if	( mt.phase == TouchPhase.Began )	{
				Vector3	v = mt.position;
				// Touch y counts up from the bottom, so it is flipped to GUI coordinates to match
				// r_Draw.
				v.y = Screen.height - v.y;
				if	( r_Draw.Contains( v ) )	{
					AcknowledgedState = CurrentFuelState;
				}
			}
		}
	}
	void	OnGUI	()	{
		float attenuation = 1f - DisplayedAmount;
		if	( attenuation < 1f )	{
			Rect	rr = r_Draw;
			// An attenuation of 0.5 shifts the badge half its width off the left edge; at 1
			// nothing is drawn.
			rr.x -= rr.width * attenuation;
			GUI.depth = -2;
			GUI.DrawTexture( rr, t2d );
		}
	}
}
