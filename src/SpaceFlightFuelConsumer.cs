using UnityEngine;

public class SpaceFlightFuelConsumer : MonoBehaviour {

	float	FuelRemaining	;

	//	there is just one instance of this object: the final thruster in the cascade.
	//	i tried multiple SpaceFlightFuelConsumers at engine level, but i was double counting...
	//	so this is it for now!
	
	const float	FractionLowFuelWarning	=	 0.33333f	;
	const float	FractionLowFuelCritical	=	 0.16667f	;
	const float	   SecondsLowFuelCritical	=	10.000000f	;	//	a cosmetic tweak: dwell in warning for something short!

	PlayerType1SoundPack	soundPack	;

	public	bool	IsLowFuelWarning	{	get;	private set;	}
	public	bool	IsLowFuelCritical	{	get;	private set;	}

	public	static	SpaceFlightFuelConsumer	Attach	(	GameObject	go	)	{
		SpaceFlightFuelConsumer	sffc = go.AddComponent<SpaceFlightFuelConsumer>()	;
		sffc.FuelRemaining = SpaceFlightFuelConfig.Current.MaxFuelQuantity	;
		sffc.soundPack = PlayerType1SoundPack.Create()	;
		Destroy( sffc.soundPack.as_EngineRumble.gameObject )	;
		Destroy( sffc.soundPack.as_Warning3    .gameObject )	;
		return	(sffc)	;
	}

	const float	MaximumFuelDisplayAttenuation	=	0.5f	;	//	don't drop it all the way

	public	float	GetFuelLevelAndState	(	out SpaceFlightFuelState state	)	{
		state = SpaceFlightFuelState.NORMAL	;
		float	max = SpaceFlightFuelConfig.Current.MaxFuelQuantity	;
		if	( max > 0f )	{
			if	( IsLowFuelWarning  )	{	state = SpaceFlightFuelState.WARNING	;	}
			if	( IsLowFuelCritical )	{	state = SpaceFlightFuelState.CRITICAL	;	}
			if	( FuelRemaining <= 0f )	{	state = SpaceFlightFuelState.EMPTY		;	}
			return	FuelRemaining / max	;
		}
		return	0f	;
	}
	
	//	ENTRY POINT FOR THE CASCADE
	public	bool	Refuel	(	float	amount	)	{
		//	this ought to happen in update, but we're lazy...
		if	( smFuelExhausted )	{
			smFuelExhausted.SetDwellTime( 0f )	;
			smFuelExhausted = null	;
		}
		FuelRemaining += amount;
		bool	tankFull = FuelRemaining >= SpaceFlightFuelConfig.Current.MaxFuelQuantity	;
		if	( FuelRemaining > SpaceFlightFuelConfig.Current.MaxFuelQuantity )	{
			FuelRemaining = SpaceFlightFuelConfig.Current.MaxFuelQuantity	;
		}
		return	tankFull	;
	}

	SlidingMessage	smFuelExhausted	=	null	;

	//	ENTRY POINT FOR THE CASCADE: don't call me if the collaborators are not ready yet...
	public	float	CheckWeHaveFuel	(	float power	, out float displayedPower, out bool FuelIsKaput		)	{
		IsLowFuelWarning	=	false	;
		IsLowFuelCritical	=	false	;
		FuelIsKaput			=	false	;
		displayedPower = power	;
		if	( SpaceFlightFuelConfig.Current.DoesUseFuel() == false )	{
			return	(power)	;
		}
		float	dt = Time.deltaTime	;
		float	rem = FuelRemaining	;	//	for playing the end-of-fuel sound, at the very end, one time
		float	frac = FuelRemaining / SpaceFlightFuelConfig.Current.MaxFuelQuantity	;
		if	( frac < FractionLowFuelWarning  )	{	IsLowFuelWarning  = true	;	}
		float	deltaCritical = SpaceFlightFuelConfig.Current.MaxFuelQuantity * FractionLowFuelCritical	;
		if	( SecondsLowFuelCritical < deltaCritical )	{
			deltaCritical = SecondsLowFuelCritical	;
		}
		if	( FuelRemaining < deltaCritical )	{	IsLowFuelCritical = true	;	}
		if	( FuelRemaining <= 0f )	{
			//	CATCH THIS IN A CONSTRAINED CASE (no fuel!)
			power        = 0f	;
			displayedPower = 0f	;
			DSM.SpaceFlightEngineOnLatch.bValueIfDifferent = false	;
			FuelRemaining = 0f	;
			FuelIsKaput   = true	;
		}
		//	NORMAL OPERATION :
		//	if power request would exceed the remaining fuel,
		//	attenuate the rate of consumption INCLUDING the actual ship delivered power.
		//	lerping consumption/power differently did not work for some reason i did not understand
		//	... anyway, if the tank runs dry in one frame (?), it ought to notice... but whatever...
		float	n = dt * power	;
		if	( n > FuelRemaining )	{
			power *= FuelRemaining / n	;
			n      = FuelRemaining		;
		}
		
		FuelRemaining -= n ;
		STATE.MissionFuelBurn += n	;
		
		//	assert: power is valid w.r.t. available fuel
		if	( FuelRemaining <= 0f && rem > 0f )	{
			AUDIO.PlaySpaceFlightFuelOut()	;
			SlidingMessage	sm = SlidingMessage.CreateBad( "FUEL EXHAUSTED!" )	;
			sm.SetDwellTime( 3.5f )	;	//	but don't linger...
			smFuelExhausted = sm	;
		}
		return	power	;
	}

	void	UpdateAudio	(	)	{
		float vol0 = 0f	;	//	general alert
		float vol1 = 0f	;	//	critical alert
		if	( FuelRemaining > 0f )	{
			if	( IsLowFuelCritical )	{	vol1 = 1f	;	}
			else if	( IsLowFuelWarning  )	{	vol0 = 1f	;	}
		}
		if	( SpaceFlightFuelHUD.IsAcknowledged )	{
			vol0 = 0f;
			vol1 = 0f;
		}
		soundPack.as_Warning2.volume = vol0 * 0.2f * SETTINGS.SFXVolume;
		soundPack.as_Warning1.volume = vol1 * 0.3f * SETTINGS.SFXVolume;
	}

	void	Update	(	)	{
		UpdateAudio()	;
	}

}
